// The leaderboard job through the start and the stand-in leaderboard server, each a separate process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class LeaderboardTests
{
    /// <summary>
    /// Assumes a player is already selected on the main menu, then creates board Friends with
    /// password secret and dumps the screen.
    /// </summary>
    const string Create = "click Leaderboard; wait 2; type BoardName Friends; type BoardPassword secret; click BoardCreate; wait 1; screen";

    [Fact]
    public void CreateJoinAndSortABoard()
    {
        // Nothing listens on this port yet, so the first run checks the connection-error message;
        // it also creates player Ann in the data folder, which the later runs reuse without making
        // a player again.
        int port = FreePort();
        string url = "http://127.0.0.1:" + port, data = HostRun.NewData();
        string down = HostRun.Run(data, "wait 3; click Slot1; wait 2; type NameInput Ann; wait 1; click Yes; wait 2; " + Create, "--leaderboard", url);
        Assert.Contains("label LeaderboardSelectMenu/BoardInfo: Connection error", down);

        using (Process server = StartServer(port))
        {
            try
            {
                // The board is created with Ann's row; joining again with a wrong password must
                // then be refused.
                string created = HostRun.Run(data, "wait 3; " + Create + "; click LeaderboardChange; wait 2; type BoardPassword wrong; click BoardJoin; wait 1; screen", "--leaderboard", url);
                Assert.Contains("label LeaderboardMenu/BoardTitle: Friends", created);
                Assert.Contains("label LeaderboardMenu/Row1/Player: Ann", created);
                Assert.Contains("label LeaderboardSelectMenu/BoardInfo: Password incorrect", created);

                // Rows posted straight to the server, so they come back in the board as other
                // players' scores.
                AddRow(url, "Zed", 9, 12);
                AddRow(url, "Amy", 5, 30);
                // Two dumps in one run: the board as first shown, then after switching to totals;
                // the last "scenes:" marks where the second begins.
                string joined = HostRun.Run(data, "wait 3; click Leaderboard; wait 2; click BoardJoin; wait 1; screen; click LeaderboardTotal; wait 1; screen", "--leaderboard", url);
                int byTotal = joined.LastIndexOf("scenes:");
                // By best: Zed 9, Amy 5, then Ann; by total: Amy 30, Zed 12, then Ann.
                Assert.Equal(new[] { "Zed", "Amy", "Ann" }, Players(joined.Substring(0, byTotal)));
                Assert.Equal(new[] { "Amy", "Zed", "Ann" }, Players(joined.Substring(byTotal)));
            }
            finally
            {
                // Killed in finally so the server process does not outlive a failed assertion.
                server.Kill();
                server.WaitForExit();
            }
        }
    }

    static string[] Players(string screen)
    {
        // Names come out in row order; \w+ takes only single-word names.
        return Regex.Matches(screen, @"label LeaderboardMenu/Row\d+/Player: (\w+)").Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>Another player's row, sent as the game sends it, with the hash of the board's password.</summary>
    static void AddRow(string url, string name, int best, int total)
    {
        HostRun.InProcess();
        // The password is sent as the lowercase hex SHA-512 of the password followed by
        // LBOptions.Options, the same form the game sends, so the server matches it to the board
        // Ann created.
        string pw = Convert.ToHexString(SHA512.HashData(Encoding.ASCII.GetBytes("secret" + LBOptions.Options))).ToLowerInvariant();
        var form = new Dictionary<string, string>
        {
            { "FVersion", "0" }, { "FLeaderB", "Friends" }, { "FPass", pw }, { "FName", name },
            { "FBest", best.ToString() }, { "FDragon", "0" }, { "FTotal", total.ToString() },
        };
        using (HttpClient client = new HttpClient())
            Assert.Equal("3", client.PostAsync(url + "/php/D_Game/DG_AddWeb.php", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port; the listener is stopped at once so the
        // server can bind it.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static Process StartServer(int port)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LeaderboardServer.dll"));
        info.ArgumentList.Add(port.ToString());
        Process p = Process.Start(info);
        // Reading the first line blocks until the server reports it is listening, so no run
        // connects before it is ready.
        Assert.StartsWith("listening", p.StandardOutput.ReadLine());
        return p;
    }
}
