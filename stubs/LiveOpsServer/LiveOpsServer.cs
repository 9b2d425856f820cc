// Stand-in for the game's live-ops server: over HTTP on 127.0.0.1 it serves the event of each of the
// three slots and each event's leaderboard, to which a player's score is posted. Its data start from
// a JSON file:
//   { "events": { "1": { "id", "title", "description", "start_time", "end_time" }, ... },
//     "leaderboards": { "<event id>": [ { "value": 500, "nick": "Ann" }, ... ] } }
// A time given as "+SECONDS" or "-SECONDS" is that long after or before the server starts.
//   GET  /events/{slot}        the slot's event, 404 when it has none
//   GET  /leaderboard/{id}     { "scores": [ { "value", "nick" }, ... ] }, best first
//   POST /leaderboard/{id}     { "value", "nick" }: sets that player's score
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace LiveOps
{
    public sealed class LiveOpsServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, JsonObject> events = new Dictionary<string, JsonObject>();
        readonly Dictionary<string, Dictionary<string, double>> boards = new Dictionary<string, Dictionary<string, double>>();

        /// <summary>The server's address, such as http://127.0.0.1:PORT.</summary>
        public string Url { get; }

        public static LiveOpsServer Start(string dataFile) => new LiveOpsServer(dataFile);

        LiveOpsServer(string dataFile)
        {
            var data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
            var now = DateTime.Now;
            foreach (var slot in data["events"]?.AsObject() ?? new JsonObject())
            {
                var e = slot.Value.AsObject();
                foreach (var field in new[] { "start_time", "end_time" })
                {
                    string value = (string)e[field];
                    if (value != null && (value.StartsWith("+") || value.StartsWith("-")) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    {
                        e[field] = now.AddSeconds(seconds).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                }
                events[slot.Key] = e;
            }
            foreach (var board in data["leaderboards"]?.AsObject() ?? new JsonObject())
            {
                boards[board.Key] = board.Value.AsArray().ToDictionary(s => (string)s["nick"], s => (double)s["value"]);
            }

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Reply(context, 500, "{\"error\":\"" + e.Message.Replace("\"", "'") + "\"}"); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            var parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
            if (parts.Length != 2)
            {
                Reply(context, 404, "{}");
                return;
            }
            lock (boards)
            {
                if (parts[0] == "events" && context.Request.HttpMethod == "GET")
                {
                    if (events.TryGetValue(parts[1], out var e)) Reply(context, 200, e.ToJsonString());
                    else Reply(context, 404, "{}");
                }
                else if (parts[0] == "leaderboard")
                {
                    if (!boards.TryGetValue(parts[1], out var board)) boards[parts[1]] = board = new Dictionary<string, double>();
                    if (context.Request.HttpMethod == "POST")
                    {
                        using var reader = new StreamReader(context.Request.InputStream);
                        var score = JsonNode.Parse(reader.ReadToEnd());
                        board[(string)score["nick"]] = (double)score["value"];
                    }
                    var scores = new JsonArray(board.OrderByDescending(s => s.Value).Select(s => (JsonNode)new JsonObject { ["value"] = s.Value, ["nick"] = s.Key }).ToArray());
                    Reply(context, 200, new JsonObject { ["scores"] = scores }.ToJsonString());
                }
                else Reply(context, 404, "{}");
            }
        }

        static void Reply(HttpListenerContext context, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
        }
    }
}
