/*
 * Drives the GameDemo scene through the host's text commands (frames, axis, drag, hit, pass, send,
 * key, tap) and checks the column game's state after each run. The constructor starts the scene
 * afresh for each case, so counts such as 100 disks with 20 of them on are the values just after a
 * start. Time.deltaTime is a fixed 0.02 s at scale 1, so 50 frames are one second. The hit and
 * pass commands deliver the collisions and sensor passes that the stub physics never detects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The column game, scene GameDemo: its play and the rules it rests on.</summary>
public class GameDemoTests : GameTest
{
    public GameDemoTests() => Start("GameDemo");

    /// <summary>
    /// Counts disks by their own activeSelf flag, not activeInHierarchy, and takes every child of
    /// Helix to be a disk.
    /// </summary>
    static List<GameObject> Disks(bool active) => At("Helix").transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf == active).ToList();

    [Fact]
    public void ColumnIsSwitchedOnTenAtATimeAsTheBallFalls()
    {
        // After one frame the column holds 100 disks, 20 of them on, and the first two sit at y 0
        // and -4, 4 units apart.
        Run("frames 1");
        Assert.Equal(100, At("Helix").transform.childCount);
        Assert.Equal(20, Disks(true).Count);
        Assert.Equal(new[] { 0f, -4f }, new[] { 0, 1 }.Select(i => At($"Helix/{i}").transform.position.y));
        // Ten frames later 70 disks are on, 50 more than after the first frame.
        Run("frames 10");
        Assert.Equal(70, Disks(true).Count);
        // Moving the ball far down makes the column grow to 200 disks, 170 of them on.
        At("ball").transform.position = new Vector3(0, -200, 0);
        Run("frames 10");
        Assert.Equal(200, At("Helix").transform.childCount);
        Assert.Equal(170, Disks(true).Count);

        // The colour lists are parallel: the index of the disk's colour picks the ball's and the
        // killer's colours at the same index.
        PoolManager pool = At("Helix").GetComponent<PoolManager>();
        int scheme = pool.DiskColorList.IndexOf(pool.disk.color);
        Assert.Equal(pool.ballColorList[scheme], pool.ballMaterial.color);
        Assert.Equal(pool.killerColorList[scheme], pool.killer.color);
    }

    [Fact]
    public void TouchDragAndAxisTurnTheColumn()
    {
        // Axis and drag turning add up. In the Levels case, 50 frames at axis 1 give -10 and a
        // drag of 50 gives -2 more, the same -12 as here.
        Run("axis 1", "frames 50", "axis 0", "frames 5", "drag 50", "frames 3");
        Assert.Equal(-12, At("Helix").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void PlatformBouncesAFallingBall()
    {
        // The ball falls for two frames before the hit, yet its velocity after the bounce is
        // exactly (0, 6, 0). So the bounce sets the speed rather than adding to it.
        Run("frames 2", "hit Helix/0/Piece0");
        Assert.Equal(new Vector3(0, 6, 0), Velocity("ball"));
        Assert.Contains("sound ball: bounce", Output);
    }

    [Fact]
    public void NoBounceWhileRisingAndSpeedHeldToFourteen()
    {
        // The second hit comes one frame after the bounce, while the ball still rises, so it gives
        // no new bounce: the upward speed has only dropped from 6 to 5.6.
        Run("frames 2", "hit Helix/0/Piece0", "frames 1", "hit Helix/0/Piece1");
        Assert.Equal(5.6f, Velocity("ball").y, 3);
        // A downward speed of 40 comes back as -14.4 after one frame, so the fall is held near 14
        // instead of growing with gravity.
        At("ball").GetComponent<Rigidbody>().velocity = new Vector3(0, -40, 0);
        Run("frames 1");
        Assert.Equal(-14.4f, Velocity("ball").y, 3);
    }

    [Fact]
    public void PassingAGapScoresAndBreaksThatDisk()
    {
        // Passing disk 0's sensor scores 1, plays particles and a sound, and throws that disk's
        // four pieces sideways at 20 to 25. The next disk's pieces stay kinematic.
        Run("frames 10");
        GameObject disk = At("Helix/0");
        Run("pass Helix/0/Sensor", "frames 1");
        Assert.Equal("1", TextAt("Canvas/Score"));
        Assert.Contains("particles Particle", Output);
        Assert.Contains("sound ball: score", Output);
        Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(System.Math.Abs(Velocity($"Helix/0/Piece{i}").x), 20, 25));
        Assert.True(At("Helix/1/Piece0").GetComponent<Rigidbody>().isKinematic);
        // The broken disk is still there 199 frames after the pass (1 + 198) and gone at frame
        // 200, which is 4 seconds at 0.02 s a frame. The null check works because a destroyed
        // object compares equal to null.
        Run("frames 198");
        Assert.True(disk != null);
        Run("frames 1");
        Assert.True(disk == null);
    }

    [Fact]
    public void KillerEndsTheGameAndSavesTheBestScore()
    {
        // Scoring 1 and then hitting a killer ends the game: the lose panel shows, a best of 1 is
        // saved under vortexscore, and timeScale drops to 0.
        Run("frames 10", "pass Helix/0/Sensor", "hit Helix/2/Killer");
        Assert.True(At("Canvas/LosePanel").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("vortexscore"));
        Assert.Contains("sound ball: gameEnd", Output);
        Assert.Equal(GameManager.GameStates.gameOver, GameManager.Gm.currGameState);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BestScoreIsNotLowered()
    {
        // A stored best of 5 is kept when the game ends on a score of 1.
        PlayerPrefs.SetInt("vortexscore", 5);
        Run("frames 10", "pass Helix/0/Sensor", "hit Helix/2/Killer");
        Assert.Equal(5, PlayerPrefs.GetInt("vortexscore"));
    }

    [Fact]
    public void ReplayShowsAnAdAndReloadsTheScene()
    {
        // replyBtnHandler shows the custom ad at once. LoadScene only records the scene for the
        // end of the frame, so two frames are run before the old Canvas is gone. The new scene
        // then shows score 0, best 1 read back from PlayerPrefs, and timeScale 1.
        Run("frames 10", "pass Helix/0/Sensor", "hit Helix/2/Killer", "send Canvas replyBtnHandler");
        Assert.True(At("Canvas/CustomAd").activeSelf);
        GameObject oldCanvas = At("Canvas");
        Run("frames 2");
        Assert.True(oldCanvas == null);
        Assert.Equal("0", TextAt("Canvas/Score"));
        Assert.Equal("1", TextAt("Canvas/BestPanel"));
        Assert.False(At("Canvas/LosePanel").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SceneReloadLeavesNoDestroyedObjectRunning()
    {
        // After the reload, objects of the old scene must stop. A score of 7 reaches only the new
        // Score text, the old text keeps 0, the old ball no longer moves, and the engine holds a
        // single Helix.
        Run("frames 2");
        UnityEngine.UI.Text oldScore = At("Canvas/Score").GetComponent<UnityEngine.UI.Text>();
        Transform oldBall = At("ball").transform;
        Run("send Canvas replyBtnHandler", "frames 1");
        Vector3 oldPosition = oldBall.position;
        GameManager.Score = 7;
        Run("frames 5");
        Assert.Equal("7", TextAt("Canvas/Score"));
        Assert.Equal("0", oldScore.text);
        Assert.Equal(oldPosition, oldBall.position);
        Assert.Single(Engine.objects, g => g.name == "Helix");
    }

    [Fact]
    public void BestScoreShownAfterARestartAndHiddenByATap()
    {
        // Starting the scene again, as a new launch, keeps the PlayerPrefs file, so the best of 1
        // shows; a tap hides the panel one frame later.
        Run("frames 10", "pass Helix/0/Sensor", "hit Helix/2/Killer");
        Start("GameDemo");
        Run("frames 1");
        Assert.Equal("1", TextAt("Canvas/BestPanel"));
        Run("tap 100 100", "frames 1");
        Assert.False(At("Canvas/BestPanel").activeSelf);
    }

    [Fact]
    public void DisksAndKillersTurnAndAnInvisibleDiskIsDestroyed()
    {
        Run("frames 10");
        List<GameObject> disks = Disks(true);
        // Every active disk is tipped to x -90, and the disks do not all share one yaw.
        Assert.All(disks, d => Assert.Equal(-90, d.transform.eulerAngles.x));
        Assert.True(disks.Select(d => d.transform.eulerAngles.y).Distinct().Count() > 1);
        // Child 4 of each disk is its killer, after the four pieces.
        RotateKiller[] killers = disks.Select(d => d.transform.GetChild(4).GetComponent<RotateKiller>()).ToArray();
        // A killer either keeps a fixed yaw in 0 to 359 or swings. Over 200 frames (4 s) the
        // swinging one covers exactly 0 to 90, while the fixed ones never change.
        float[] fixedYaws = killers.Where(k => !k.isTweening).Select(k => k.transform.eulerAngles.y).ToArray();
        Assert.All(fixedYaws, y => Assert.InRange(y, 0, 359));
        Transform swinging = killers.First(k => k.isTweening).transform;
        var yaws = new List<float>();
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            yaws.Add(swinging.eulerAngles.y);
        }
        Assert.Equal(90, yaws.Max());
        Assert.Equal(0, yaws.Min());
        Assert.Equal(fixedYaws, killers.Where(k => !k.isTweening).Select(k => k.transform.eulerAngles.y));

        GameObject first = At("Helix/0");
        // OnBecameInvisible destroys that disk within one frame and prints a line.
        Run("send Helix/0 OnBecameInvisible", "frames 1");
        Assert.True(first == null);
        Assert.Contains("i am invisible", Output);
    }

    [Fact]
    public void SpaceKeyBreaksEveryPlatformPiece()
    {
        // The Space key breaks the first four children (the pieces) of every active disk at once.
        // One frame later the pieces of disks that are off are still kinematic.
        Run("frames 10", "key Space", "frames 1");
        List<Rigidbody> pieces = Disks(true).SelectMany(d => d.transform.Cast<Transform>().Take(4)).Select(p => p.GetComponent<Rigidbody>()).ToList();
        Assert.All(pieces, p => Assert.False(p.isKinematic));
        Assert.All(pieces, p => Assert.InRange(System.Math.Abs(p.velocity.x), 20, 25));
        Run("frames 1");
        Assert.All(Disks(false).Select(d => d.transform.GetChild(0).GetComponent<Rigidbody>()), p => Assert.True(p.isKinematic));
    }

    [Fact]
    public void ReadyToPlayRebuildsTheColumnAndResetsTheBall()
    {
        // Setting readytoplay passes straight on to play and puts the ball back at its start
        // before any frame runs. One frame later the column is rebuilt to 100 disks, the first at
        // y 0, and it grows to 200 again once the ball is far below.
        Run("frames 10");
        At("ball").transform.position = new Vector3(0, -50, 0);
        GameManager.Gm.setGameState(GameManager.GameStates.readytoplay);
        Assert.Equal(GameManager.GameStates.play, GameManager.Gm.currGameState);
        Assert.Equal(new Vector3(0, 3.78f, -2.099f), At("ball").transform.position);
        Run("frames 1");
        Assert.Equal(100, At("Helix").transform.childCount);
        Assert.Equal("4591", At("Helix/0").name);
        Assert.Equal(0, At("Helix/0").transform.position.y);
        At("ball").transform.position = new Vector3(0, -300, 0);
        Run("frames 10");
        Assert.Equal(200, At("Helix").transform.childCount);
    }

    [Fact]
    public void OlderAdManagerShowsBannerInterstitialAndVideo()
    {
        // On the first frame the older ad manager prints its banner show and its interstitial load
        // with the test settings. After ShowInterstitial, the loaded-event line is the last
        // output. unitydAdShow goes through the video-ad stub, and RemoveBanner destroys the
        // banner.
        Run("frames 1");
        Assert.Contains("banner YOUR_ADMOB_BANNER_ID (SmartBanner, Top) shown", Output);
        Assert.Contains("interstitial YOUR_ADMOB_INTERSTITIAL_ID loaded for test device SIMULATOR, test device 0123456789ABCDEF0123456789ABCDEF, keyword game, gender Male", Output);
        Run("send AdManager ShowInterstitial");
        Assert.Contains("interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", Output);
        Assert.EndsWith("HandleInterstitialLoaded event received", Output.TrimEnd());
        Run("send AdManager unitydAdShow");
        Assert.Contains("video ad shown", Output);
        Run("send AdManager RemoveBanner");
        Assert.Contains("banner YOUR_ADMOB_BANNER_ID (SmartBanner, Top) destroyed", Output);
    }

    [Fact]
    public void ClickPlacesACubeAheadOfTheCamera()
    {
        // A tap at screen point (640, 1060) makes exactly one Cube, placed at (1, 9, -4).
        Run("tap 640 1060", "frames 1");
        Assert.Equal(new Vector3(1, 9, -4), Assert.Single(Engine.objects, g => g.name.StartsWith("Cube")).transform.position);
    }
}
