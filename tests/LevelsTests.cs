/*
 * Drives the Levels scene through the host's commands and checks the level game: menu, load
 * circle, tower building, landing on disk parts, level end, level completion and the order of ads.
 * Tower child 0 is the pillar, children 1 to 3 are disks and child 4 is the completion disk, so
 * the helpers number disks from 1. Play presses the play button after two frames and then waits 30
 * frames, past the 26 the load takes before the HUD and ball show. Static fields such as level and
 * hurddleLevel are set before Play, after the constructor has reset them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The level game, scene Levels: its play and the rules it rests on.</summary>
public class LevelsTests : GameTest
{
    public LevelsTests() => Start("Levels");

    static void Play() => Run("frames 2", "send Canvas playbtnHandler", "frames 30");

    /// <summary>
    /// Takes every child of the disk as a part, so a child without a DiskPart gives a null entry.
    /// </summary>
    static DiskPart[] Parts(int disk) => At($"Tower/{disk}").transform.Cast<Transform>().Select(t => t.GetComponent<DiskPart>()).ToArray();

    /// <summary>The path of a part of that disk that is touched (painted) or not.</summary>
    static string PartPath(int disk, bool touched) => $"Tower/{disk}/" + Parts(disk).First(p => p.isTouched == touched).name;

    /// <summary>
    /// Ball icons are the children of Canvas/HUD/Balls.
    /// </summary>
    static int Icons() => At("Canvas/HUD/Balls").transform.childCount;

    [Fact]
    public void MainMenuShowsTheLevel()
    {
        // The level shown comes from the helixjump key: 1 with nothing stored, 3 after storing 3.
        // Reading it leaves the stored value alone.
        Run("frames 2");
        Assert.Equal("LEVEL 1", TextAt("Canvas/MainMenu"));
        PlayerPrefs.SetInt("helixjump", 3);
        Start("Levels");
        Run("frames 2");
        Assert.Equal("LEVEL 3", TextAt("Canvas/MainMenu"));
        Assert.Equal(3, PlayerPrefs.GetInt("helixjump"));
    }

    [Fact]
    public void PlayFillsTheLoadCircleThenShowsHudAndBall()
    {
        // 24 frames after play is pressed, the load circle still shows 3 and the ball is off,
        // though the camera follower is already on. Two frames later the HUD shows 1 / 3 with two
        // icons, and the ball is on.
        Run("frames 2", "send Canvas playbtnHandler", "frames 24");
        Assert.Equal("3", TextAt("Canvas/LevelLoad"));
        Assert.False(At("ball").activeSelf);
        Assert.True(At("Main Camera").GetComponent<CameraFollwer>().enabled);
        Run("frames 2");
        Assert.False(At("Canvas/LevelLoad").activeSelf);
        Assert.True(At("Canvas/HUD").activeSelf && At("ball").activeSelf);
        Assert.Equal("1 / 3", TextAt("Canvas/HUD"));
        Assert.Equal(2, Icons());
    }

    [Fact]
    public void TowerHoldsPaintedDisksAndTheCompletionDisk()
    {
        // The three disks sit 4 units apart from y 200, and the completion disk is 6 below the
        // last. At level 1 they have 5, 6 and 7 touched parts in the asserted grey; the other
        // parts have a green channel of 0.8.
        Run("frames 1");
        Transform tower = At("Tower").transform;
        Assert.Equal(new[] { "Pillar", "Disk(Clone)", "Disk(Clone)", "Disk(Clone)", "LevelComplete(Clone)" }, tower.Cast<Transform>().Select(t => t.name));
        Assert.Equal(new[] { 200f, 196f, 192f, 186f }, Enumerable.Range(1, 4).Select(i => tower.GetChild(i).position.y));
        Assert.Equal(new[] { 5, 6, 7 }, Enumerable.Range(1, 3).Select(i => Parts(i).Count(p => p.isTouched)));
        foreach (DiskPart part in Enumerable.Range(1, 3).SelectMany(Parts))
        {
            Color color = part.GetComponent<MeshRenderer>().sharedMaterial.color;
            if (part.isTouched) AssertColor(82, 90, 92, color);
            else Assert.Equal(0.8f, color.g);
        }
    }

    [Fact]
    public void HigherLevelsPaintHurddleLevelSegmentsUpToSeven()
    {
        // Level 4 with hurddleLevel 6 paints 6 parts on each disk.
        UIManager_new.level = 4;
        UIManager_new.hurddleLevel = 6;
        Play();
        Assert.All(Enumerable.Range(1, 3), i => Assert.Equal(6, Parts(i).Count(p => p.isTouched)));
        for (int level = 0; level < 2; level++)
        {
            // Each pass hits the completion disk, waits 80 frames for the menu and plays again.
            // The first completion raises hurddleLevel from 6 to 7 and the second keeps it at 7.
            Run("hit Tower/LevelComplete(Clone)", "frames 80", "send Canvas playbtnHandler", "frames 30");
            Assert.Equal(7, UIManager_new.hurddleLevel);
            Assert.All(Enumerable.Range(1, 3), i => Assert.Equal(7, Parts(i).Count(p => p.isTouched)));
        }
    }

    [Fact]
    public void TouchDragAndAxisTurnTheTowerAndItKeepsItsAngle()
    {
        // At axis 1, 50 frames turn the tower to -10, that is -0.2 a frame. Five frames at axis 0
        // keep that angle, and a drag of 50 adds -2.
        Run("axis 1", "frames 50", "axis 0", "frames 5");
        Assert.Equal(-10, At("Tower").transform.eulerAngles.y, 3);
        Run("drag 50", "frames 3");
        Assert.Equal(-12, At("Tower").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void LandingOnAFreshSegmentBouncesMarksAndPaintsIt()
    {
        // A first landing on an untouched part bounces the ball to 14 up, plays particles and a
        // sound, and leaves a Thok mark as the part's first child.
        Play();
        GameObject part = At("Tower/1/Part0");
        Run("hit Tower/1/Part0");
        Assert.Equal(new Vector3(0, 14, 0), Velocity("ball"));
        Assert.Contains("particles JumpParticle(Clone)", Output);
        Assert.Contains("sound ball: ballBounce", Output);
        Assert.Equal("Thok(Clone)", part.transform.GetChild(0).name);
        // The part has one colour on the fourth frame after the landing and another on the fifth.
        // Balls/0 then holds one child and Balls/1 none.
        Run("frames 4");
        AssertColor(255, 204, 51, part.GetComponent<MeshRenderer>().material.color);
        Run("frames 1");
        AssertColor(238, 59, 159, part.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(0, At("Canvas/HUD/Balls/1").transform.childCount);
        Assert.Equal(1, At("Canvas/HUD/Balls/0").transform.childCount);
    }

    [Fact]
    public void ClearedDiskFliesOffAndTheCameraMovesDown()
    {
        // Landing on disk 2 after disk 1 clears disk 2: the HUD shows 2 / 3 with three icons, and
        // all its parts are free to fall.
        Play();
        Run("hit Tower/1/Part0", "frames 30", "hit Tower/2/Part0", "frames 1");
        Assert.Equal("2 / 3", TextAt("Canvas/HUD"));
        Assert.Equal(3, Icons());
        Assert.All(Parts(2), p => Assert.False(p.GetComponent<Rigidbody>().isKinematic));
        // Disk 2's 18 parts are still there 49 frames after the hit (1 + 48) and gone on the 50th,
        // one second. Disk 1 keeps its 18, and the camera has come down to y 202.5.
        Run("frames 48");
        Assert.Equal(18, At("Tower/2").transform.childCount);
        Run("frames 1");
        Assert.Equal(0, At("Tower/2").transform.childCount);
        Assert.Equal(18, At("Tower/1").transform.childCount);
        Assert.Equal(202.5f, At("Main Camera").transform.position.y, 3);
    }

    [Fact]
    public void LandingOnATouchedSegmentEndsInRedAndKnocksTheBallBack()
    {
        // Landing on an already touched part knocks the ball back to (0, 14, -4), turns the part
        // red and plays two confetti effects. The newline keeps "Confetti" from matching
        // "Confetti2".
        Play();
        string path = PartPath(1, true);
        Run($"hit {path}");
        Assert.Equal(new Vector3(0, 14, -4), Velocity("ball"));
        AssertColor(211, 36, 48, At(path).GetComponent<MeshRenderer>().material.color);
        Assert.Contains("particles Confetti\n", Output);
        Assert.Contains("particles Confetti2", Output);
        Assert.DoesNotContain("sound ball: fall", Output);
        // The fall sound comes only within the next 25 frames, and after the wrong-jump sound.
        Run("frames 25");
        Assert.True(Output.IndexOf("sound ball: ballWrongJump") < Output.IndexOf("sound ball: fall"));
    }

    [Fact]
    public void LevelEndIsGameOver()
    {
        // Hitting LevelEnd hides the ball at (0, 201, -2), strips the tower to its pillar, stops
        // the camera follower, shows the custom ad and hides the HUD.
        Play();
        Run("hit LevelEnd", "frames 1");
        Assert.False(At("ball").activeSelf);
        Assert.Equal(new Vector3(0, 201, -2), At("ball").transform.position);
        Assert.Equal(new[] { "Pillar" }, At("Tower").transform.Cast<Transform>().Select(t => t.name));
        Assert.False(At("Main Camera").GetComponent<CameraFollwer>().enabled);
        Assert.True(At("Canvas/CustomAd").activeSelf);
        Assert.False(At("Canvas/HUD").activeSelf);
        // The failed panel appears on the 50th frame after the hit (1 + 48 + 1) and shows the
        // level.
        Run("frames 48");
        Assert.False(At("Canvas/LevelFailed").activeSelf);
        Run("frames 1");
        Assert.True(At("Canvas/LevelFailed").activeSelf);
        Assert.Equal("LEVEL 1", TextAt("Canvas/LevelFailed"));
    }

    [Fact]
    public void TouchesCountNothingWhileRisingAndAfterTheLevelEnd()
    {
        Play();
        // A hit five frames after a bounce, while the ball still rises, neither bounces it nor
        // marks the part.
        Run("hit Tower/1/Part0", "frames 5");
        string second = PartPath(1, false);
        Run($"hit {second}");
        Assert.True(Velocity("ball").y < 14);
        Assert.Equal(0, At(second).transform.childCount);

        // After the level end, a collision sent straight to a part with no contacts marks and
        // paints nothing.
        string third = PartPath(2, false);
        Run("frames 30", "hit LevelEnd");
        At(third).SendMessage("OnCollisionEnter", new Collision { gameObject = At("ball"), contacts = new ContactPoint[0] });
        Assert.Equal(0, At(third).transform.childCount);
        Assert.False(At(third).GetComponent<DiskPart>().isTouched);
    }

    [Fact]
    public void RestartBuildsANewTowerAndResetsTheBall()
    {
        Play();
        // Restarting after a failure rebuilds pillar, three disks and completion disk, this time
        // with 4, 5 and 6 touched parts. The ball returns at y 201, the HUD shows two icons, and
        // the camera follows from y 206.
        Run("hit LevelEnd", "frames 60", "send Canvas restartBtnHandler", "frames 1");
        Assert.Equal(5, At("Tower").transform.childCount);
        Assert.Equal(new[] { 4, 5, 6 }, Enumerable.Range(1, 3).Select(i => Parts(i).Count(p => p.isTouched)));
        Assert.True(At("ball").activeSelf && At("Canvas/HUD").activeSelf);
        Assert.False(At("Canvas/LevelFailed").activeSelf);
        Assert.Equal(201, At("ball").transform.position.y, 0);
        Assert.Equal(2, Icons());
        Assert.True(At("Main Camera").GetComponent<CameraFollwer>().enabled);
        Assert.Equal(206, At("Main Camera").transform.position.y);
        // A completion after the restart leaves adCount at 2.
        Run("hit Tower/4", "frames 80");
        Assert.Equal(2, UIManager_new.adCount);
    }

    [Fact]
    public void RestartWithNothingListeningStillShowsTheHud()
    {
        // Restart before any play still shows the HUD, hides the failed panel and leaves gameEnd
        // false.
        Run("send Canvas restartBtnHandler");
        Assert.True(At("Canvas/HUD").activeSelf);
        Assert.False(At("Canvas/LevelFailed").activeSelf);
        Assert.False(PoolManager_new.gameEnd);
    }

    [Fact]
    public void CompletionDiskLevelsUpSavesAndBuildsALongerTower()
    {
        Play();
        // After the completion disk is hit, the ball stays 24 frames and goes on the 25th. By then
        // the completion panel shows LEVEL 2 and a tower with one more disk (6 children) is built.
        Run("hit Tower/4", "frames 24");
        Assert.True(At("ball").activeSelf);
        Run("frames 1");
        Assert.False(At("ball").activeSelf);
        Assert.True(At("Canvas/LevelCompletion").activeSelf);
        Assert.Equal("LEVEL 2", TextAt("Canvas/LevelCompletion"));
        Assert.Equal(6, At("Tower").transform.childCount);
        // helixjump is written only 50 frames later, when the menu and custom ad show.
        Assert.False(PlayerPrefs.HasKey("helixjump"));
        Run("frames 50");
        Assert.Equal(2, PlayerPrefs.GetInt("helixjump"));
        Assert.True(At("Canvas/MainMenu").activeSelf);
        Assert.Equal("LEVEL 2", TextAt("Canvas/MainMenu"));
        Assert.True(At("Canvas/CustomAd").activeSelf);
        // The next play shows 1 / 4, one disk more than at level 1.
        Run("send Canvas playbtnHandler", "frames 30");
        Assert.Equal("1 / 4", TextAt("Canvas/HUD"));
    }

    [Fact]
    public void AdsFollowTheCountAndStartAgainAfterFive()
    {
        Play();
        Assert.Contains("mobile ads initialised for YOUR_ANDROID_ADMOB_APP_ID", Output);
        Assert.Contains("banner YOUR_ANDROID_ADMOB_BANNER_ID (Banner, Top) loaded", Output);
        Assert.Contains("interstitial YOUR_ANDROID_ADMOB_INTERSTITIAL_ID loaded", Output);
        // Over six failures the ad follows the count: custom, custom, interstitial, interstitial,
        // video, then custom again. adCount ends at 1, so the cycle is five failures long.
        foreach (string expected in new[] { "custom", "custom", "interstitial", "interstitial", "video", "custom" })
        {
            int before = Output.Length;
            Run("hit LevelEnd", "frames 1");
            string printed = Output.Substring(before);
            // A custom ad is read from its panel. The other ads are read from what was printed
            // since that hit.
            string shown = At("Canvas/CustomAd").activeSelf ? "custom"
                : printed.Contains("interstitial YOUR_ANDROID_ADMOB_INTERSTITIAL_ID shown") ? "interstitial"
                : printed.Contains("video ad shown") ? "video" : "none";
            Assert.Equal(expected, shown);
            // Closing the ad and restarting readies the next failure.
            Run("send Canvas/CustomAd closbtnHandler", "send Canvas restartBtnHandler", "frames 1");
        }
        Assert.Equal(1, UIManager_new.adCount);
    }

    [Fact]
    public void CustomAdOpensItsLinkAndCloses()
    {
        // Pressing the ad before any has been shown opens nothing.
        Run("send Canvas/CustomAd playbtnHandler");
        Assert.DoesNotContain("open", Output);
        Play();
        Run("hit LevelEnd");
        // After a failure the press opens a link built from the shown sprite's name in lower case,
        // and the close button hides the ad.
        string ad = At("Canvas/CustomAd").GetComponent<UnityEngine.UI.Image>().sprite.name;
        Run("send Canvas/CustomAd playbtnHandler");
        Assert.Contains($"open https://example.com/{ad.ToLower()}", Output);
        Run("send Canvas/CustomAd closbtnHandler");
        Assert.False(At("Canvas/CustomAd").activeSelf);
    }
}
