// Stand-in of the game server's handlers: gate (queryEntry), connector (entry.enter), login (login,
// getResult, getRank; players kept in memory by uid) and game (rooms of two, ready, moves with clocks,
// undo/draw offers, chat, resign, run away, play-with-self, game over with score changes). Every reply and
// push of the game handler carries msgIndex, counted from 0 per room entry of each connection.
using System.Text.Json.Nodes;

namespace GameServer;

class Player
{
    public string Uid, Nickname;
    public int Score = 1000, WinCount, FailCount, TieCount;
}

/// <summary>A place in a room; a play-with-self robot has no session.</summary>
class Seat
{
    public Session Session;
    public Player Player;
    public int Color; // 1 black, 2 red
    public bool Ready;
}

class Room
{
    public int Id;
    public readonly List<Seat> Seats = new();
    public bool Paired, Started;
    public int Turn;
    public readonly int[] SetLeft = new int[3];
    public DateTime TurnStart;
    public int UndoAsker, DrawnAsker;
    public IEnumerable<Session> Sessions => Seats.Where(s => s.Session != null).Select(s => s.Session);
}

class Game
{
    const int ScoreStep = 15;
    const int RedKillBlackDeath = 3, BlackKillRedDeath = 4, DrawDeath = 5;
    const int ReasonNormal = 0, ReasonRunAway = 1, ReasonTimeout = 2, ReasonDefeat = 3, ReasonDrawn = 4;

    readonly object sync = new();
    readonly Dictionary<string, Player> players = new();
    readonly List<Room> rooms = new();
    readonly Random random = new();
    int lastRoomId;
    public string ConnectorHost;
    public int ConnectorPort, SetTime, StepTime, CountDown;

    public Game() => new Thread(() =>
    {
        while (true)
        {
            Thread.Sleep(250);
            CheckClocks();
        }
    }) { IsBackground = true }.Start();

    public void Handle(Session s, string route, JsonObject msg, Action<JsonObject> reply)
    {
        lock (sync)
        {
            var uid = (string)msg["uid"];
            if (route.StartsWith("game."))
            {
                GameRoute(s, route.Substring(route.LastIndexOf('.') + 1), msg, body =>
                {
                    body["msgIndex"] = s.MsgIndex++;
                    reply(body);
                });
                return;
            }
            switch (route)
            {
                case "gate.gateHandler.queryEntry":
                    reply(string.IsNullOrEmpty(uid) ? Code(2000) : new JsonObject { ["code"] = 200, ["host"] = ConnectorHost, ["port"] = ConnectorPort });
                    break;
                case "connector.entryHandler.enter":
                    s.Uid = uid;
                    reply(Code(string.IsNullOrEmpty(uid) ? 3000 : 200));
                    break;
                case "login.loginHandler.login":
                    if (string.IsNullOrEmpty(uid))
                    {
                        reply(Code(4002));
                        break;
                    }
                    if (!players.TryGetValue(uid, out var p))
                    {
                        players[uid] = p = new Player { Uid = uid };
                    }
                    p.Nickname = (string)msg["nickname"];
                    reply(Code(200));
                    break;
                case "login.loginHandler.getResult":
                    reply(uid != null && players.TryGetValue(uid, out var r)
                        ? new JsonObject { ["code"] = 200, ["rank"] = Rank(r), ["score"] = r.Score, ["winCount"] = r.WinCount, ["failCount"] = r.FailCount, ["tieCount"] = r.TieCount }
                        : Code(4003));
                    break;
                case "login.loginHandler.getRank":
                    reply(uid != null && players.TryGetValue(uid, out var k) ? new JsonObject { ["code"] = 200, ["rank"] = Rank(k) } : Code(4003));
                    break;
                default:
                    reply(Code(500));
                    break;
            }
        }
    }

