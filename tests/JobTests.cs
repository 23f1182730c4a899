using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each of the game's jobs, played through the example's scene.
/// </summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Saved prefs are written before Begin so the run is laid out from them rather than from the
    /// defaults.
    /// </summary>
    [Fact]
    public void ARunIsLaidOutFromTheSavedLevelAndHighScore()
    {
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("HighScore", 12);
        Begin();
        string screen = Screen();
        // The score shows two digits from the start, and the ball count starts at three.
        foreach (string shown in new[] { "Level: 4", "NextLevel: 5", "Best: 12", "TapToPlay: TAP TO PLAY", "Score: 00", "panel AudioSettings", "panel VibrationSettings", "balls: 3" })
        {
            Assert.Contains(shown, screen);
        }
        Assert.Contains("SetGaStartLevel: Level = 4", Output);
        Assert.Equal(1, gm.ColorIndex);
        // Palette channels are stored on a 0–255 scale, so 255 maps to 1.0 in a Unity colour.
        Assert.Equal(gm.red_f[1] / 255f, gm.FloorObjects[0].GetComponent<MeshRenderer>().material.color.r);
        // The first power-up of a run is laid out at z = 20.
        Assert.Contains(Near<PowerUpManager>(new Vector3(0, 0.5f, 20), 4), p => p.transform.position.z == 20);
    }

    [Fact]
    public void TouchStartsTheRunAndDragSteersWithinTheClamps()
    {
        Begin();
        Play("touch 540 400");
        // All three starting balls exist, and the last one's NavMeshAgent is switched on by the
        // first touch.
        Assert.Equal(3, gm.AllSherePlayers.Count);
        Assert.True(gm.AllSherePlayers[2].GetComponent<NavMeshAgent>().enabled);
        Assert.True(gm.FeverRingUI.activeSelf);
        // Every menu panel is hidden once the run starts.
        Assert.DoesNotContain("panel", Screen());

        Transform anchor = gm.PlayerPosition.transform;
        Play("drag 2000 5000 3");
        // A drag far larger than the screen is clamped, so x stops at exactly 4.5.
        Assert.Equal(4.5f, anchor.position.x, 3);
        // The anchor's z is clamped relative to the camera: 22 + camera z + 2.65 at the far end.
        Assert.Equal(22 + Camera.main.transform.position.z + 2.65f, anchor.position.z, 3);
        Assert.True(Lead.transform.position.x > 0.5f);
        Play("drag -2000 -5000 3");
        Assert.Equal(-4.5f, anchor.position.x, 3);
        // The near z clamp is 4 behind the camera plus the same 2.65 offset.
        Assert.Equal(-4 + Camera.main.transform.position.z + 2.65f, anchor.position.z, 3);
    }

    [Fact]
    public void TheTrackFillsAheadUpToTheFinishLine()
    {
        Begin();
        Play("touch 540 400");
        float progress = gm.StageProgressImage.fillAmount;
        // Right after the start the track is only partly laid out, so the fill is strictly between
        // empty and full.
        Assert.InRange(progress, 0.01f, 0.99f);
        Assert.NotEmpty(Near<ObstaclesExit>(Camera.main.transform.position + new Vector3(0, -17.5f, 30), 15));

        // The loop stops as soon as the finish line appears, so the fill is read at that moment.
        SafeFrames(3000, () => gm.FinishObject.activeSelf);
        Assert.Equal(1f, gm.StageProgressImage.fillAmount);
        Assert.True(gm.FinishObject.transform.position.z > Camera.main.transform.position.z + 30);
        Assert.Matches("^/[0-9][0-9]+$", gm.ResultBallValidationCountDenominator.text);
        // The denominator is written as "/" followed by a multiple of ten, matching ten points per
        // ball.
        Assert.Equal(0, int.Parse(gm.ResultBallValidationCountDenominator.text.Substring(1)) % 10);
    }

    [Fact]
    public void PowerUpsAddBallsAndCombosLeadToFiveSecondsOfFever()
    {
        Begin();
        Play("touch 540 400");
        PowerUpManager first = Collect();
        // Each child sphere of a power-up becomes one extra ball.
        Assert.Equal(3 + first.childSpheres.Length, Balls);
        string screen = Screen();
        Assert.Contains("Font: +" + first.childSpheres.Length, screen);
        Assert.Contains("Combo: Combo 1", screen);
        Collect();
        Assert.Contains("Combo: Combo 2", Screen());

        // The third combo in a row switches fever on.
        Collect();
        Assert.True(gm.feverMode);
        Assert.True(gm.FeverModeUI.activeSelf);
        // Music plays at pitch 1 during fever and drops back to 0.5 afterwards.
        Assert.Equal(1, AudioManager.Instance.backGroundMusic.pitch);
        Assert.Equal(0.75f, Lead.transform.localScale.x);
        Assert.True(Lead.GetComponent<SphereController>().TrailObject.activeSelf);

        // 255 frames outlast the five seconds of fever.
        SafeFrames(255);
        Assert.False(gm.feverMode);
        Assert.False(gm.FeverModeUI.activeSelf);
        Assert.Equal(0.5f, AudioManager.Instance.backGroundMusic.pitch);
        Assert.Equal(0.5f, Lead.transform.localScale.x);
    }

    [Fact]
    public void AnObstacleOutsideFeverCostsABallAndTheNearestTakesTheLead()
    {
        Begin();
        Play("touch 540 400");
        Collect();
        SafeFrames(30);
        int before = Balls;
        var places = new List<Vector3>();
        gm.AllSherePlayers.ForEach(b => places.Add(b.transform.localPosition));
        Vector3 lost = places[0];
        places.RemoveAt(0);
        // The remaining balls are sorted by their distance to the lead's old place, so places[0]
        // is the one expected to take over.
        places.Sort((a, b) => Vector3.Distance(a, lost).CompareTo(Vector3.Distance(b, lost)));

        // The obstacle is set half a unit below the lead so the next frame counts it as a hit.
        GameObject block = Place(gm.ObstacleSets[0], Lead.transform.position - new Vector3(0, 0.5f, 0));
        block.transform.GetChild(0).localScale = Vector3.one * 0.1f;
        PlayerLoop.RunFrame();

        Assert.Equal(before - 1, Balls);
        Assert.Contains("[vibration] vibrate", Output);
        string screen = Screen();
        Assert.Contains("Combo: Break", screen);
        Assert.Contains("Font: -1", screen);
        // Only x and z are compared.
        Assert.Equal(places[0].x, Lead.transform.localPosition.x, 3);
        Assert.Equal(places[0].z, Lead.transform.localPosition.z, 3);
    }

    [Fact]
    public void FeverKnocksAwayObstaclesInTheBlastAndStopsASpinner()
    {
        Begin();
        Play("touch 540 400");
        Collect();
        Collect();
        Collect();
        Vector3 lead = Lead.transform.position;
        GameObject spinner = Place(gm.SpinableObstacles[0], lead - new Vector3(0, 0.5f, 0));
        // The block sits 2.5 units to the side and still falls inside the fever blast.
        GameObject block = Place(gm.ObstacleSets[0], lead + new Vector3(2.5f, -0.5f, 0));
        int balls = Balls;
        PlayerLoop.RunFrame();

        Assert.False(spinner.GetComponent<RotateAlong>().canSpin);
        foreach (GameObject knocked in new[] { spinner, block })
        {
            Rigidbody body = knocked.transform.GetChild(0).GetComponent<Rigidbody>();
            Assert.True(body.velocity.y > 0.1f);
            Assert.Equal(RigidbodyConstraints.None, body.constraints);
        }
        Assert.Equal("02", gm.FinishBallCount.text);
        // Obstacles hit during fever cost no ball.
        Assert.Equal(balls, Balls);
        Assert.Contains("[vibration] peek", Output);
    }

    [Fact]
    public void BallsAcrossTheFinishScoreAndClearTheLevel()
    {
        Begin();
        Play("touch 540 400");
        SafeFrames(3000, () => gm.ResutltUI.GetComponent<Animator>().GetBool("Present"));
        // Each ball across the line is worth ten in the numerator, e.g. "30" means three balls.
        int finished = int.Parse(gm.ResultBallValidationCountNumerator.text) / 10;
        Assert.True(finished >= 3);
        Assert.Equal(finished.ToString("D2"), gm.FinishBallCount.text);
        Assert.Equal(finished, PlayerPrefs.GetInt("HighScore", 0));
        // The log writes the score without leading zeros, e.g. "05" becomes "5".
        Assert.Contains("SetGaLevelCompleted: Level = 1 ; Score = " + finished.ToString("D2").TrimStart('0'), Output);
        string screen = Screen();
        Assert.Contains("panel ResultPanel", screen);
        Assert.Contains("ResultMessage: 游戏通关", screen);
        Assert.True(gm.Celebration.activeSelf);
        Assert.True(AudioManager.Instance.GameFinishedAudio.isPlaying);
    }

    [Fact]
    public void LosingEveryBallShowsTheGameOverPanel()
    {
        Begin();
        // Without steering, 1500 frames are enough to lose every ball.
        Play("touch 540 400", "frames 1500");
        Assert.Equal(0, Balls);
        Assert.Contains("SetGaLevelFail: Level = 1 ; Score = 0", Output);
        string screen = Screen();
        Assert.Contains("panel GameOverPanel", screen);
        Assert.Contains("GameOverMessage: 游戏继续", screen);
        Assert.Contains("ContinueButton [WatchVideo]", screen);
    }

    [Fact]
    public void ReplayStartsAFreshRunAndAfterAFinishSavesTheNextLevelWithAnotherPalette()
    {
        // Lost before the first power-up: the replay lays it out again where the old one stands.
        Host.Begin();
        Play("seed 3", "frames 1", "touch 540 400", "frames 400", "lift");
        // The old power-up is still standing near z = 20 when the replay is clicked.
        Assert.NotEmpty(Near<PowerUpManager>(new Vector3(0, 0, 20), 1));
        Play("click replay", "frames 3");
        string fresh = Screen();
        Assert.Contains("balls: 3", fresh);
        Assert.DoesNotContain("Combo", fresh);
        Assert.DoesNotContain("+", fresh);
        Play("touch 540 400");
        SafeFrames(3000, () => gm.ResutltUI.GetComponent<Animator>().GetBool("Present"));
        Play("click replay", "frames 2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level", 1));
        // A different level picks a different palette: level 4 used index 1, level 2 uses index 0.
        Assert.Equal(0, gm.ColorIndex);
        string screen = Screen();
        Assert.Contains("Level: 2", screen);
        Assert.Contains("TapToPlay: TAP TO PLAY", screen);
        Assert.Contains("balls: 3", screen);
        Assert.DoesNotContain("panel ResultPanel", screen);
    }

    [Fact]
    public void WatchingAVideoAfterLosingRewindsWithThreeNewBalls()
    {
        Begin();
        LoadAdSettings(Settings);
        Play("touch 540 400", "frames 1500", "click continue");
        Assert.Contains("[ad sdk] load reward video ad, code id 945000002", Output);
        Assert.Contains("[ad sdk] show reward video ad", Output);
        float z = Camera.main.transform.position.z;
        SafeFrames(60);
        // Right after the video the camera moves backwards, which is the rewind.
        Assert.True(Camera.main.transform.position.z < z);
        SafeFrames(100);
        Assert.DoesNotContain("panel", Screen());
        Assert.Equal(3, Balls);
        Assert.True(gm.AllSherePlayers[1].GetComponent<NavMeshAgent>().enabled);
        z = Camera.main.transform.position.z;
        SafeFrames(10);
        // Once the rewind is over the camera moves forward again.
        Assert.True(Camera.main.transform.position.z > z);
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesMusicAndEffects()
    {
        Begin();
        Play("click sound");
        // A Volume pref of 0 means sound is off.
        Assert.Equal(0, PlayerPrefs.GetInt("Volume", 1));
        string screen = Screen();
        Assert.Contains("music: off", screen);
        Assert.Contains("SoundButton [Audio]", screen);
        Play("touch 540 400");
        Collect();
        // Effects stay silent while sound is muted.
        Assert.False(AudioManager.Instance.ballsCollectedAudio.isPlaying);

        Play("click sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Volume", 0));
        Assert.True(AudioManager.Instance.backGroundMusic.isPlaying);
        Collect();
        Assert.True(AudioManager.Instance.ballsCollectedAudio.isPlaying);
    }

    [Fact]
    public void TheVibrationButtonSwitchesHapticsOff()
    {
        Begin();
        for (int version = 0; version < 5; version++)
        {
            gm.HapticFeedBack(version);
        }
        string[] patterns = System.Array.FindAll(Output.Split('\n'), line => line.StartsWith("[vibration]"));
        // Five calls give only four lines, so one of the versions logs no vibration.
        Assert.Equal(new[] { "[vibration] peek", "[vibration] pop", "[vibration] nope", "[vibration] vibrate" }, patterns);

        Play("click vibration");
        // A Vibrate pref of 1 means haptics are switched off.
        Assert.Equal(1, PlayerPrefs.GetInt("Vibrate", 0));
        Assert.Contains("VibrationButton [Vibrate]", Screen());
        int before = Output.Length;
        gm.HapticFeedBack(3);
        // Only output written after the call is searched.
        Assert.DoesNotContain("[vibration]", Output.Substring(before));
    }

    [Fact]
    public void TheAdSettingsOpenAdsWithTheirIdsAndIntervals()
    {
        Begin();
        // Eleven comma-separated fields: the four ids of the splash, banner, reward and
        // full-screen ads, then the full-screen timer, the open flag and the banner timer.
        LoadAdSettings("a,b,c,d,111,222,333,444,12,1,2");
        Assert.Equal(12, AdManager.manager.timerMax);
        Assert.Equal(2, AdManager.manager.timerMaxBanner);
        Assert.Contains("[ad sdk] load splash ad, code id 111", Output);
        Assert.Contains("[ad sdk] load express banner ad, code id 222", Output);
        // Split gives one more piece than the number of matches, and only differences between
        // counts are compared.
        int banners = Output.Split("code id 222").Length;
        Play("frames 1400");
        // No banner is reloaded within the first 1400 frames.
        Assert.Equal(banners, Output.Split("code id 222").Length);
        int reloaded = Output.Length;
        Play("frames 400");
        Assert.InRange(Output.Split("code id 222").Length - banners, 3, 5);
        // Each new banner destroys the one shown before it.
        Assert.Equal(Output.Split("code id 222").Length - banners, Output.Substring(reloaded).Split("destroy express ad").Length - 1);
    }

    [Fact]
    public void TrackPiecesMoveAndVanishAndTakeThePalette()
    {
        Begin();
        Vector3 start = Camera.main.transform.position;
        List<ObstaclesExit> early = Near<ObstaclesExit>(start + new Vector3(0, -17.5f, 25), 15);
        GameObject slider = Place(gm.VariableObstacleSet[0], start + new Vector3(0, -18, 40));
        GameObject spinner = Place(gm.SpinableObstacles[0], start + new Vector3(0, -18, 45));
        Vector3 slid = slider.transform.position;
        Transform water = GameScene.shown[0].transform.Find("Water");
        Play("touch 540 400");
        PowerUpManager powerUp = Collect();
        Assert.Contains("Font: +", Screen());
        Play("frames 60");
        Assert.DoesNotContain("Font: +", Screen());
        // Unity's == null is true for a destroyed object, so this checks that the power-up is
        // gone.
        Assert.True(powerUp == null);
        Assert.NotEqual(slid.x, slider.transform.position.x);
        Assert.NotEqual(0, spinner.transform.eulerAngles.y);

        Mesh mesh = water.GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        Color[] colors = mesh.colors;
        // At least one vertex is above zero, so the lerp is tested away from its red end.
        Assert.Contains(vertices, v => v.y > 0);
        for (int i = 0; i < vertices.Length; i++)
        {
            // Each water vertex is coloured from red to green by its height.
            Assert.Equal(Color.Lerp(Color.red, Color.green, vertices[i].y), colors[i]);
        }

        Color second = new Color(gm.red_o[1] / 255f, gm.green_o[1] / 255f, gm.blue_o[1] / 255f);
        Assert.Equal(second, slider.transform.GetChild(0).GetComponent<MeshRenderer>().material.color);
        // The follower and continue-button colours are fixed whatever the palette.
        Assert.Equal(new Color(255 / 255f, 186 / 255f, 56 / 255f), gm.PrimaryBallFolllowerObject.GetComponent<MeshRenderer>().material.color);
        Image continueButton = gm.ResultGameOverMenuUI.transform.Find("ContinueButton").GetComponent<Image>();
        Assert.Equal(new Color(255 / 255f, 180 / 255f, 56 / 255f), continueButton.color);

        SafeFrames(600);
        // A non-empty list keeps the next check from passing with nothing to check.
        Assert.NotEmpty(early);
        // Obstacles laid out at the start are destroyed after the run has passed them.
        Assert.All(early, obstacle => Assert.True(obstacle == null));
    }

    [Fact]
    public void PublicHelpersSetTextsColoursAndLogProgress()
    {
        Begin();
        gm.ResultGameOverMenuUI.GetComponent<CountDownController>().ChangeText(3);
        Assert.Equal("3", gm.ResultGameOverMenuUICounter.text);
        var color = new Color(0.1f, 0.2f, 0.3f);
        GameScene.shown[0].transform.Find("Floors").GetComponent<FloorManager>().ColorFloors(color);
        Assert.All(gm.FloorObjects, floor => Assert.Equal(color, floor.GetComponent<MeshRenderer>().material.color));
        gm.ButtonPress();
        TelvorixManager.Instance.SetGaHighLevel(7);
        TelvorixManager.Instance.SetGaHighScore(9);
        TelvorixManager.Instance.SetGaLevelCompleted(2, 30);
        TelvorixManager.Instance.SetGaLevelFail(3, 0);
        // SetGaHighLevel logs both the level and the score under the same prefix.
        foreach (string logged in new[] { "Pressed", "SetGaHighLevel: Level = 7", "SetGaHighLevel: Score = 9", "SetGaLevelCompleted: Level = 2 ; Score = 30", "SetGaLevelFail: Level = 3 ; Score = 0" })
        {
            Assert.Contains(logged, Output);
        }
    }
}
