/*
 * Connection states for the network client, from the initial closed state through connecting and
 * connected to disconnection, timeout or error. Each state carries a readable description
 * attribute.
 */
using System.Net.Sockets;
using System.ComponentModel;

namespace Pomelo.DotNetClient
{
	public enum NetWorkState
    {
        [DescriptionAttribute("initial state")]
        CLOSED = 0,

        [DescriptionAttribute("connecting server")]
        CONNECTING,

        [DescriptionAttribute("server connected")]
        CONNECTED,

        [DescriptionAttribute("disconnected with server")]
        DISCONNECTED,

        [DescriptionAttribute("connect timeout")]
        TIMEOUT,

        [DescriptionAttribute("netwrok error")]
        ERROR
    }
}
