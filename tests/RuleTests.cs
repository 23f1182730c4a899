/*
 * Tests game rules through the shared GameTest harness: each test calls Begin, drives input with
 * Play or SafeFrames, and then checks the GameManager fields, the text from Screen(), the logged
 * Output and PlayerPrefs. The PlayerPrefs writes come before Begin, so the game reads the preset
 * level or high score when it starts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: combo and fever, the result chosen, the continue branches, the
/// ad settings, the full-screen cooldown, and the spawn count and pan speed per level.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Reads the combo label's text, such as "Combo 2", from the combo UI's TextMeshPro component.
    /// </summary>
    private static string Combo => gm.ComboDetailsUI.GetComponent<TMPro.TextMeshProUGUI>().text;

    [Fact]
    public void FeverIgnoresFurtherCombosAndEndsFiveSecondsAfterItStarted()
    {
        Begin();
        Play("touch 540 400");
        gm.ComboBreak();
        // Breaking the combo hides the label, so the Collect calls that follow start counting
        // again.
        Assert.False(gm.ComboDetailsUI.activeSelf);
        Collect();
        SafeFrames(40);
        // One collect fills a third of the ring, so the third collect below fills it and starts
        // fever.
        Assert.Equal(1 / 3f, gm.FeverInnerRingImg.fillAmount, 3);
        Collect();
        Collect();
        Assert.Equal("Combo 2", Combo);
        Assert.True(gm.feverMode);
        SafeFrames(100);
        Assert.Equal(0.6f, gm.FeverInnerRingImg.fillAmount, 1);
        gm.IncreaseComboValue();
        // During fever, further combo increases leave the label at "Combo 2".
        Assert.Equal("Combo 2", Combo);
        int frames = 0;
        // The frames++ > 0 check makes the first call false, so the counter holds the frames until
        // fever clears; with the 100 frames above, fever lasts about 250 frames.
        SafeFrames(200, () => frames++ > 0 && !gm.feverMode);
        Assert.InRange(frames, 148, 154);
        gm.IncreaseComboValue();
        // Once fever is over, the combo count starts again from 1.
        Assert.Equal("Combo 1", Combo);
    }

    [Fact]
    public void AFinishBelowTheTargetOffersTheNextLevelForAVideo()
    {
        PlayerPrefs.SetInt("HighScore", 50);
        Begin();
        LoadAdSettings(Settings);
        Play("touch 540 400");
        SafeFrames(3000, () => gm.FinishObject.activeSelf);
        // Removes every sphere except the first, which puts the finish below the target and gives
        // a score of 1.
        while (gm.AllSherePlayers.Count > 1)
        {
            gm.DestroySphere(gm.AllSherePlayers[1]);
        }
        SafeFrames(3000, () => gm.ResultGameOverMenuUI.GetComponent<Animator>().GetBool("Present"));
        Assert.Equal("10", gm.ResultBallValidationCountNumerator.text);
        string screen = Screen();
        Assert.Contains("GameOverMessage: 跳到下一关", screen);
        Assert.Contains("Score: 01", screen);
        // The preset high score of 50 stays, because a score of 1 does not beat it.
        Assert.Equal(50, PlayerPrefs.GetInt("HighScore", 0));
        Assert.Contains("SetGaLevelCompleted: Level = 1 ; Score = 1", Output);

        Play("click continue", "frames 1");
        Assert.Contains("[ad sdk] load reward video ad, code id 945000002", Output);
        Assert.Equal(2, PlayerPrefs.GetInt("Level", 1));
        // Moving on to level 2 sets the color index back to 0 and shows 3 balls.
        Assert.Equal(0, gm.ColorIndex);
        screen = Screen();
        Assert.Contains("Level: 2", screen);
        Assert.Contains("balls: 3", screen);
        Assert.DoesNotContain("panel GameOverPanel", screen);
    }

    [Theory]
    [InlineData("0,0,0,0,887000001,945000001,945000002,945000003,30,0,30", 200, "0,0,0,0,887000001", false, "887000001")]
    [InlineData("0,0,0,0,887000001,945000001,945000002,945000003,abc,1,30", 200, "[ad sdk] load splash ad, code id 887000001", true, "887000001")]
    [InlineData("0,0,0,0,,945000001,945000002,945000003,30,1,30", 200, "splash load Onerror:-1:empty code id", true, "")]
    [InlineData("not found", 404, "404 Not Found", false, "")]
    public void TheAdSettingsAnswerDecidesWhetherAdsOpen(string settings, int status, string logged, bool open, string splashId)
    {
        Begin();
        LoadAdSettings(settings, status);
        Assert.Contains(logged, Output);
        Assert.Equal(open, AdManager.isOpenAd);
        Assert.Equal(splashId, AdManager.splashId);
        Assert.Equal(open, Output.Contains("[ad sdk] load express banner ad"));
        Assert.Equal(settings.Contains("abc") ? 0 : 30, AdManager.manager.timerMax);
    }

    [Fact]
    public void AFullScreenAdWaitsForItsCooldown()
    {
        Begin();
        LoadAdSettings(Settings);
        Play("click replay");
        // A replay straight after loading shows no full-screen ad while the cooldown runs.
        Assert.False(AdManager.manager.OkOpen);
        Assert.DoesNotContain("full-screen", Output);
        Play("frames 1500", "click replay");
        Assert.Contains("[ad sdk] load full-screen video ad, code id 945000003", Output);
        Assert.Contains("fullScreenVideoAd close", Output);
        int shown = Output.Length;
        // Only the text logged after this point is checked, so the earlier ad does not count.
        Play("frames 100", "click replay");
        Assert.DoesNotContain("full-screen", Output.Substring(shown));
    }

    [Theory]
    [InlineData(1, 20)]
    [InlineData(40, 40)]
    [InlineData(150, 80)]
    public void EachLevelSpawnsItsCountAndPansAtHalfSpeed(int level, int maxSpawning)
    {
        PlayerPrefs.SetInt("Level", level);
        Begin();
        Play("touch 540 400");
        float step = 1;
        var fills = new List<float> { gm.StageProgressImage.fillAmount };
        for (int i = 0; i < 150; i++)
        {
            float z = Camera.main.transform.position.z;
            SafeFrames(1);
            step = Camera.main.transform.position.z - z;
            float change = gm.StageProgressImage.fillAmount - fills[fills.Count - 1];
            fills.Add(gm.StageProgressImage.fillAmount);
            if (change > 0)
            {
                // Each step of progress is at least one spawn's share, 1/maxSpawning; for level 40
                // that is 0.025.
                Assert.True(change >= 1f / maxSpawning - 1e-4f);
            }
        }
        Assert.Contains(fills, fill => System.Math.Abs(fill * maxSpawning - System.Math.Round(fill * maxSpawning)) < 1e-3 && fill > fills[0]);
        // The camera's z change in the last frame must be 0.09.
        Assert.Equal(0.09f, step, 4);
    }
}
