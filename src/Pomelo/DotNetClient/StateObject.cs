using System.Net.Sockets;

namespace Pomelo.DotNetClient
{
    // State object for receiving data from remote device.  
    internal class StateObject
    {
        // Size of receive buffer.  
        public const int BufferSize = 1024;
        // Receive buffer.  
        internal byte[] buffer = new byte[BufferSize];
    }
}
