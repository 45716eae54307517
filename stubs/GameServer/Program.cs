// Stand-in of the game's server, for running the game and its tests on 127.0.0.1: the Pomelo gate and
// connector (Pomelo.cs, Game.cs) and the HTTP host of the config files and the puzzle-data package, which
// is zipped at start from the text files under www/package and the game's shipped puzzle index.
//   dotnet run --project stubs/GameServer -- [--host 127.0.0.1] [--gate-port 9627] [--connector-port 9628]
//     [--http-port 80] [--game-version a.b.c] [--min-version a.b.c] [--package-version a.b.c.d]
//     [--set-time 600] [--step-time 180] [--count-down 30]
// The versions default to what www/upload/android/*.json hold.
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using GameServer;

var options = new Dictionary<string, string>();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    options[args[i].TrimStart('-')] = args[i + 1];
}
string Opt(string name, string value) => options.TryGetValue(name, out var v) ? v : value;

var host = Opt("host", "127.0.0.1");
var www = Path.Combine(AppContext.BaseDirectory, "www");
const int heartbeat = 5;
var game = new Game
{
    SetTime = int.Parse(Opt("set-time", "600")),
    StepTime = int.Parse(Opt("step-time", "180")),
    CountDown = int.Parse(Opt("count-down", "30")),
};
var gate = new PomeloServer("gate", host, int.Parse(Opt("gate-port", "9627")), heartbeat, game);
var connector = new PomeloServer("connector", host, int.Parse(Opt("connector-port", "9628")), heartbeat, game);
game.ConnectorHost = host;
game.ConnectorPort = connector.Port;

// What the game fetches, served from memory: the two configs with the chosen versions, and the package
// under the url that MannalConfig.json names.
var served = new Dictionary<string, byte[]>();
byte[] Config(string file, params (string key, string option)[] fields)
{
    var json = JsonNode.Parse(File.ReadAllText(Path.Combine(www, "upload/android", file)));
    foreach (var (key, option) in fields)
    {
        if (options.TryGetValue(option, out var v))
        {
            json[key] = v;
        }
    }
    return Encoding.UTF8.GetBytes(json.ToJsonString());
}
served["/upload/android/GameConfig.json"] = Config("GameConfig.json", ("gameVersion", "game-version"), ("minVersion", "min-version"));
served["/upload/android/MannalConfig.json"] = Config("MannalConfig.json", ("version", "package-version"));
var packageUrl = (string)JsonNode.Parse(served["/upload/android/MannalConfig.json"])["url"];
// The package's fileName.json replaces the game's whole puzzle index, so it is the shipped index with
// the new levels of www/package/newLevels.json numbered on after it; the puzzle files go in as they are.
var packageDir = Path.Combine(www, "package");
var index = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "shipped/fileName.json"))).AsArray();
foreach (var level in JsonNode.Parse(File.ReadAllText(Path.Combine(packageDir, "newLevels.json"))).AsArray())
{
    var entry = level.DeepClone();
    entry["index"] = index.Count + 1;
    index.Add(entry);
}
var zip = new MemoryStream();
using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
{
    using (var writer = new StreamWriter(archive.CreateEntry("fileName.json").Open()))
    {
        writer.Write(index.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
    foreach (var file in Directory.GetFiles(Path.Combine(packageDir, "qipu")).Order())
    {
        archive.CreateEntryFromFile(file, "qipu/" + Path.GetFileName(file));
    }
}
served[packageUrl] = zip.ToArray();

var http = new HttpListener();
var httpPort = int.Parse(Opt("http-port", "80"));
http.Prefixes.Add($"http://{host}:{httpPort}/");
http.Start();
new Thread(() =>
{
    while (true)
    {
        var context = http.GetContext();
        var path = context.Request.Url.AbsolutePath;
        context.Response.StatusCode = served.TryGetValue(path, out var data) ? 200 : 404;
        if (data != null)
        {
            context.Response.OutputStream.Write(data);
        }
        context.Response.Close();
        Console.WriteLine($"http GET {path} {context.Response.StatusCode}");
    }
}) { IsBackground = true }.Start();

gate.Run();
connector.Run();
Console.WriteLine($"gate {host}:{gate.Port}, connector {host}:{connector.Port}, http {host}:{httpPort}, package {packageUrl}");
Thread.Sleep(Timeout.Infinite);
