// Stands in for the game's leaderboard server: answers the three scripts LBManager posts to
// (create board, add player, get board) on http://127.0.0.1:PORT/, keeping boards in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;

static class Program
{
    class Row
    {
        public string Name;
        public int Best, Dragon, Total, Version;
    }

    class Board
    {
        public string PassHash;
        public List<Row> Rows = new List<Row>();
    }

    static readonly Dictionary<string, Board> _boards = new Dictionary<string, Board>();

    static void Main(string[] args)
    {
        string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5077") + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("listening on " + prefix);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            var form = HttpUtility.ParseQueryString(body);
            string reply = null;
            switch (context.Request.Url.AbsolutePath)
            {
                case "/php/D_Game/DG_CreateLB.php": reply = Create(form["FLeaderB"], form["FPass"]); break;
                case "/php/D_Game/DG_AddWeb.php": reply = Add(form); break;
                case "/php/D_Game/DG_GetWeb.php": reply = Get(form["FLeaderB"], form["FPass"], Number(form["FSort"])); break;
            }
            Console.WriteLine(context.Request.Url.AbsolutePath + " -> " + (reply ?? "404").Replace("\n", " / "));
            if (reply == null)
                context.Response.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>0 no name, 1 no password, 2 the name is taken, 3 created.</summary>
    static string Create(string name, string passHash)
    {
        if (string.IsNullOrEmpty(name))
            return "0";
        if (string.IsNullOrEmpty(passHash))
            return "1";
        if (_boards.ContainsKey(name))
            return "2";
        _boards[name] = new Board { PassHash = passHash };
        return "3";
    }

    /// <summary>0 no such board, 1 wrong password, 3 the player's row added or replaced.</summary>
    static string Add(NameValueCollection form)
    {
        Board board;
        if (!_boards.TryGetValue(form["FLeaderB"] ?? "", out board))
            return "0";
        if (board.PassHash != form["FPass"])
            return "1";
        string name = (form["FName"] ?? "").Replace("|", "").Replace("\n", "").Replace(" ", "_");
        board.Rows.RemoveAll(r => r.Name == name);
        board.Rows.Add(new Row
        {
            Name = name,
            Best = Number(form["FBest"]),
            Dragon = Number(form["FDragon"]),
            Total = Number(form["FTotal"]),
            Version = Number(form["FVersion"]),
        });
        return "3";
    }

    /// <summary>The top 20 as name|best|dragon|total|version lines, by best (sort 0) or by total (1); empty for a wrong board or password.</summary>
    static string Get(string name, string passHash, int sort)
    {
        Board board;
        if (name == null || !_boards.TryGetValue(name, out board) || board.PassHash != passHash)
            return "";
        IEnumerable<Row> rows = sort == 1
            ? board.Rows.OrderByDescending(r => r.Total).ThenByDescending(r => r.Best)
            : board.Rows.OrderByDescending(r => r.Best).ThenByDescending(r => r.Total);
        return string.Join("\n", rows.Take(20).Select(r => r.Name + "|" + r.Best + "|" + r.Dragon + "|" + r.Total + "|" + r.Version)) + "\n";
    }

    static int Number(string s)
    {
        int n;
        int.TryParse(s, out n);
        return n;
    }
}
