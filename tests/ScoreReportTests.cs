/*
 * Checks that a settled round sends the player's best score to a score server, using a local
 * HttpListener on a free loopback port with http_proxy pointed at it so the game's request arrives
 * there. Each round starts a run, dies at a barrier, returns to the portal and runs frames until
 * the native maxscore_updated callback shows up.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class ScoreReportTests
{
    static int free_port()
    {
        // Port 0 lets the system pick an unused port, which is read back before the probe is
        // released for the server.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Dies at the barrier, settles the round in the portal and waits for an answer, at most the
    /// frames given.
    /// </summary>
    static string run_and_settle(int barrier_index, int frames = 300)
    {
        // One capture for the whole wait, as the server prints from its own thread.
        return Game.output(output =>
        {
            foreach (string command in new[] { "send portal portal_change_mode 2", "frames 1", "touch Barrier " + barrier_index, "scene portal" })
            {
                Program.execute(command);
            }
            for (int i = 0; i < frames && !output.ToString().Contains("native: maxscore_updated"); i++)
            {
                Program.execute("frames 1");
            }
        });
    }

    [Fact]
    public void the_best_score_reaches_the_server_when_a_facebook_id_is_known()
    {
        int port = free_port();
        HttpListener server = ScoreServer.start(port);
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        try
        {
            Game.fresh();
            Game.play("scene portal", "frames 1", "send portal local_post_fbid 4242");

            string first = run_and_settle(19);
            Assert.Contains("score server: POST /gamesuser/user/udateMscore?faceId=4242&maxScore=20 -> 1", first);
            Assert.Contains("native: maxscore_updated(20, 1)", first);

            // This lower round still posts the stored best of 20, and the server's answer, now 0,
            // is passed on as the callback's second value.
            string lower = run_and_settle(5);
            Assert.Contains("maxScore=20 -> 0", lower);
            Assert.Contains("native: maxscore_updated(20, 0)", lower);

            // With no argument the id is cleared, so nothing is posted and the 30-frame wait finds
            // no server line.
            Game.play("send portal local_post_fbid");
            Assert.DoesNotContain("score server", run_and_settle(30, 30));
        }
        finally
        {
            server.Stop();
        }
    }
}
