// A working replacement of the dreamlo leaderboard web service, on 127.0.0.1 at the port given, kept in memory.
// GET /lb/<code>/add/<name>/<score> stores a score (a name keeps its best); GET /lb/<code>/pipe/<start>/<count> answers
// the board best first, "name|score|0||date|place" a line. One board, whatever the code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class Leaderboard
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Console.WriteLine("leaderboard on http://127.0.0.1:" + args[0] + "/lb/");
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        var board = new Dictionary<string, (int score, DateTime date)>();
        Task.Run(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                string body;
                lock (board) body = Answer(board, context.Request.Url.AbsolutePath.Split('/'));
                context.Response.StatusCode = body == null ? 404 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(body ?? "Not found");
                context.Response.OutputStream.Write(bytes);
                context.Response.Close();
            }
        });
        return listener;
    }

    static string Answer(Dictionary<string, (int score, DateTime date)> board, string[] path)
    {
        if (path.Length != 6 || path[0] != "" || path[1] != "lb" || !int.TryParse(path[5], out int number)) return null;
        if (path[3] == "add")
        {
            string name = Uri.UnescapeDataString(path[4]);
            if (!board.TryGetValue(name, out var old) || old.score < number) board[name] = (number, DateTime.Now);
            return "OK";
        }
        if (path[3] != "pipe" || !int.TryParse(path[4], out int start)) return null;
        return string.Concat(board.OrderByDescending(e => e.Value.score).Select((e, place) =>
            e.Key + "|" + e.Value.score + "|0||" + e.Value.date.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture) + "|" + place + "\n")
            .Skip(start).Take(number));
    }
}
