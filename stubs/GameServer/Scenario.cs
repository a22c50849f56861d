// Stand-in for the game server: the scenario, i.e. what the stand-in answers. It plays no game rules.
//
// A scenario is a JSON file of rules, kept in order:
// {
//   "http": [ { "path": "/web_new.json",          exact path, query string ignored; "/api/*" matches a prefix
//               "json": { ... }  |  "text": "...",  reply body (JSON sent compact, text as is; neither = empty)
//               "status": 200,                    HTTP status (default 200)
//               "delay": 0,                       seconds before the reply
//               "once": false } ],                true: used for the first matching request only
//   "tcp":  [ { "on": 101 | [101, 102] | "connect",  cmd(s) the client sends, or the connection opening
//               "send": [ { "cmd": 30101,         frame cmd (0..65535)
//                           "packet": "PBLoginSucc",   the project's class (simple or full name); none = empty body
//                           "fields": { "stat": 1, "role": { ... }, "game": [ { ... } ], "#3": "..." },
//                           "delay": 0.2 } ],    seconds after the previous packet of this rule
//               "once": false } ]                 true: fires on the first match only (over the server's life)
// }
// Every string may hold {host} and {port}: they become the stand-in's address once it listens.
// Rules that match the same request all fire, in file order (for HTTP the first match answers).
// Packet fields are named as the class's read(ByteBuf) stores them; "#n" names the n-th read.
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Scenario
    {
        public List<HttpRule> Http = new List<HttpRule>();
        public List<TcpRule> Tcp = new List<TcpRule>();

        public static Scenario Load(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        public static Scenario Parse(string json)
        {
            var s = JsonConvert.DeserializeObject<Scenario>(json) ?? new Scenario();
            if (s.Http == null) s.Http = new List<HttpRule>();
            if (s.Tcp == null) s.Tcp = new List<TcpRule>();
            return s;
        }

        /// <summary>A copy with {host} and {port} replaced in every string.</summary>
        public Scenario Bind(string host, int port)
        {
            string json = JsonConvert.SerializeObject(this, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            return Parse(json.Replace("{host}", host).Replace("{port}", port.ToString()));
        }
    }

    public class HttpRule
    {
        public string Path;
        public JToken Json;
        public string Text;
        public int Status = 200;
        public double Delay;
        public bool Once;

        public bool Matches(string path)
        {
            if (Path == null) return false;
            return Path.EndsWith("*") ? path.StartsWith(Path.TrimEnd('*')) : path == Path;
        }
    }

    public class TcpRule
    {
        public JToken On;
        public List<Reply> Send = new List<Reply>();
        public bool Once;

        public bool OnConnect { get { return On != null && On.Type == JTokenType.String && (string)On == "connect"; } }

        public bool Matches(int cmd)
        {
            return On != null && (On is JArray ? On : new JArray(On))
                .Any(x => (x.Type == JTokenType.Integer || x.Type == JTokenType.String && (string)x != "connect") && (int)x == cmd);
        }
    }

    public class Reply
    {
        public int Cmd;
        public string Packet;
        public JObject Fields;
        public double Delay;
    }
}
