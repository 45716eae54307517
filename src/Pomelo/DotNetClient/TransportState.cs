/*
 * Transport read states: reading a header, reading a body, or closed.
 */
using System.Net.Sockets;

namespace Pomelo.DotNetClient
{
	public enum TransportState 
	{
        readHead = 1,
        readBody = 2,
        closed = 3
	}
}
