
/*
 * Message kinds with fixed numeric codes: request, notify, response and push.
 */
namespace Pomelo.DotNetClient
{
	public enum MessageType 
	{
        MSG_REQUEST = 0,
        MSG_NOTIFY = 1,
        MSG_RESPONSE = 2,
        MSG_PUSH = 3
	}
}
