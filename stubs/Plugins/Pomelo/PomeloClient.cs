// Stand-in for the missing part of the Pomelo .NET socket client (PomeloClient): the Pomelo protocol over
// TCP as ServerManager uses it, built on the Package, PackageProtocol, Message and enum types in
// src/Pomelo/DotNetClient. Handshake and its ack, heartbeats at the interval the handshake gives, request
// ids matched to responses, pushes handed to the `on` handlers. Routes go as strings and bodies as JSON
// (no route dictionary or protobuf). Callbacks run on the socket's thread, as in the real client; the
// caller marshals to the main thread itself.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJson;

namespace Pomelo.DotNetClient
{
    public class PomeloClient
    {
        const int ConnectTimeoutMs = 8000;

        public event Action<NetWorkState> NetWorkStateChangedEvent;

        Transporter transporter;
        ProtocolState protocolState = ProtocolState.closed;
        Timer heartbeatTimer;
        int heartbeatMs;
        DateTime lastReceive;
        UInt32 reqId = 1;
        Action<JsonObject> handshakeCallback;
        readonly object sync = new object();
        readonly Dictionary<UInt32, Action<JsonObject>> callbacks = new Dictionary<UInt32, Action<JsonObject>>();
        readonly Dictionary<string, Action<JsonObject>> events = new Dictionary<string, Action<JsonObject>>();

        /// <summary>
        /// Connects on the calling thread. Refused: CLOSED; no answer in time: TIMEOUT; any other socket
        /// failure: ERROR. The callback runs only once connected.
        /// </summary>
        public void initClient(string host, int port, Action callback)
        {
            NetWorkChanged(NetWorkState.CONNECTING);
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                if (!socket.ConnectAsync(host, port).Wait(ConnectTimeoutMs))
                {
                    socket.Close();
                    NetWorkChanged(NetWorkState.TIMEOUT);
                    return;
                }
            }
            catch (Exception e)
            {
                socket.Close();
                var se = (e.InnerException ?? e) as SocketException;
                NetWorkChanged(se != null && se.SocketErrorCode == SocketError.ConnectionRefused ? NetWorkState.CLOSED : NetWorkState.ERROR);
                return;
            }
            protocolState = ProtocolState.start;
            lastReceive = DateTime.UtcNow;
            transporter = new Transporter(socket, processPackage, () => close(NetWorkState.DISCONNECTED));
            NetWorkChanged(NetWorkState.CONNECTED);
            transporter.start();
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// Sends the handshake with the user data; handshakeCallback gets the server's handshake answer
        /// after the ack has gone out.
        /// </summary>
        public bool connect(JsonObject user, Action<JsonObject> handshakeCallback)
        {
            if (protocolState != ProtocolState.start)
            {
                return false;
            }
            this.handshakeCallback = handshakeCallback;
            var sys = new JsonObject();
            sys["type"] = "unity-socket";
            sys["version"] = "0.3.0";
            var msg = new JsonObject();
            msg["sys"] = sys;
            msg["user"] = user ?? new JsonObject();
            protocolState = ProtocolState.handshaking;
            transporter.send(PackageProtocol.encode(PackageType.PKG_HANDSHAKE, Encoding.UTF8.GetBytes(SimpleJson.SimpleJson.SerializeObject(msg))));
            return true;
        }

        public void request(string route, JsonObject msg, Action<JsonObject> action)
        {
            UInt32 id;
            lock (sync)
            {
                id = reqId++;
                callbacks[id] = action;
            }
            sendMessage(new Message(MessageType.MSG_REQUEST, id, route, msg));
        }

        /// <summary>
        /// One handler per event: a second on() for the same event replaces the first.
        /// </summary>
        public void on(string eventName, Action<JsonObject> action)
        {
            lock (sync)
            {
                events[eventName] = action;
            }
        }

        public void removeEvent(string eventName)
        {
            lock (sync)
            {
                events.Remove(eventName);
            }
        }

        public void disconnect()
        {
            close(NetWorkState.DISCONNECTED);
        }

        void close(NetWorkState state)
        {
            lock (sync)
            {
                if (protocolState == ProtocolState.closed)
                {
                    return;
                }
                protocolState = ProtocolState.closed;
            }
            if (heartbeatTimer != null)
            {
                heartbeatTimer.Dispose();
            }
            transporter.close();
            NetWorkChanged(state);
        }

        void NetWorkChanged(NetWorkState state)
        {
            var handler = NetWorkStateChangedEvent;
            if (handler != null)
            {
                handler(state);
            }
        }

