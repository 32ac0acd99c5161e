/*
 * Drives a game scene through typed command lines and checks its state after each step: the menu
 * page, targets in flight, score, ads, purchases and saved user data. xUnit builds a new class
 * instance for each test, so each test gets its own Scene. Each test calls Frame before any
 * command and chains play, tap, hit, skip and wait steps through Run and the session helpers.
 * Output captures console lines so ad, leaderboard and purchase messages can be matched. Tests run
 * one at a time because they share static state such as Console.Out, Time.timeScale,
 * UIManager.Instance and IAPButton.storeAnswersPaid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the example's scene and drives it with the example's typed lines.</summary>
public class GameTests
{
    private readonly Scene scene = new Scene();

    /// <summary>
    /// Sends the lines to the scene in order, so each command acts on the state the previous ones
    /// left.
    /// </summary>
    private void Run(params string[] lines)
    {
        foreach (string line in lines)
            scene.Run(line);
    }

    /// <summary>
    /// Collects everything written to Console.Out while the action runs. The finally block puts the
    /// previous writer back even when the action throws, so later output is not swallowed.
    /// </summary>
    private static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Taps the big orb of the lowest target's colour, or of another colour.</summary>
    private void TapFor(bool match)
    {
        OrbType target = scene.TargetsInFlight()[0];
        // With match true, the index is that of the orb of the target's colour. With match false,
        // it is the first orb of any other colour. Launch shows three distinct colours, so both
        // kinds of orb exist.
        Run("tap " + scene.bigOrbs.FindIndex(o => (o.currentOrbType == target) == match));
    }

    /// <summary>
    /// The 1.1 s wait passes the first spawn, which the spawn test places between 0.9 s and 1.1 s
    /// after play. The wrong tap and hit leave the player dead with the continue popup showing.
    /// </summary>
    private void PlayAndDie()
    {
        Run("play", "wait 1.1");
        TapFor(false);
        Run("hit");
    }

    private void PlaySession()
    {
        PlayAndDie();
        // skip turns down the continue, and the short wait lets the scene act on it before the
        // next command.
        Run("skip", "wait 0.02");
    }

    /// <summary>
    /// A matching hit scores 1, and the 2 s wait brings the next target. A wrong hit and skip then
    /// end the session with Score 1.
    /// </summary>
    private void ScoreOneAndEndTheSession()
    {
        Run("play", "wait 1.1");
        TapFor(true);
        Run("hit", "wait 2");
        TapFor(false);
        Run("hit", "skip", "wait 0.02");
    }

    private float TargetSpeed()
    {
        // Targets fall, so their velocities are negative and Min picks the fastest active one. Min
        // throws if no target is active.
        return scene.targets.Where(o => o.gameObject.activeSelf).Min(o => o.GetComponent<Rigidbody2D>().velocity.y);
    }

    [Fact]
    public void LaunchOpensTheMainPageSignedInWithAdsLoaded()
    {
        scene.Frame();

        Assert.Equal(MenuPages.MainPage, UIManager.Instance.currentPageId);
        Assert.True(scene.BannerOnScreen());
        // Three distinct colours among the big orbs means no colour is repeated at launch.
        Assert.Equal(3, scene.bigOrbs.Select(o => o.currentOrbType).Distinct().Count());
        Assert.Equal(0, scene.player.score);
        Assert.True(Social.localUser.authenticated);
        Assert.True(scene.ads.IsRewardVideoAvailable);
        // Scene.Get reads the ads object's interstitial member by name, and it must already hold a
        // loaded ad at launch.
        Assert.True(((InterstitialAd)Scene.Get(scene.ads, "interstitial")).IsLoaded());
    }

    [Fact]
    public void PlayOpensTheGameAndSpawnsTargetsAfterTheDelay()
    {
        scene.Frame();
        Run("play");

        Assert.Equal(MenuPages.InGamePage, UIManager.Instance.currentPageId);
        Assert.Equal("0", scene.scoreText.text);
        Assert.False(scene.BannerOnScreen());
        Assert.True(scene.borders.activeSelf);
        // Playing moves the second big orb to y -4. The end-of-session test expects it back at 0.
        Assert.Equal(-4, scene.bigOrbs[1].transform.position.y);

        // The 0.9 s and 1.1 s checks bracket the first spawn. Two more seconds bring a second
        // target.
        Run("wait 0.9");
        Assert.Empty(scene.TargetsInFlight());
        Run("wait 0.2");
        Assert.Single(scene.TargetsInFlight());
        Assert.Contains(scene.TargetsInFlight()[0], scene.bigOrbs.Select(o => o.currentOrbType));
        Run("wait 2");
        Assert.Equal(2, scene.TargetsInFlight().Count);
    }

    [Fact]
    public void DifficultyRunsFromTheStartValuesToTheCurvesEnd()
    {
        // learnTime is set before Frame so that the round uses a 4 s curve.
        scene.game.design.learningCurve.learnTime = 4;
        scene.Frame();
        Run("play", "wait 1.1");
        Assert.Equal(-2, TargetSpeed(), 1);

        // After 5.3 s of play the 4 s curve is over: the spawn time has settled at 0.6 and lerping
        // has stopped. A target spawned in the next 0.6 s falls at -6, against -2 at the start.
        Run("wait 4.2");
        Assert.Equal(0.6f, (float)Scene.Get(scene.player, "currentSpawnTime"));
        Assert.False((bool)Scene.Get(scene.player, "isLearping"));
        Run("wait 0.6");
        Assert.Equal(-6, TargetSpeed(), 1);
    }

    [Fact]
    public void AMatchingHitScoresAndSendsBothOrbsBack()
    {
        scene.Frame();
        Run("play", "wait 1.1");
        MediumOrb target = scene.targets.First(o => o.gameObject.activeSelf);
        TapFor(true);
        SmallOrb shot = scene.smallOrbs.First(o => o.gameObject.activeSelf);
        Assert.Equal(target.currentOrbType, shot.currentOrbType);
        // The shot rises at 12 toward the target of its colour.
        Assert.Equal(12, shot.GetComponent<Rigidbody2D>().velocity.y);

        Run("hit");
        Assert.Equal(1, scene.player.score);
        Assert.Equal("1", scene.scoreText.text);
        Assert.True(scene.scoreAnim.isPlaying);
        Assert.Empty(scene.TargetsInFlight());
        // The target stays active right after the hit. Both orbs are switched off within 0.6 s.
        Assert.True(target.gameObject.activeSelf);

        Run("wait 0.6");
        Assert.False(target.gameObject.activeSelf);
        Assert.False(shot.gameObject.activeSelf);

        // tap 0 fires a shot that hits nothing. After 1 s no shot is active any more.
        Run("tap 0", "wait 0.1");
        Assert.Contains(scene.smallOrbs, o => o.gameObject.activeSelf);
        Run("wait 1");
        Assert.DoesNotContain(scene.smallOrbs, o => o.gameObject.activeSelf);
    }

    [Fact]
    public void AWrongHitKillsAndOffersTheContinue()
    {
        scene.Frame();
        PlayAndDie();

        Assert.True(scene.player.isPlayerDead);
        Assert.True(scene.dieSound.isPlaying);
        Assert.False(scene.bigOrbs[0].gameObject.activeInHierarchy);
        Assert.True(scene.dieEffect.activeSelf);
        Assert.True(scene.popupBackground.activeSelf);
        // After 3 s of being dead there is still a single target, so no new one has joined.
        Run("wait 3");
        Assert.Single(scene.TargetsInFlight());
    }

    [Fact]
    public void AHitIsIgnoredWhileThePlayerIsDead()
    {
        scene.Frame();
        Run("play", "wait 1.1");
        TapFor(true);
        // The matching shot is still in the air when the wrong tap follows. The two hits leave the
        // player dead with score 0, so the matching hit adds nothing.
        Run("wait 0.05");
        TapFor(false);
        Run("hit", "hit");

        Assert.True(scene.player.isPlayerDead);
        Assert.Equal(0, scene.player.score);
    }

    [Fact]
    public void ARewardedContinueGoesOnWithTheRound()
    {
        scene.Frame();
        PlayAndDie();
        Run("continue");
        // While the reward flow runs, time is frozen and the music is stopped. A single 0.02 s
        // wait brings both back.
        Assert.False(scene.music.isPlaying);
        Assert.Equal(0, Time.timeScale);

        Run("wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.True(scene.music.isPlaying);
        Assert.False(scene.popupBackground.activeSelf);
        Assert.False(scene.player.isPlayerDead);
        Assert.False(scene.dieEffect.activeSelf);
        Assert.True(scene.ads.IsRewardVideoAvailable);
        Assert.Single(scene.TargetsInFlight());
    }

    [Fact]
    public void AVideoClosedWithoutRewardEndsTheSession()
    {
        scene.Frame();
        PlayAndDie();
        Run("continue");
        // The opened and closed handlers are called directly with no reward in between, which
        // counts as a video closed early.
        scene.ads.HandleRewardBasedVideoOpened(null, EventArgs.Empty);
        scene.ads.HandleRewardBasedVideoClosed(null, EventArgs.Empty);
        Run("wait 0.02");

        Assert.Equal(1, Time.timeScale);
        Assert.False(scene.popupBackground.activeSelf);
        Assert.Equal(MenuPages.MainPage, UIManager.Instance.currentPageId);
    }

    [Fact]
    public void TheContinueCountdownEndsTheSession()
    {
        scene.Frame();
        PlayAndDie();
        // The popup is still up at 4.9 s and gone by 5.1 s, so the countdown ends between the two.
        Run("wait 4.9");
        Assert.True(scene.popupBackground.activeSelf);
        Run("wait 0.2");
        Assert.False(scene.popupBackground.activeSelf);
        Assert.Equal(MenuPages.MainPage, UIManager.Instance.currentPageId);
    }

    [Fact]
    public void TheEndOfASessionStoresTheScoreAndGoesBackToIdle()
    {
        // The earlier best of 5 beats the session's 1, so BestScore keeps 5. The leaderboard
        // prints none, while the next test shows a new best being posted.
        scene.game.userData.BestScore = 5;
        scene.Frame();
        ScoreOneAndEndTheSession();

        Assert.Equal(1, scene.game.userData.Score);
        Assert.Equal(5, scene.game.userData.BestScore);
        Assert.Contains("best: none", Output(() => Run("leaderboard")));
        Assert.Equal(0, scene.player.score);
        Assert.False(scene.borders.activeSelf);
        Assert.Equal(0, scene.bigOrbs[1].transform.position.y);
        Assert.Equal(MenuPages.MainPage, UIManager.Instance.currentPageId);
        Assert.True(scene.BannerOnScreen());
    }

    [Fact]
    public void TheLeaderboardShowsTheBestPosted()
    {
        scene.Frame();
        ScoreOneAndEndTheSession();

        Assert.Equal(1, scene.game.userData.BestScore);
        Assert.Contains("[leaderboard best-score] best: 1", Output(() => Run("leaderboard")));
    }

    [Fact]
    public void AnInterstitialFollowsEnoughSessionsAndIsReplaced()
    {
        scene.Frame();
        // The third death's skip shows the interstitial and a new one is loaded. The session after
        // it shows no interstitial.
        PlaySession();
        PlaySession();
        PlayAndDie();
        string output = Output(() => Run("skip"));

        Assert.Contains("[ad] interstitial shown", output);
        Assert.False(scene.music.isPlaying);
        Run("wait 0.02");
        Assert.True(scene.music.isPlaying);
        Assert.True(((InterstitialAd)Scene.Get(scene.ads, "interstitial")).IsLoaded());
        Assert.DoesNotContain("interstitial shown", Output(PlaySession));
    }

    [Fact]
    public void AnInterstitialFollowsEnoughTimePlayed()
    {
        // Lowering the play-time threshold to 3 s makes a single 3 s round enough for an
        // interstitial.
        Scene.Set(scene.ads, "showInterstitialTime", 3f);
        scene.Frame();
        Run("play", "wait 3");
        TapFor(false);
        Run("hit");

        Assert.Contains("[ad] interstitial shown", Output(() => Run("skip")));
    }

    [Fact]
    public void ResumingTheAppResetsTheInterstitialCounts()
    {
        scene.Frame();
        PlaySession();
        PlaySession();
        // pause then resume clears the session count, so a third session shows no interstitial.
        Run("pause", "resume");

        Assert.DoesNotContain("interstitial shown", Output(PlaySession));
    }

    [Fact]
    public void AnUnpaidPurchaseChangesNothing()
    {
        scene.Frame();

        Assert.Contains("purchase failed", Output(() => Run("buy")));
        Assert.False(scene.game.userData.IsPremium);
        Assert.True(scene.BannerOnScreen());
    }

    [Fact]
    public void APaidPurchaseRemovesTheAds()
    {
        // The flag is static and is set before Frame, so the buy command's purchase completes.
        IAPButton.storeAnswersPaid = true;
        scene.Frame();
        Run("buy");

        Assert.True(scene.game.userData.IsPremium);
        Assert.False(scene.BannerOnScreen());
        PlaySession();
        PlaySession();
        Assert.DoesNotContain("interstitial shown", Output(PlaySession));
        Assert.False(scene.BannerOnScreen());
    }

    [Fact]
    public void AVideoWithNoFillEndsTheSessionAndIsAskedForAgain()
    {
        // With an empty rewarded unit id, no video is available. The death then ends the session
        // at once without a popup. Once the id is restored, 10 s is enough for a video to load
        // again.
        Scene.Set(scene.ads, "androidRewardedId", "");
        scene.Frame();
        PlayAndDie();

        Assert.False(scene.popupBackground.activeSelf);
        Assert.Equal(MenuPages.MainPage, UIManager.Instance.currentPageId);

        Scene.Set(scene.ads, "androidRewardedId", "rewarded-unit");
        Run("wait 10");
        Assert.True(scene.ads.IsRewardVideoAvailable);
        PlayAndDie();
        Assert.True(scene.popupBackground.activeSelf);
    }

    [Fact]
    public void ShufflingGivesEveryOrderOfTheColours()
    {
        scene.Frame();
        HashSet<string> orders = new HashSet<string>();
        // Three colours have 3 × 2 × 1 = 6 orders. After 300 shuffles all six should have
        // appeared.
        for (int i = 0; i < 300; i++)
        {
            scene.player.ShuffleColors();
            orders.Add(string.Join(",", scene.bigOrbs.Select(o => o.currentOrbType)));
        }

        Assert.Equal(6, orders.Count);
    }
}
