using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Launching, the level screen and playing levels.</summary>
public class PlayTests
{
    [Fact]
    public void Launch_FadesIntoMainAndEndsTheIntro()
    {
        // Starts from "start" rather than "main", so Launch is not used here.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("start");
        Host.Wait(1);
        Assert.NotNull(Play.Find("Play"));
        // The logo float stays off during the fade and is on once four seconds have passed.
        Assert.False(Play.Get<FloatUpDown>("Logo").enabled);
        Host.Wait(3);
        Assert.True(Play.Get<FloatUpDown>("Logo").enabled);
        // Sign-in is expected to fail and only be logged. NoErrors below checks it raised nothing.
        Assert.True(Play.Logged("sign-in failed"));
        Assert.Equal(1, PlayerPrefs.GetInt("OpenTimes"));
        Assert.Equal(1, PlayerPrefs.GetInt("StartTimes"));
        SceneManager.LoadScene("main");
        Host.Wait(1);
        // Entering main counts as a further start, while OpenTimes stays at one for this launch.
        Assert.Equal(2, PlayerPrefs.GetInt("StartTimes"));
        Play.NoErrors();
    }

    static Image LevelButton(string label)
    {
        // First throws if no button shows that label.
        return Object.FindObjectsOfType<LevelBtnController>().First(b => b.txt_Level.text == label).img_LevelBg;
    }

    [Fact]
    public void Levels_ShowLockedCurrentClearedAndSkippedOnTheRightPage()
    {
        // Chapter 1 is at level 20 with levels 1–18 cleared and level 19 skipped. Every other
        // chapter is at 0.
        Play.Launch(() => Play.Save(new[] { 20, 0, 0, 0, 0, 0, 0 }, 18, 18));
        Play.Click("Play", "Chapter1");
        Assert.Equal(40, Object.FindObjectsOfType<LevelBtnController>().Length);
        Assert.Same(Play.Sprite("theme/common/s_levelbtnbg"), LevelButton("1").sprite);
        // A skipped level shows the same current sprite as the last open level.
        Assert.Same(Play.Sprite("theme/common/s_level_currbtn"), LevelButton("19").sprite);
        Assert.Same(Play.Sprite("theme/common/s_level_currbtn"), LevelButton("20").sprite);
        // Levels 21–40 are locked, and their buttons are disabled as well, so the click below
        // fails.
        Assert.Equal(20, Object.FindObjectsOfType<LevelBtnController>().Count(b => b.img_LevelBg.sprite == Play.Sprite("theme/common/s_level_lockbtn") && !b.GetComponent<Button>().enabled));
        Assert.False(Host.Click("21"));
        Assert.Equal(Vector3.zero, Play.Find("Page1").transform.localPosition);
        Play.Click("NextPage");
        // Page 1 slides 750 units left, which puts level 1 out of reach.
        Assert.Equal(new Vector3(-750, 0, 0), Play.Find("Page1").transform.localPosition);
        Assert.False(Host.Click("1"));
        // On the second page the button turns into a previous-page arrow.
        Assert.Same(Play.Sprite("theme/common/s_level_prebtn"), Play.Get<Image>("NextPage").sprite);
        Play.Click("NextPage");
        Assert.True(Play.Game.bPage1);
        // Raising the last level past 20 makes the chapter reopen on its second page.
        Play.Game.s_aLastLevel[0] = 21;
        Play.Click("LevelsBack", "Chapter1");
        Assert.False(Play.Game.bPage1);
        Assert.Equal(Vector3.zero, Play.Find("Page2").transform.localPosition);
        Play.Click("21");
        Assert.Equal("21", Play.Text("LevelText"));
    }

