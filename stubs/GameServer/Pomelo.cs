// Stand-in of the game server's Pomelo front end: a TCP listener that speaks the Pomelo protocol
// (packages of type + 24-bit length; handshake and ack, heartbeat, data messages of flag, varint id,
// length-prefixed route and JSON body) and hands each request to the game's handlers.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

/// <summary>
/// Frames a Pomelo connection as packages of a type byte and a big-endian 24-bit body length;
/// PomeloServer serves each accepted socket on its own background thread, answers handshakes and
/// heartbeats, and passes data messages to Game.Handle, whose reply callback sends a Response with
/// the request's varint id through Session.
/// </summary>
enum PackageType { Handshake = 1, HandshakeAck = 2, Heartbeat = 3, Data = 4, Kick = 5 }

enum MessageType { Request = 0, Notify = 1, Response = 2, Push = 3 }

/// <summary>One client connection; the game fields belong to the handlers.</summary>
class Session
{
    readonly Socket socket;
    readonly object sendLock = new();
    public string Uid;
    public Room Room;
    public int MsgIndex;

    public Session(Socket socket) => this.socket = socket;

    public void Respond(uint id, JsonObject body) => Send(MessageType.Response, id, null, body);

    public void Push(string route, JsonObject body) => Send(MessageType.Push, 0, route, body);

    void Send(MessageType type, uint id, string route, JsonObject body)
    {
        var bytes = new List<byte> { (byte)((int)type << 1) };
        if (type == MessageType.Response)
        {
            do
            {
                var b = (byte)(id & 0x7F);
                id >>= 7;
                bytes.Add(id != 0 ? (byte)(b | 0x80) : b);
            } while (id != 0);
        }
        else
        {
            var r = Encoding.UTF8.GetBytes(route);
            bytes.Add((byte)r.Length);
            bytes.AddRange(r);
        }
        bytes.AddRange(Encoding.UTF8.GetBytes(body.ToJsonString()));
        SendPackage(PackageType.Data, bytes.ToArray());
    }

    public void SendPackage(PackageType type, byte[] body)
    {
        var buffer = new byte[4 + body.Length];
        buffer[0] = (byte)type;
        buffer[1] = (byte)(body.Length >> 16);
        buffer[2] = (byte)(body.Length >> 8);
        buffer[3] = (byte)body.Length;
        body.CopyTo(buffer, 4);
        try
        {
            lock (sendLock)
            {
                socket.Send(buffer);
            }
        }
        catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
        {
            // A closed peer is noticed by the read loop.
        }
    }

    public void Close() => socket.Close();
}

class PomeloServer
{
    readonly TcpListener listener;
    readonly string name;
    readonly int heartbeat;
    readonly Game game;
    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

    public PomeloServer(string name, string host, int port, int heartbeat, Game game)
    {
        this.name = name;
        this.heartbeat = heartbeat;
        this.game = game;
        listener = new TcpListener(IPAddress.Parse(host), port);
        listener.Start();
    }

    public void Run() => new Thread(() =>
    {
        while (true)
        {
            var socket = listener.AcceptSocket();
            new Thread(() => Serve(socket)) { IsBackground = true }.Start();
        }
    }) { IsBackground = true }.Start();

    void Serve(Socket socket)
    {
        var session = new Session(socket);
        // Nothing heard for two heartbeat intervals (and a second's grace) ends the connection.
        socket.ReceiveTimeout = heartbeat * 2000 + 1000;
        var stream = new NetworkStream(socket);
        var head = new byte[4];
        try
        {
            while (true)
            {
                stream.ReadExactly(head);
                var body = new byte[(head[1] << 16) | (head[2] << 8) | head[3]];
                stream.ReadExactly(body);
                switch ((PackageType)head[0])
                {
                    case PackageType.Handshake:
                        var reply = new JsonObject { ["code"] = 200, ["sys"] = new JsonObject { ["heartbeat"] = heartbeat } };
                        session.SendPackage(PackageType.Handshake, Encoding.UTF8.GetBytes(reply.ToJsonString()));
                        break;
                    case PackageType.Heartbeat:
                        session.SendPackage(PackageType.Heartbeat, Array.Empty<byte>());
                        break;
                    case PackageType.Data:
                        Dispatch(session, body);
                        break;
                }
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
        {
        }
        session.Close();
        game.Disconnected(session);
    }

    void Dispatch(Session session, byte[] buf)
    {
        var offset = 0;
        var type = (MessageType)((buf[offset++] >> 1) & 0x07);
        uint id = 0;
        if (type == MessageType.Request)
        {
            int shift = 0;
            byte b;
            do
            {
                b = buf[offset++];
                id |= (uint)(b & 0x7F) << shift;
                shift += 7;
            } while (b >= 0x80);
        }
        // Bit 0 of the flag byte is ignored, so the route is always read as a one-byte length and
        // a UTF-8 string, unlike Pomelo, where that bit set means a two-byte route code comes
        // instead.
        int length = buf[offset++];
        var route = Encoding.UTF8.GetString(buf, offset, length);
        offset += length;
        var text = Encoding.UTF8.GetString(buf, offset, buf.Length - offset);
        Console.WriteLine($"{name} {route} <- {text}");
        var msg = JsonNode.Parse(text) as JsonObject ?? new JsonObject();
        game.Handle(session, route, msg, type == MessageType.Request ? body => session.Respond(id, body) : _ => { });
    }
}
