/*
 * Starts a StandInServer from a file under scenarios and checks that one boot of Main runs the
 * launcher's HTTP requests in order, logs in over TCP and opens the Hall scene.
 */
using System.IO;
using System.Linq;
using Assets.Scripts.Module.EldatoHall.Ui;
using GameServer;
using Xunit;

namespace Tests
{
    public class LoginTests
    {
        public static StandInServer Serve(string scenario)
        {
            var server = new StandInServer(Path.Combine("scenarios", scenario));
            server.Start();
            return server;
        }

        [Fact]
        public void LauncherUpdatesLogsInAndOpensTheHall()
        {
            using (var server = Serve("login.json"))
            {
                Harness.Boot(server);
                Harness.RunUntil(() => Harness.Component<EldatoHallPanel>() != null, 30, "the hall panel");
                var paths = server.HttpRequests.Select(r => r.Split(' ')[1].Split('?')[0]).ToList();
                // The first three paths must come in this order; the hotfix request may come
                // anywhere after them.
                Assert.Equal(new[] { "/web_new.json", "/api/interfaceinfo/info", "/api/module/info" }, paths.Take(3));
                Assert.Contains("/api/hotfix/info", paths);
                Assert.Contains(server.Received, p => p.Cmd == 101);
                // The 901 must carry the token the scenario hands out.
                Assert.Contains(server.Received, p => p.Cmd == 901 && (string)p.Fields["token"] == "stand-in-token");
                Assert.Equal("Hall", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            }
        }
    }
}