    [Fact]
    public void Play_TilesDropIntoSlotsAndAllRightWins()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        // An unplaced tile rests on its own nest.
        Assert.Equal(Play.Find("Nest1").transform.position, Play.Find("Question1").transform.position);
        Play.Drag(1, "Answer1");
        Assert.Equal(Play.Find("Answer1").transform.position, Play.Find("Question1").transform.position);
        Play.Drag(1, "Nest1");
        Assert.Equal(Play.Find("Nest1").transform.position, Play.Find("Question1").transform.position);
        // A drop on something that is not a slot sends the tile back to its nest.
        Play.Drag(2, "HintText");
        Assert.Equal(Play.Find("Nest2").transform.position, Play.Find("Question2").transform.position);
        Play.SolveLevel();
        Assert.NotNull(Play.Find("Next"));
        Assert.True(Play.Get<ParticleSystem>("Victory").isPlaying);
        Assert.True(Play.Logged("score 1 reported to LEADERBOARD_COMPLETELEVELS_ID"));
        // One cleared level out of 40 is 2.5 percent of the chapter.
        Assert.True(Play.Logged("achievement ACHIEVEMENT_CHAPTER_1_CLEAR_ID at 2.5"));
        // Winning stores star 2 for level 1 and opens level 2.
        Assert.Equal(2, Play.SavedStars(0)[0]);
        Assert.Equal(2, Play.Game.s_aLastLevel[0]);
        Play.Click("Next");
        Assert.Equal("02", Play.Text("LevelText"));
        // Every tile is in a wrong slot: the device vibrates, no win panel appears and progress
        // stays put.
        Play.Drag(2, "Answer1");
        Play.Drag(1, "Answer2");
        Play.Drag(3, "Answer3");
        Play.Drag(4, "Answer4");
        Host.Wait(1);
        Assert.True(Play.Logged("Handheld.Vibrate"));
        Assert.Null(Play.Find("Next"));
        Assert.Equal(2, Play.Game.s_aLastLevel[0]);
        // Two pairs of interchangeable tiles: Answer1 and 3 take Question1 or 2, Answer2 and 4 take Question3 or 4.
        Play.Click("Restart", "Yes");
        for (int i = 0; i < 4; i++)
        {
            AnswerProperty slot = Play.Game.answers[i].GetComponent<AnswerProperty>();
            slot.isMutiAnswer = true;
            slot.mutiAnswers = new[] { Play.Game.questions[i % 2 * 2], Play.Game.questions[i % 2 * 2 + 1] };
        }
        Play.SolveLevel();
        Assert.Null(Play.Find("Next"));
        Play.NoErrors();
    }

    [Fact]
    public void WinPanel_NextHomeAndTheStoreConfirmAfterTheLastLevel()
    {
        // Chapter 1 is at level 40 with 39 cleared. Chapter 7 is at 40 but has no stars saved.
        Play.Launch(() => Play.Save(new[] { 40, 0, 0, 0, 0, 0, 40 }, 39));
        Play.OpenLevel(1, 40);
        Play.SolveLevel();
        // The 40th clear also brings up a tip, which must be closed before Next.
        Play.Click("TipOk", "Next");
        // Next after a chapter's last level goes back to the level screen with the store prompt.
        Assert.NotNull(Play.Find("LevelsBack"));
        Assert.NotNull(Play.Find("GotoStorePanel"));
        Assert.Equal("Do you like this game? Please rate us in the store!", Play.Text("Question"));
        Play.Click("Yes");
        Assert.True(Play.Logged("OpenURL market://details?id=com.example.puzzle"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGoToStore"));
        Play.Click("LevelsBack", "Chapter7", "40");
        Play.SolveLevel();
        Play.Click("Next");
        // The last level of the last chapter gets this message instead of the store prompt.
        Assert.StartsWith("You have cleared every level!", Play.Text("Question"));
        Play.Click("No", "40");
        Play.SolveLevel();
        Play.Click("Home");
        Assert.NotNull(Play.Find("Play"));
        Assert.Null(Play.Find("Next"));
        Play.NoErrors();
    }

    [Fact]
    public void Hint_WithHintsShowsTheTileElseAVideoAddsOne()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        Play.Drag(1, "Answer1");
        // With no hints left, Yes plays a video that grants one.
        Play.Click("Hint", "Yes");
        Assert.Equal(1, Play.Game.HintCount);
        Assert.Equal("Got 1 Hint !", Play.Text("TipText"));
        Play.Click("TipOk", "Hint");
        Assert.NotNull(Play.Find("UseHintPanel"));
        // Tiles cannot be dragged while the hint panel is open.
        Assert.False(Host.Drag("Question2", "Answer2"));
        Play.Click("Yes");
        GameObject hint = Play.Find("HintQuestion");
        // Answer1 already holds its tile, so the hint points at Answer2.
        Assert.Equal(Play.Find("Answer2").transform.position, hint.transform.position);
        Assert.NotNull(hint.GetComponent<Fading>());
        // The count drops to zero and the button locks.
        Assert.Equal("0", Play.Text("HintText"));
        Assert.False(Play.Get<Button>("Hint").interactable);
        Play.Drag(3, "Answer3");
        // The hint tile goes away on the next drop.
        Assert.Null(Play.Find("HintQuestion"));
        Play.NoErrors();
    }

    [Fact]
    public void Skip_MarksTheLevelAndOpensTheNextOrGivesATip()
    {
        // Chapter 7 is set to level 40 so the last-level tip can be reached below.
        Play.Launch(() => Play.Save(new[] { 1, 0, 0, 0, 0, 0, 40 }));
        Play.OpenLevel(1, 1);
        Play.Click("Skip", "Yes");
        Host.Wait(1);
        // A skip stores star 1, unlike the 2 a win stores.
        Assert.Equal(1, Play.SavedStars(0)[0]);
        Assert.Equal(2, Play.Game.s_aLastLevel[0]);
        Assert.Equal("02", Play.Text("LevelText"));
        Play.Click("Exit", "Yes", "1", "Skip", "Yes");
        Assert.Equal("This level already skiped!", Play.Text("TipText"));
        Play.Click("TipOk", "Exit", "Yes", "LevelsBack", "Chapter7", "40", "Skip", "Yes");
        Assert.Equal("Already the last Level!", Play.Text("TipText"));
        Play.NoErrors();
    }

    [Fact]
    public void RestartAndExit_YesReloadsOrLeavesAndNoOnlyCloses()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        Play.Drag(1, "Answer1");
        Play.Click("Restart", "No");
        // No only closes the dialog; the placed tile stays.
        Assert.Null(Play.Find("confirm"));
        Assert.Equal(Play.Find("Answer1").transform.position, Play.Find("Question1").transform.position);
        Play.Click("Restart", "Yes");
        Assert.Equal(Play.Find("Nest1").transform.position, Play.Find("Question1").transform.position);
        Play.Click("Exit", "No");
        Assert.NotNull(Play.Find("Hint"));
        Play.Click("Exit", "Yes");
        Assert.NotNull(Play.Find("LevelsBack"));
        Assert.Null(Play.Find("Hint"));
        Play.NoErrors();
    }

    [Fact]
    public void Progress_SurvivesARelaunchFromTheSaveFile()
    {
        // A unique file keeps this run's progress apart from other runs.
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid() + ".json");
        Play.Launch(() => PlayerPrefs.path = file);
        // Theme, sound, a free hint and a cleared level must all come back after the relaunch.
        Play.Click("Theme", "Sound", "Play", "FreeHints", "TipOk", "Chapter1", "1");
        Play.SolveLevel();
        Engine.Reset();
        // The path is set again after the reset so the relaunch reads the same file.
        PlayerPrefs.path = file;
        Scenes.Register();
        SceneManager.LoadScene("main");
        Host.Wait(1);
        Assert.Equal(2, Play.Game.s_aLastLevel[0]);
        Assert.Equal(2, Play.Game.HintCount);
        Assert.Equal(1, Play.Game.WatchedVideoCount);
        Assert.Equal(2, GameManager.THEME_TYPE);
        Assert.True(TSSoundController.Instance.audioSource.mute);
        System.IO.File.Delete(file);
    }
}
