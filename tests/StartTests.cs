/*
 * Check the start of play and the leaderboard round trip. A player without tut=1 in prefs sees the
 * tutorial and gets boxes only after about three seconds, while a relaunch with the same prefs
 * file gets them on the first frame. The second test starts the local leaderboard replacement on a
 * free port, plays two games to a full bar and checks the list the game downloads, then shows that
 * a failed upload still leads to the ad and back to the menu.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void AClickStartsTheGameAfterTheTutorialOnlyOnTheFirstRun()
    {
        string prefs = Run.Prefs("username=ann\n");
        Run.NewStart(prefs);
        Game.Command("click");
        Assert.Null(GameObject.Find("PlayerInfo"));
        Assert.True(Run.Find<LineRenderer>("Cannon").enabled);
        Assert.NotNull(GameObject.Find("Tutorial"));
        // There are no boxes at 2.9 s; by 3.1 s two rows have come, each box with health, and the
        // ten balls wait at the cannon.
        Game.Command("wait 2.9");
        Assert.Empty(Run.Tagged("Box"));

        Game.Command("wait 0.2");
        GameObject[] boxes = Run.Tagged("Box");
        Assert.Equal(2, boxes.Select(b => MathF.Round(b.transform.position.y)).Distinct().Count());
        Assert.All(boxes, b => Assert.True(b.GetComponent<Box>().Health > 0));
        Assert.Equal(10, Run.Tagged("Ball").Length);

        Run.NewStart(prefs);
        Game.Command("click");
        Engine.Frame();
        Assert.NotEmpty(Run.Tagged("Box"));
        Assert.Equal(10, Run.Tagged("Ball").Length);
    }

    static void PlayUntilTheBarIsFull(string name, int score)
    {
        Run.Started(name);
        GameController.score = score;
        Run.AtBottom();
        Game.Command("wait 5.1");
    }

    [Fact]
    public void EndedGamesAreListedBestFirstAndAFailedUploadStillReloads()
    {
        // Binding to port 0 lets the system pick a free port, which is released again so the
        // HttpListener can take it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        HttpListener board = Leaderboard.Start(port);
        // NewStart copies this into LEADERBOARD_URL, so it must be set before the games start and
        // put back to the closed port afterwards.
        Run.leaderboard = "http://127.0.0.1:" + port + "/lb/";
        try
        {
            PlayUntilTheBarIsFull("amy", 7);
            PlayUntilTheBarIsFull("ben", 12);
            // Places count from zero, best first, and each line starts with a newline.
            Run.Until(() => Run.Find<Text>("HighscoreList").text != "");
            Assert.Equal("\n0) ben: 12\n1) amy: 7", Run.Find<Text>("HighscoreList").text);
        }
        finally
        {
            board.Stop();
            Run.leaderboard = "http://127.0.0.1:9/lb/";
        }

        // The prefs file is new, so 3 is this player's best even though the upload fails.
        string output = Run.Output(() => PlayUntilTheBarIsFull("cat", 3));
        Assert.Contains("Error Uploading", output);
        Assert.Contains("ad: video", output);
        Assert.Null(GameObject.Find("GameController"));
        Assert.Equal("3", Run.Find<Text>("Highscore").text);
    }
}
