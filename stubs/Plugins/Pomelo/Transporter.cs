// Stand-in for the Pomelo .NET client's socket transport: reads the byte stream into packages (a 4-byte
// header of type and 24-bit body length, then the body) on its own thread, and writes whole packages.
using System;
using System.Net.Sockets;
using System.Threading;

namespace Pomelo.DotNetClient
{
    /// <summary>
    /// start() runs a blocking receive loop on a background thread, and processBytes rebuilds
    /// packages across reads: four header bytes (the body length is big-endian in bytes 1 to 3) and
    /// then the body, each finished package going to onPackage on that thread. send holds a lock so
    /// writes never interleave, and it drops data after close(). onDisconnect runs only when the
    /// loop ends without close() having been called.
    /// </summary>
    internal class Transporter
    {
        readonly Socket socket;
        readonly Action<Package> onPackage;
        readonly Action onDisconnect;
        readonly StateObject stateObject = new StateObject();
        readonly object sendLock = new object();
        volatile TransportState transportState = TransportState.readHead;
        readonly byte[] headBuffer = new byte[PackageProtocol.HEADER_LENGTH];
        int headOffset;
        byte[] package;
        int packageOffset;

        public Transporter(Socket socket, Action<Package> onPackage, Action onDisconnect)
        {
            this.socket = socket;
            this.onPackage = onPackage;
            this.onDisconnect = onDisconnect;
        }

        public void start()
        {
            new Thread(receive) { IsBackground = true, Name = "Pomelo receive" }.Start();
        }

        public void send(byte[] buffer)
        {
            try
            {
                lock (sendLock)
                {
                    if (transportState != TransportState.closed)
                    {
                        socket.Send(buffer);
                    }
                }
            }
            catch (SocketException)
            {
                // The receive loop sees the broken connection and reports it.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void close()
        {
            transportState = TransportState.closed;
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            socket.Close();
        }

        void receive()
        {
            try
            {
                int count;
                while (transportState != TransportState.closed && (count = socket.Receive(stateObject.buffer)) > 0)
                {
                    processBytes(stateObject.buffer, count);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            if (transportState != TransportState.closed)
            {
                onDisconnect();
            }
        }

        void processBytes(byte[] bytes, int limit)
        {
            var offset = 0;
            while (offset < limit && transportState != TransportState.closed)
            {
                if (transportState == TransportState.readHead)
                {
                    var n = Math.Min(headBuffer.Length - headOffset, limit - offset);
                    Array.Copy(bytes, offset, headBuffer, headOffset, n);
                    headOffset += n;
                    offset += n;
                    if (headOffset < headBuffer.Length)
                    {
                        continue;
                    }
                    headOffset = 0;
                    var length = (headBuffer[1] << 16) | (headBuffer[2] << 8) | headBuffer[3];
                    package = new byte[PackageProtocol.HEADER_LENGTH + length];
                    Array.Copy(headBuffer, package, headBuffer.Length);
                    packageOffset = headBuffer.Length;
                    transportState = TransportState.readBody;
                }
                var m = Math.Min(package.Length - packageOffset, limit - offset);
                Array.Copy(bytes, offset, package, packageOffset, m);
                packageOffset += m;
                offset += m;
                if (packageOffset == package.Length)
                {
                    transportState = TransportState.readHead;
                    onPackage(PackageProtocol.decode(package));
                }
            }
        }
    }
}
