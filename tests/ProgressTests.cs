using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules the game rests on: saved progress, unlocks, interstitials and tile moves.</summary>
public class ProgressTests
{
    [Fact]
    public void FreshStart_OpensOnlyTheFirstLevelOfChapter1()
    {
        Play.Launch();
        // Seven chapters with 40 levels each, and only chapter 1 level 1 open.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0 }, Play.Game.s_aLastLevel);
        Assert.Equal(new int[7], Play.Game.s_aBestScore);
        Assert.Equal(7, Play.Game.s_aLevelStars.Count);
        Assert.All(Play.Game.s_aLevelStars, row => Assert.Equal(new int[40], row));
    }

    [Fact]
    public void SavedArrays_ShorterKeepTheirLengthLongerAreCutStarsFitTheDesign()
    {
        Play.Launch(() =>
        {
            // Two last levels stay two long. Nine best scores are cut to seven. Star rows are
            // padded or cut to 40, and missing rows fill with zeros.
            PlayerPrefs.SetString("lights_last_level", "[3,1]");
            PlayerPrefs.SetString("lights_best_score", "[5,6,7,8,9,10,11,12,13]");
            PlayerPrefs.SetString("lights_level_stars", "[[2,2,2],[" + string.Join(",", Enumerable.Repeat(2, 45)) + "]]");
        });
        Assert.Equal(new[] { 3, 1 }, Play.Game.s_aLastLevel);
        Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11 }, Play.Game.s_aBestScore);
        Assert.Equal(7, Play.Game.s_aLevelStars.Count);
        Assert.Equal(new[] { 2, 2, 2, 0 }, Play.Game.s_aLevelStars[0].Take(4));
        Assert.Equal(40, Play.Game.s_aLevelStars[0].Length);
        Assert.Equal(Enumerable.Repeat(2, 40), Play.Game.s_aLevelStars[1]);
        Assert.Equal(new int[40], Play.Game.s_aLevelStars[6]);
    }

    [Fact]
    public void Win_StoresStar2AndNeverLowersTheLastLevel()
    {
        // Level 1 was skipped (star 1) while the last level is already 5.
        Play.Launch(() => Play.Save(new[] { 5, 0, 0, 0, 0, 0, 0 }, 0, 0));
        Play.OpenLevel(1, 1);
        Play.SolveLevel();
        // Winning an earlier level raises its star to 2 but leaves the last level at 5.
        Assert.Equal(5, Play.Game.s_aLastLevel[0]);
        Assert.Equal(2, Play.SavedStars(0)[0]);
        Play.Click("Next", "Exit", "Yes", "LevelsBack", "Chapter1", "5");
        Play.SolveLevel();
        Assert.Equal(6, Play.Game.s_aLastLevel[0]);
        // Levels 2–4 stay at 0 even though they are below the last level.
        Assert.Equal(new[] { 2, 0, 0, 0, 2, 0 }, Play.SavedStars(0).Take(6));
    }

    [Fact]
    public void Chapter2_OpensAt36ClearedLevels()
    {
        // With 34 cleared, winning 35 makes 35, which is one short. The 36th clear opens chapter
        // 2.
        Play.Launch(() => Play.Save(new[] { 35, 0, 0, 0, 0, 0, 0 }, 34));
        Play.OpenLevel(1, 35);
        Play.SolveLevel();
        Assert.Equal(0, Play.Game.s_aLastLevel[1]);
        Assert.Null(Play.Find("TipText"));
        Play.Click("Next");
        Play.SolveLevel();
        Assert.Equal(1, Play.Game.s_aLastLevel[1]);
        Assert.Equal("Congratulations!\nChapter 2 Unlocked!", Play.Text("TipText"));
    }

    static int Interstitials() { return Debug.lines.Count(l => l.Contains("interstitial ad shown")); }

    [Fact]
    public void Interstitial_EveryFifthLevelStartFromTheThirdLaunch()
    {
        // Launch makes this 2. Opening plus four restarts is five level starts with no ad. After
        // the reload it is 3, and the fifth start shows one.
        Play.Launch(() => PlayerPrefs.SetInt("StartTimes", 1));
        Play.OpenLevel(1, 1);
        for (int i = 0; i < 4; i++) Play.Click("Restart", "Yes");
        Assert.Equal(0, Interstitials());
        SceneManager.LoadScene("main");
        Host.Wait(4);
        Play.OpenLevel(1, 1);
        for (int i = 0; i < 3; i++) Play.Click("Restart", "Yes");
        Assert.Equal(0, Interstitials());
        Play.Click("Restart", "Yes");
        Assert.Equal(1, Interstitials());
    }

    [Fact]
    public void Drag_BetweenSlotsFreesTheOldOneAndAFarDropGoesToAFreeNest()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        Play.Drag(1, "Answer1");
        Play.Drag(1, "Answer2");
        Assert.False(Play.Get<AnswerProperty>("Answer1").isUse);
        Assert.Equal(-1, Play.Get<AnswerProperty>("Answer1").squareIndex);
        Assert.Equal(1, Play.Get<AnswerProperty>("Answer2").squareIndex);
        Play.Drag(1, "HintText");
        Assert.Equal(Play.Find("Nest1").transform.position, Play.Find("Question1").transform.position);
        Assert.False(Play.Get<AnswerProperty>("Answer2").isUse);
        // Status 0 means the tile is back in its nest.
        Assert.Equal(0, Play.Get<QuestionProperty>("Question1").iStatus);
    }
}
