// Stand-in for the game server: the command line. GameServer.exe [--port N] SCENARIO.json
// prints every log line to standard output and runs until killed or Ctrl-C.
using System;
using System.Text;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 0;
            string path = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else path = args[i];
            }
            if (path == null)
            {
                Console.Error.WriteLine("usage: GameServer.exe [--port N] SCENARIO.json");
                return 2;
            }
            Console.OutputEncoding = new UTF8Encoding(false);
            var server = new StandInServer(path);
            server.LogLine += Console.WriteLine;
            server.Start(port);
            var done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
