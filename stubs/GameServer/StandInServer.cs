// Stand-in for the game server and its PHP/HTTP side. One loopback port serves both: a connection that opens
// with "GET ", "POST" or "HEAD" is HTTP/1.1, anything else is the game's TCP protocol ([u16 size][u16 cmd][body]).
// It plays no game rules: every answer comes from the scenario (Scenario.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class StandInServer : IDisposable
    {
        readonly Scenario scenario;
        Scenario bound;
        TcpListener listener;
        Thread acceptThread;
        volatile bool running;
        int nextId;
        readonly HashSet<object> fired = new HashSet<object>();
        readonly HashSet<TcpClient> clients = new HashSet<TcpClient>();
        readonly List<GameConn> games = new List<GameConn>();
        readonly List<string> log = new List<string>();
        readonly List<ReceivedPacket> received = new List<ReceivedPacket>();
        readonly List<string> requests = new List<string>();

        class GameConn
        {
            public int Id;
            public NetworkStream Stream;
            public Task Chain = Task.FromResult(0);
        }

        public StandInServer(string scenarioPath) : this(Scenario.Load(scenarioPath)) { }

        public StandInServer(Scenario scenario)
        {
            this.scenario = scenario ?? new Scenario();
        }

        public string Host { get { return "127.0.0.1"; } }
        public int Port { get; private set; }

        /// <summary>Raised for every log line, on the thread that wrote it.</summary>
        public event Action<string> LogLine;

        public IReadOnlyList<string> Log { get { lock (log) return log.ToArray(); } }

        /// <summary>Every frame a client sent, decoded; each one once its answers are queued, so a Push after it follows them.</summary>
        public IReadOnlyList<ReceivedPacket> Received { get { lock (received) return received.ToArray(); } }

        /// <summary>Every HTTP request, as "METHOD /path?query".</summary>
        public IReadOnlyList<string> HttpRequests { get { lock (requests) return requests.ToArray(); } }

        void Write(string line)
        {
            lock (log) log.Add(line);
            LogLine?.Invoke(line);
        }

        /// <summary>Listens on 127.0.0.1 only; port 0 takes a free one.</summary>
        public void Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            bound = scenario.Bind(Host, Port);
            running = true;
            acceptThread = new Thread(Accept) { IsBackground = true, Name = "GameServer accept" };
            acceptThread.Start();
            Write(string.Format("listening on {0}:{1} ({2} http rules, {3} tcp rules)", Host, Port, bound.Http.Count, bound.Tcp.Count));
        }

        public void Stop()
        {
            if (!running) return;
            running = false;
            listener.Stop();
            lock (clients) foreach (var c in clients.ToList()) c.Close();
            acceptThread.Join(2000);
            Write("stopped");
        }

        public void Dispose() { Stop(); }

        /// <summary>Sends a packet to every open game connection now (in order after any pending replies).</summary>
        public void Push(int cmd, string packet, JObject fields = null)
        {
            var reply = new Reply { Cmd = cmd, Packet = packet, Fields = fields };
            lock (games) foreach (var g in games) Enqueue(g, reply);
        }

        void Accept()
        {
            while (running)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { break; }
                lock (clients) clients.Add(c);
                new Thread(() => Serve(c)) { IsBackground = true, Name = "GameServer conn" }.Start();
            }
        }

        void Serve(TcpClient c)
        {
            try
            {
                var s = c.Client;
                var head = new byte[4];
                int n = -1;
                // HTTP clients write at once; a game client may wait for the server, so silence means game TCP.
                if (s.Poll(1000000, SelectMode.SelectRead))
                {
                    for (int tries = 0; tries < 50; tries++)
                    {
                        n = s.Receive(head, 4, SocketFlags.Peek);
                        if (n >= 4 || n == 0) break;
                        Thread.Sleep(10);
                    }
                    if (n == 0) return;
                }
                string word = n > 0 ? Encoding.ASCII.GetString(head, 0, n) : "";
                if (word == "GET " || word == "POST" || word == "HEAD") ServeHttp(c);
                else ServeGame(c);
            }
            catch (Exception e)
            {
                if (running) Write("connection error: " + e.Message);
            }
            finally
            {
                lock (clients) clients.Remove(c);
                c.Close();
            }
        }

        #region HTTP
        void ServeHttp(TcpClient c)
        {
            var ns = c.GetStream();
            var data = new MemoryStream();
            var chunk = new byte[8192];
            int end = -1;
            while (end < 0)
            {
                int n = ns.Read(chunk, 0, chunk.Length);
                if (n <= 0) return;
                data.Write(chunk, 0, n);
                end = IndexOf(data.GetBuffer(), (int)data.Length, "\r\n\r\n");
            }
            var lines = Encoding.UTF8.GetString(data.GetBuffer(), 0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
            var first = lines[0].Split(' ');
            string method = first[0], target = first.Length > 1 ? first[1] : "/";
            int length = 0;
            foreach (var h in lines.Skip(1))
                if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) int.TryParse(h.Substring(15).Trim(), out length);
            for (long have = data.Length - end - 4; have < length;)
            {
                int n = ns.Read(chunk, 0, chunk.Length);
                if (n <= 0) break;
                have += n;
            }
            lock (requests) requests.Add(method + " " + target);

            string path = target.Split('?')[0];
            HttpRule rule = null;
            lock (fired)
                foreach (var r in bound.Http)
                    if (r.Matches(path) && !(r.Once && fired.Contains(r)))
                    {
                        rule = r;
                        if (r.Once) fired.Add(r);
                        break;
                    }
            if (rule != null && rule.Delay > 0) Thread.Sleep((int)(rule.Delay * 1000));
            int status = rule != null ? rule.Status : 404;
            var json = rule != null && rule.Json != null && rule.Json.Type != JTokenType.Null ? rule.Json : null;
            string body = rule == null ? "no rule for " + path : json != null ? json.ToString(Formatting.None) : rule.Text ?? "";
            var bytes = new UTF8Encoding(false).GetBytes(body);
            string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : ((HttpStatusCode)status).ToString();
            var headers = Encoding.ASCII.GetBytes(string.Format(
                "HTTP/1.1 {0} {1}\r\nContent-Type: {2}; charset=utf-8\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                status, reason, json != null ? "application/json" : "text/plain", bytes.Length));
            ns.Write(headers, 0, headers.Length);
            if (method != "HEAD") ns.Write(bytes, 0, bytes.Length);
            Write(string.Format("http {0} {1} -> {2}{3}", method, target, status, rule == null ? " (no rule)" : ""));
            // Let the client read the whole reply before the socket goes.
            c.Client.Shutdown(SocketShutdown.Send);
            ns.ReadTimeout = 1000;
            try { while (ns.Read(chunk, 0, chunk.Length) > 0) { } } catch (IOException) { }
        }

        static int IndexOf(byte[] buf, int len, string what)
        {
            for (int i = 0; i + what.Length <= len; i++)
            {
                int k = 0;
                while (k < what.Length && buf[i + k] == what[k]) k++;
                if (k == what.Length) return i;
            }
            return -1;
        }
        #endregion

        #region Game TCP
        void ServeGame(TcpClient c)
        {
            var g = new GameConn { Id = Interlocked.Increment(ref nextId), Stream = c.GetStream() };
            lock (games) games.Add(g);
            Write(string.Format("tcp#{0} connected from {1}", g.Id, c.Client.RemoteEndPoint));
            Fire(g, r => r.OnConnect);
            var head = new byte[4];
            while (ReadExact(g.Stream, head, 4))
            {
                int size = head[0] | head[1] << 8, cmd = head[2] | head[3] << 8;
                var body = new byte[Math.Max(0, size - 2)];
                if (!ReadExact(g.Stream, body, body.Length)) break;
                var p = PacketCodec.DecodeClient(cmd, body);
                Write(string.Format("tcp#{0} <- {1}", g.Id, p));
                Fire(g, r => r.Matches(cmd));
                lock (received) received.Add(p);
            }
            lock (games) games.Remove(g);
            Write(string.Format("tcp#{0} closed", g.Id));
        }

        static bool ReadExact(Stream s, byte[] buf, int count)
        {
            for (int got = 0; got < count;)
            {
                int n;
                try { n = s.Read(buf, got, count - got); }
                catch (Exception) { return false; }
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        void Fire(GameConn g, Func<TcpRule, bool> match)
        {
            foreach (var r in bound.Tcp)
            {
                if (!match(r)) continue;
                lock (fired) if (r.Once && !fired.Add(r)) continue;
                foreach (var reply in r.Send ?? new List<Reply>()) Enqueue(g, reply);
            }
        }

        void Enqueue(GameConn g, Reply r)
        {
            byte[] frame;
            try { frame = PacketCodec.Frame(r.Cmd, r.Packet, r.Fields, w => Write("warning: " + w)); }
            catch (Exception e)
            {
                Write(string.Format("error: cmd {0} {1}: {2}", r.Cmd, r.Packet, e.Message));
                return;
            }
            string what = string.Format("{0} {1} {2}", r.Cmd, r.Packet ?? "(empty)", r.Fields?.ToString(Formatting.None) ?? "{}");
            lock (g)
                g.Chain = g.Chain.ContinueWith(_ =>
                {
                    if (r.Delay > 0) Thread.Sleep((int)(r.Delay * 1000));
                    try
                    {
                        lock (g.Stream) g.Stream.Write(frame, 0, frame.Length);
                        Write(string.Format("tcp#{0} -> {1}", g.Id, what));
                    }
                    catch (Exception e) { Write(string.Format("tcp#{0} -> {1} failed: {2}", g.Id, what, e.Message)); }
                });
        }
        #endregion
    }
}
