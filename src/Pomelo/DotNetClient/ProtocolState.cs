
/*
 * Protocol lifecycle stages numbered 1 to 4: start, handshaking, working and closed.
 */
namespace Pomelo.DotNetClient
{
	public enum ProtocolState 
	{
        start = 1,
        handshaking = 2,
        working = 3,
        closed = 4
	}
}