    void GameRoute(Session s, string name, JsonObject msg, Action<JsonObject> reply)
    {
        var room = s.Room;
        var seat = room?.Seats.First(x => x.Session == s);
        var started = room != null && room.Started;
        switch (name)
        {
            case "enterRoom":
                Leave(s);
                s.MsgIndex = 0;
                room = rooms.FirstOrDefault(x => !x.Paired && x.Seats.Count == 1);
                if (room == null)
                {
                    rooms.Add(room = new Room { Id = ++lastRoomId });
                }
                room.Seats.Add(new Seat { Session = s, Player = GetPlayer(s.Uid) });
                s.Room = room;
                reply(new JsonObject { ["code"] = 200, ["roomId"] = room.Id });
                if (room.Seats.Count == 2)
                {
                    Pair(room);
                }
                break;
            case "ready":
                if (room == null)
                {
                    reply(Code(500));
                    break;
                }
                seat.Ready = true;
                reply(Code(200));
                TryStart(room);
                break;
            case "playWithSelf":
                if (room == null || room.Paired)
                {
                    reply(Code(500));
                    break;
                }
                reply(Code(200));
                room.Seats.Add(new Seat { Player = GetPlayer("robot"), Ready = true });
                Pair(room);
                break;
            case "leaveRoom":
                Leave(s);
                reply(Code(200));
                break;
            case "runAway":
                reply(Code(200));
                if (started)
                {
                    GameOver(room, WinCode(3 - seat.Color), ReasonRunAway);
                }
                else
                {
                    Leave(s);
                }
                break;
            case "putChess":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    var elapsed = (int)(DateTime.UtcNow - room.TurnStart).TotalSeconds;
                    room.SetLeft[room.Turn] = Math.Max(0, room.SetLeft[room.Turn] - elapsed);
                    room.Turn = 3 - room.Turn;
                    room.TurnStart = DateTime.UtcNow;
                    var result = (int)msg["result"];
                    foreach (var session in room.Sessions)
                    {
                        session.Push("onPutChess", Indexed(session, new JsonObject
                        {
                            ["whoTurn"] = room.Turn, ["redSetTime"] = room.SetLeft[2], ["blackSetTime"] = room.SetLeft[1],
                            ["fromX"] = (int)msg["fromX"], ["fromY"] = (int)msg["fromY"], ["toX"] = (int)msg["toX"], ["toY"] = (int)msg["toY"],
                            ["result"] = result,
                        }));
                    }
                    if (result == RedKillBlackDeath || result == BlackKillRedDeath || result == DrawDeath)
                    {
                        GameOver(room, result, ReasonNormal);
                    }
                }
                break;
            case "defeat":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    GameOver(room, WinCode(3 - seat.Color), ReasonDefeat);
                }
                break;
            case "drawn":
            case "undo":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    if (name == "drawn") room.DrawnAsker = seat.Color; else room.UndoAsker = seat.Color;
                    // The offer goes to the other side; in play-with-self that is the same connection,
                    // which answers for its robot.
                    var other = room.Seats.FirstOrDefault(x => x != seat && x.Session != null)?.Session ?? s;
                    other.Push(name == "drawn" ? "onDrawn" : "onUndo", Indexed(other, new JsonObject { ["chessColor"] = seat.Color }));
                }
                break;
            case "drawnAgree":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    GameOver(room, DrawDeath, ReasonDrawn);
                }
                break;
            case "drawnDisagree":
            case "undoAgree":
            case "undoDisagree":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    // The answer is the asked side's, so that play-with-self shows its robot's answer.
                    var asker = name == "drawnDisagree" ? room.DrawnAsker : room.UndoAsker;
                    var color = asker != 0 ? 3 - asker : seat.Color;
                    if (name == "drawnDisagree") room.DrawnAsker = 0; else room.UndoAsker = 0;
                    PushAll(room, "on" + char.ToUpper(name[0]) + name.Substring(1), new JsonObject { ["chessColor"] = color });
                }
                break;
            case "chat":
                reply(Code(started ? 200 : 500));
                if (started)
                {
                    PushAll(room, "onChat", new JsonObject { ["chessColor"] = seat.Color, ["chatIndex"] = (int)msg["chatIndex"] });
                }
                break;
            default:
                reply(Code(500));
                break;
        }
    }

    public void Disconnected(Session s)
    {
        lock (sync)
        {
            Console.WriteLine($"disconnected {s.Uid}");
            Leave(s);
        }
    }

    // Colours are drawn at random; each side is told the other's player and colour.
    void Pair(Room room)
    {
        room.Paired = true;
        room.Seats[0].Color = random.Next(1, 3);
        room.Seats[1].Color = 3 - room.Seats[0].Color;
        foreach (var seat in room.Seats.Where(x => x.Session != null))
        {
            var other = room.Seats.First(x => x != seat);
            var p = other.Player;
            seat.Session.Push("onRemoteInfo", Indexed(seat.Session, new JsonObject
            {
                ["uid"] = p.Uid, ["nickname"] = p.Nickname, ["rank"] = Rank(p), ["score"] = p.Score,
                ["winCount"] = p.WinCount, ["failCount"] = p.FailCount, ["tieCount"] = p.TieCount, ["chessColor"] = other.Color,
            }));
        }
        TryStart(room);
    }

    void TryStart(Room room)
    {
        if (!room.Paired || room.Started || room.Turn != 0 || room.Seats.Any(x => !x.Ready))
        {
            return;
        }
        room.Started = true;
        room.Turn = 2;
        room.SetLeft[1] = room.SetLeft[2] = SetTime;
        room.TurnStart = DateTime.UtcNow;
        PushAll(room, "onGameStart", new JsonObject { ["setTime"] = SetTime, ["stepTime"] = StepTime, ["countDown"] = CountDown });
    }

    // The side to move loses when its step time is up, or its game time and then the count-down.
    void CheckClocks()
    {
        lock (sync)
        {
            foreach (var room in rooms.Where(x => x.Started).ToList())
            {
                var elapsed = (DateTime.UtcNow - room.TurnStart).TotalSeconds;
                if (elapsed >= Math.Min(StepTime, room.SetLeft[room.Turn] + CountDown))
                {
                    Console.WriteLine($"room {room.Id} timeout of {(room.Turn == 2 ? "red" : "black")}");
                    GameOver(room, WinCode(3 - room.Turn), ReasonTimeout);
                }
            }
        }
    }

    void GameOver(Room room, int result, int reason)
    {
        room.Started = false;
        var winner = result == RedKillBlackDeath ? 2 : result == BlackKillRedDeath ? 1 : 0;
        foreach (var seat in room.Seats)
        {
            var p = seat.Player;
            if (winner == 0)
            {
                p.TieCount++;
            }
            else if (seat.Color == winner)
            {
                p.WinCount++;
                p.Score += ScoreStep;
            }
            else
            {
                p.FailCount++;
                p.Score = Math.Max(0, p.Score - ScoreStep);
            }
        }
        var black = room.Seats.First(x => x.Color == 1).Player;
        var red = room.Seats.First(x => x.Color == 2).Player;
        PushAll(room, "onGameOver", new JsonObject { ["result"] = result, ["reason"] = reason, ["blackScore"] = black.Score, ["redScore"] = red.Score });
    }

    // A player leaving a game under way has run away. A room that was once paired takes no one new.
    void Leave(Session s)
    {
        var room = s.Room;
        if (room == null)
        {
            return;
        }
        var seat = room.Seats.First(x => x.Session == s);
        if (room.Started)
        {
            GameOver(room, WinCode(3 - seat.Color), ReasonRunAway);
        }
        room.Seats.Remove(seat);
        s.Room = null;
        if (!room.Sessions.Any())
        {
            rooms.Remove(room);
        }
    }

    void PushAll(Room room, string route, JsonObject body)
    {
        foreach (var session in room.Sessions)
        {
            session.Push(route, Indexed(session, body.DeepClone().AsObject()));
        }
    }

    static JsonObject Indexed(Session s, JsonObject body)
    {
        body["msgIndex"] = s.MsgIndex++;
        return body;
    }

    Player GetPlayer(string uid)
    {
        uid ??= "";
        if (!players.TryGetValue(uid, out var p))
        {
            players[uid] = p = new Player { Uid = uid, Nickname = uid };
        }
        return p;
    }

    int Rank(Player p) => 1 + players.Values.Count(x => x.Score > p.Score);

    static int WinCode(int winnerColor) => winnerColor == 2 ? RedKillBlackDeath : BlackKillRedDeath;

    static JsonObject Code(int code) => new() { ["code"] = code };
}
