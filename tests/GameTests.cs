/*
 * Checks the game's rules by driving it as the host does, through Program's Start, Tap and Wait
 * and through Engine.RunFrame, then asserting on scene objects, printed lines and the game's
 * statics. Run writes the remote settings to a temporary file, points REMOTE_SETTINGS at it only
 * while its action runs, and returns the console output. PlayerPrefs survives each Start, since
 * LoadScene clears only the engine's lists, so tests set best themselves. Die runs frames until
 * ArMedisMires turns true or 600 frames, ten seconds, pass.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static MedzioValdytojas Game => Program.Game;
    static readonly string settingsFile = Path.GetTempFileName();

    // Runs the action with these remote settings, and returns what it printed.
    static string Run(Action action, string settings = "")
    {
        File.WriteAllText(settingsFile, settings);
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", settingsFile);
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS", null);
        return output.ToString();
    }

    static void Die()
    {
        for (var frame = 0; frame < 600 && !MedzioValdytojas.ArMedisMires; frame++) Engine.RunFrame(Program.Frame);
    }

    [Fact]
    public void StartLaysTheStartTileAndFiveTilesInChangingLanes()
    {
        for (var start = 0; start < 4; start++)
        {
            Run(Program.Start);
            var tiles = Program.Tiles();
            // Tiles counts only tiles in view: the start tile with Id 1 lowest, then five copies
            // with Id 0; the inactive prefab is left out.
            Assert.Equal(new[] { 1, 0, 0, 0, 0, 0 }, tiles.Select(t => t.IdForTheForStart));
            Assert.All(tiles, t => Assert.Same(Game.PagrUIm.transform, t.transform.parent));
            for (var i = 1; i < tiles.Length; i++) Assert.NotEqual(tiles[i - 1].transform.position.x, tiles[i].transform.position.x);
        }
        Assert.Equal("0", Game.MedzioTaskai.text);
        Assert.False(Game.PomirtinesCanvas.activeInHierarchy);
        Assert.False(Game.MessageBoard.activeInHierarchy);
        Run(Program.Start, "UpdOn=true");
        Assert.Equal((true, false), (Game.MessageBoard.activeInHierarchy, Game.IsejimoMyg.activeInHierarchy));
    }

    [Fact]
    public void OnlyTheStartTileTakesTheFirstTouchAndEachTileScoresOnce()
    {
        Run(Program.Start);
        Engine.RunFrame(Program.Frame);
        var tiles = Program.Tiles();
        // Before any touch, every tile above the lowest refuses raycasts, so Tap can only reach
        // the start tile.
        Assert.All(tiles.Skip(1), t => Assert.False(t.GetComponent<Image>().raycastTarget));
        Assert.True(Program.Tap());
        Assert.True(MedzioValdytojas.ArPradejoMedisAugti);
        // Calling disablebutton a second time on the touched tile must not score again: the score
        // stays 1 and the Button stays off.
        tiles[0].disablebutton();
        Engine.RunFrame(Program.Frame);
        Assert.Equal("1", Game.MedzioTaskai.text);
        Assert.False(tiles[0].GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheTreeClimbsFasterEveryThreeSecondsUpToFifteenWithATileEachRow()
    {
        Assert.Contains("MedzioMuzikosGrojiklis plays from 2 s", Run(() => { Program.Start(); Program.Tap(); }));
        Assert.False(Game.StartinisAntMedzioUzrasas.activeInHierarchy);
        for (var i = 0; i < 200; i++) Program.Tap();
        var before = Game.transform.position.y;
        Engine.RunFrame(0.1f);
        // After 200 taps the climb speed is 7.6 a second, so a 0.1 s frame lifts the tree 0.76.
        Assert.Equal(7.6f * 0.1f, Game.transform.position.y - before, 3);
        // Rows are the highest tile's local y above the start tile's -192.96 in steps of 127.1;
        // the test expects five plus one row per 2.45 of height climbed, so a height of 4.9 gives
        // 7 rows.
        var rows = Math.Round((Program.Tiles().Max(t => t.transform.localPosition.y) + 192.96) / 127.1);
        Assert.Equal(5 + Math.Ceiling(before / 2.45), rows);

        Run(() => { Program.Start(); Program.Tap(); }, "SpeedIni=16");
        before = Game.transform.position.y;
        Engine.RunFrame(0.1f);
        // SpeedIni=16 gives 1.5 per 0.1 s, that is 15 a second, so the test expects a setting
        // above fifteen to be held at fifteen.
        Assert.Equal(1.5f, Game.transform.position.y - before, 3);
    }

    [Fact]
    public void AMissedTileEndsTheGameAndOnlyAHigherScoreRaisesTheBest()
    {
        PlayerPrefs.SetInt("best", 5);
        // Wait 0.9 runs 54 frames after death with no game-over canvas, and 12 more frames bring
        // it up, so it appears between 0.9 and 1.1 s.
        var output = Run(() => { Program.Start(); Program.Tap(); Die(); Program.Wait(0.9f); });
        Assert.Contains("MedzioMuzikosGrojiklis stops", output);
        Assert.Contains("plays MedzioMirtiesgarsas once", output);
        Assert.False(Program.Tap());
        Assert.False(Game.PomirtinesCanvas.activeInHierarchy);
        Program.Wait(0.2f);
        Assert.True(Game.PomirtinesCanvas.activeInHierarchy);
        // A score of 1 under the stored best of 5 leaves the best shown as 5.
        Assert.Equal(("1", "5"), (Game.Mirtiesscoretextas.text, Game.mirtiesgeriausiastaskai.text));

        PlayerPrefs.SetInt("best", 0);
        Run(() => { Program.Start(); Program.Tap(); Die(); Program.Wait(1.1f); });
        Assert.Equal("1", Game.mirtiesgeriausiastaskai.text);
    }

    [Fact]
    public void RestartGivesAFreshGameWithAnAdEveryAdIntThTimeWhenAdOn()
    {
        PlayerPrefs.SetInt("best", 7);
        Run(() => { Program.Start(); Program.Tap(); Die(); });
        // Resetting the counter fixes where the ads fall: with AdInt at its default of 2, every
        // second restart shows one.
        MedzioValdytojas.paprastasSkaiciuoklis = 0;
        var ads = Enumerable.Range(0, 4).Select(_ => Run(() => { Game.StartOver(); Engine.RunFrame(Program.Frame); }).Contains("ad is shown"));
        Assert.Equal(new[] { false, true, false, true }, ads);
        Assert.Equal(("0", 0f, 7), (Game.MedzioTaskai.text, Game.transform.position.y, PlayerPrefs.GetInt("best")));

        Run(Program.Start, "AdOn=false");
        Assert.DoesNotContain("ad is shown", Run(() => { Game.StartOver(); Game.StartOver(); }));
    }

    [Fact]
    public void TheMessageBoardOpensTheUpdateAndCloses()
    {
        Run(Program.Start, "UpdOn=true\nUpdSource=https://example.com/medis");
        Assert.Contains("open https://example.com/medis", Run(Game.MessageButtonAction));
        Assert.True(Game.IsejimoMyg.activeInHierarchy);
        Game.MessageCanvasExit();
        Assert.False(Game.MessageBoard.activeInHierarchy);
    }

    [Fact]
    public void RemoteSettingsHaveDefaultsAndProductOverridesAndAreKept()
    {
        Run(Program.Start);
        Assert.Equal((true, 2, false), (MedzioValdytojas.AdOn, MedzioValdytojas.AdInt, MedzioValdytojas.UpdOpt));
        // The key prefixed X.TreeTap. must win over the plain AdInt, and UpdOpt=true must put the
        // exit button up with the board.
        Run(Program.Start, "AdInt=3\nX.TreeTap.AdInt=4\nUpdOn=true\nUpdOpt=true");
        Assert.Equal((4, true), (MedzioValdytojas.AdInt, Game.IsejimoMyg.activeInHierarchy));
        Assert.Equal((4, 1), (PlayerPrefs.GetInt("AdInt"), PlayerPrefs.GetInt("UpdOpt")));
    }

    [Fact]
    public void AVideoAdRunsItsActionOnceAndOnlyWhenFinished()
    {
        Run(Program.Start);
        var runs = 0;
        // Skipped and Failed must leave the action unrun and only Finished runs it; the last call,
        // with no action, must go through without throwing.
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed, ShowResult.Finished })
        {
            Advertisement.NextResult = result;
            AdsManager.Instance.ShowVideoAd(() => runs++);
        }
        AdsManager.Instance.ShowVideoAd();
        Assert.Equal(1, runs);
    }

    [Fact]
    public void AnAdComesAfterThreeMinutesAndTwoGamesAndStartsTheCountAgain()
    {
        Run(Program.Start);
        var ads = AdsController.Instance;
        // FirstDateTime is private, so the test reads and sets it by reflection to age the timer.
        var firstDateTime = typeof(AdsController).GetField("FirstDateTime", BindingFlags.Instance | BindingFlags.NonPublic);
        var runs = 0;
        ads.Initialize();
        ads.IncreaseGamesCount();
        Assert.False(ads.IsItTimeToShowAd());
        // With the start time four minutes back and one game counted after Initialize, the ad is
        // due: the action runs once and FirstDateTime is reset to within five seconds of now.
        firstDateTime.SetValue(ads, DateTime.Now.AddMinutes(-4));
        ads.ShowVideoAdIfTimeToShow(() => runs++);
        Assert.Equal(1, runs);
        Assert.InRange((DateTime)firstDateTime.GetValue(ads), DateTime.Now.AddSeconds(-5), DateTime.Now);
        // Moved back four minutes again, the test expects no ad, the games count having started
        // over with the ad shown.
        firstDateTime.SetValue(ads, DateTime.Now.AddMinutes(-4));
        Assert.False(ads.IsItTimeToShowAd());
    }
}
