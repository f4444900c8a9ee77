/*
 * Stands in for the game's score server: it keeps each faceId's best score in memory and answers
 * a POST to /gamesuser/user/udateMscore?faceId=…&maxScore=… with "1" when the score raised the
 * best and "0" otherwise. Start: dotnet run --project stubs/ScoreServer -- PORT
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

public static class ScoreServer
{
    static readonly Dictionary<string, int> best_scores = new Dictionary<string, int>();

    public static void Main(string[] args)
    {
        start(int.Parse(args[0]));
        Console.WriteLine("score server: listening on port " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Answers on the port, on a thread of its own, until the listener is stopped.
    /// </summary>
    public static HttpListener start(int port)
    {
        HttpListener listener = new HttpListener();
        // Any host name: the game's requests come through a proxy setting with their own host.
        listener.Prefixes.Add("http://*:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try
                {
                    answer(listener.GetContext());
                }
                catch (HttpListenerException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void answer(HttpListenerContext context)
    {
        HttpListenerRequest request = context.Request;
        string face_id = request.QueryString["faceId"];
        int score;
        string reply;
        if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/gamesuser/user/udateMscore")
        {
            context.Response.StatusCode = 404;
            reply = "not found";
        }
        else if (string.IsNullOrEmpty(face_id) || !int.TryParse(request.QueryString["maxScore"], out score))
        {
            context.Response.StatusCode = 400;
            reply = "faceId and maxScore are needed";
        }
        else
        {
            lock (best_scores)
            {
                int best;
                bool raised = !best_scores.TryGetValue(face_id, out best) || score > best;
                if (raised)
                    best_scores[face_id] = score;
                reply = raised ? "1" : "0";
            }
        }
        Console.WriteLine("score server: " + request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + reply);
        byte[] body = Encoding.UTF8.GetBytes(reply);
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