        void sendMessage(Message msg)
        {
            if (protocolState == ProtocolState.working)
            {
                transporter.send(PackageProtocol.encode(PackageType.PKG_DATA, encode(msg)));
            }
        }

        void processPackage(Package pkg)
        {
            lastReceive = DateTime.UtcNow;
            switch (pkg.type)
            {
                case PackageType.PKG_HANDSHAKE:
                    var data = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Encoding.UTF8.GetString(pkg.body));
                    if (Convert.ToInt32(data["code"]) != 200)
                    {
                        close(NetWorkState.ERROR);
                        return;
                    }
                    var sys = data.ContainsKey("sys") ? data["sys"] as JsonObject : null;
                    heartbeatMs = sys != null && sys.ContainsKey("heartbeat") ? Convert.ToInt32(sys["heartbeat"]) * 1000 : 0;
                    transporter.send(PackageProtocol.encode(PackageType.PKG_HANDSHAKE_ACK));
                    protocolState = ProtocolState.working;
                    if (heartbeatMs > 0)
                    {
                        heartbeatTimer = new Timer(heartbeat, null, heartbeatMs, heartbeatMs);
                    }
                    invoke(handshakeCallback, data);
                    break;
                case PackageType.PKG_DATA:
                    var msg = decode(pkg.body);
                    Action<JsonObject> action = null;
                    lock (sync)
                    {
                        if (msg.type == MessageType.MSG_RESPONSE && callbacks.TryGetValue(msg.id, out action))
                        {
                            callbacks.Remove(msg.id);
                        }
                        else if (msg.type == MessageType.MSG_PUSH)
                        {
                            events.TryGetValue(msg.route, out action);
                        }
                    }
                    invoke(action, msg.data);
                    break;
                case PackageType.PKG_KICK:
                    close(NetWorkState.DISCONNECTED);
                    break;
            }
        }

        // A callback that throws is logged, as Unity logs an exception thrown on a thread, and the
        // connection goes on.
        static void invoke(Action<JsonObject> action, JsonObject data)
        {
            try
            {
                if (action != null)
                {
                    action(data);
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e);
            }
        }

        // Nothing heard for two intervals means the server is gone.
        void heartbeat(object state)
        {
            if ((DateTime.UtcNow - lastReceive).TotalMilliseconds > 2 * heartbeatMs)
            {
                close(NetWorkState.TIMEOUT);
                return;
            }
            transporter.send(PackageProtocol.encode(PackageType.PKG_HEARTBEAT));
        }

        // Message: flag byte (type << 1), the id as base-128 varint (low bits first) for a request or
        // response, the route as length byte + UTF-8 for all but a response, then the JSON body.
        static byte[] encode(Message msg)
        {
            var bytes = new List<byte>();
            bytes.Add((byte)((int)msg.type << 1));
            if (msg.type == MessageType.MSG_REQUEST || msg.type == MessageType.MSG_RESPONSE)
            {
                var id = msg.id;
                do
                {
                    var b = (byte)(id & 0x7F);
                    id >>= 7;
                    bytes.Add(id != 0 ? (byte)(b | 0x80) : b);
                } while (id != 0);
            }
            if (msg.type != MessageType.MSG_RESPONSE)
            {
                var route = Encoding.UTF8.GetBytes(msg.route);
                bytes.Add((byte)route.Length);
                bytes.AddRange(route);
            }
            bytes.AddRange(Encoding.UTF8.GetBytes(SimpleJson.SimpleJson.SerializeObject(msg.data ?? new JsonObject())));
            return bytes.ToArray();
        }

        static Message decode(byte[] buf)
        {
            var offset = 0;
            var type = (MessageType)((buf[offset++] >> 1) & 0x07);
            UInt32 id = 0;
            if (type == MessageType.MSG_REQUEST || type == MessageType.MSG_RESPONSE)
            {
                var shift = 0;
                byte b;
                do
                {
                    b = buf[offset++];
                    id |= (UInt32)(b & 0x7F) << shift;
                    shift += 7;
                } while (b >= 0x80);
            }
            string route = null;
            if (type != MessageType.MSG_RESPONSE)
            {
                int length = buf[offset++];
                route = Encoding.UTF8.GetString(buf, offset, length);
                offset += length;
            }
            var body = Encoding.UTF8.GetString(buf, offset, buf.Length - offset);
            return new Message(type, id, route, (JsonObject)SimpleJson.SimpleJson.DeserializeObject(body));
        }
    }
}
