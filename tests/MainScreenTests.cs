/*
 * Each test starts the game with Play.Launch, sometimes seeding PlayerPrefs or a save first, then
 * clicks named buttons and checks sprites, texts, stored preferences and the debug log. Outside
 * effects such as opened links, shown ads and platform screens are checked only as lines in
 * Debug.lines. The ordering inside a test matters, because later clicks read state that earlier
 * ones changed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main and chapter screens, sharing, ads and the back key.</summary>
public class MainScreenTests
{
    [Fact]
    public void Theme_CyclesSavesAndReskinsTheTaggedObjects()
    {
        // Starting at theme 8, the clicks go to 9, then 10, then wrap to 1. Themes 9 and 10 use
        // the second logo and their own frames, while theme 1 uses the common frame and first
        // logo. Text colours are taken from txtColors at the theme number minus one.
        Play.Launch(() => PlayerPrefs.SetInt("ThemeType", 8));
        Play.Click("Theme");
        Assert.Equal(9, PlayerPrefs.GetInt("ThemeType"));
        Assert.Same(Play.Sprite("theme/t9/bg"), Play.Get<Image>("Bg").sprite);
        Assert.Same(Play.Sprite("theme/common/s_logo2"), Play.Get<Image>("Logo").sprite);
        Assert.Same(Play.Sprite("theme/t9/s_frame"), Play.Get<Image>("Frame").sprite);
        Assert.Equal(Vector3.zero, Play.Find("Decoration").transform.localScale);
        Assert.Equal(Play.Game.txtColors[8], Play.Get<Text>("Title").color);
        Play.Click("Theme");
        Assert.Same(Play.Sprite("theme/common/s_logo2"), Play.Get<Image>("Logo").sprite);
        Assert.Same(Play.Sprite("theme/t10/s_frame"), Play.Get<Image>("Frame").sprite);
        Play.Click("Theme");
        Assert.Equal(1, PlayerPrefs.GetInt("ThemeType"));
        Assert.Same(Play.Sprite("theme/t1/bg"), Play.Get<Image>("Bg").sprite);
        Assert.Same(Play.Sprite("theme/common/s_logo1"), Play.Get<Image>("Logo").sprite);
        Assert.Same(Play.Sprite("theme/common/s_frame"), Play.Get<Image>("Frame").sprite);
        Assert.Equal(Vector3.one, Play.Find("Decoration").transform.localScale);
        Assert.Equal(Play.Game.txtColors[0], Play.Get<Text>("Title").color);
    }

    [Fact]
    public void Sound_FlipsMuteAndTheIcon()
    {
        Play.Launch();
        Play.Click("Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("IsMute"));
        Assert.True(TSSoundController.Instance.audioSource.mute && TSSoundController.Instance.mainaudioSource.mute);
        Assert.Same(Play.Sprite("theme/common/icon_sound_off"), Play.Get<Image>("Sound").sprite);
        // The theme is changed between the clicks, so the icon shown is looked up for the theme
        // current at click time: t9's "on" icon, not the common one.
        PlayerPrefs.SetInt("ThemeType", 9);
        Play.Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("IsMute"));
        Assert.False(TSSoundController.Instance.audioSource.mute || TSSoundController.Instance.mainaudioSource.mute);
        Assert.Same(Play.Sprite("theme/t9/icon_sound_on"), Play.Get<Image>("Sound").sprite);
    }

    [Fact]
    public void Rank_AlternatesLeaderboardAndAchievements()
    {
        Play.Launch();
        Play.Click("Rank", "Rank", "Rank");
        // Only the platform's "shown" lines are kept, so three clicks must give leaderboard,
        // achievements and leaderboard again, in that order.
        string[] shown = Debug.lines.Where(l => l.EndsWith(" shown") && l.StartsWith("Play Games")).ToArray();
        Assert.Equal(new[] { "Play Games: leaderboard shown", "Play Games: achievements shown", "Play Games: leaderboard shown" }, shown);
    }

    [Fact]
    public void RateMoreGamesFacebook_OpenTheirPagesOrTheComingText()
    {
        Play.Launch();
        Play.Click("Rate", "MoreGames", "Facebook");
        Assert.True(Play.Logged("OpenURL market://details?id=com.example.puzzle"));
        Assert.True(Play.Logged("OpenURL https://play.google.com/store/apps/dev?id=DEVELOPER_ID"));
        Assert.True(Play.Logged("OpenURL fb://page/FACEBOOK_PAGE_ID"));
        // With isAmazon set, Rate opens the Amazon store link and More Games shows the coming-soon
        // text instead. That text shrinks back to zero within about a second.
        NorvaZoUtils.Instance.isAmazon = true;
        Play.Click("Rate");
        Assert.True(Play.Logged("OpenURL amzn://apps/android?p=com.example.puzzle"));
        Host.Click("MoreGames");
        Assert.Equal(Vector3.one, Play.Find("ComingText").transform.localScale);
        Host.Wait(1.1f);
        Assert.Equal(Vector3.zero, Play.Find("ComingText").transform.localScale);
    }

    [Fact]
    public void Share_CarriesTheClearedLevels()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        // One solved level is what the shared text counts as the total.
        Play.SolveLevel();
        Play.Click("Home", "Share");
        Assert.True(Play.Logged("My total levels is 1."));
    }

    [Fact]
    public void SharePanel_ShowsProgressAndSharesTheBeatenShare()
    {
        // The save holds 15 levels in chapter 1 and 1 in chapter 2, plus the 14 that the panel
        // shows as levels, and gives a beaten share of 5%. The share text writes it with one
        // decimal, "5.0%".
        Play.Launch(() => Play.Save(new[] { 15, 1, 0, 0, 0, 0, 0 }, 14));
        Play.Click("SharePanel");
        Assert.Equal("2", Play.Text("Chapters"));
        Assert.Equal("14", Play.Text("Levels"));
        Assert.Equal("5%", Play.Text("Beat"));
        Play.Click("Capture");
        Assert.True(Play.Logged("I have beaten 5.0% player"));
        Play.Click("ShareBack");
        // Going back removes the share object entirely.
        Assert.Null(Play.Find("share"));
        // With every star cleared the beaten share reads 0.1%, and with every level at two stars
        // it reads 99.9%, as the two checks that follow show.
        Play.Game.s_aLevelStars.ForEach(row => System.Array.Clear(row));
        Play.Click("SharePanel");
        Assert.Equal("0.1%", Play.Text("Beat"));
        Play.Click("ShareBack");
        Play.Game.s_aLevelStars.ForEach(row => System.Array.Fill(row, 2));
        Play.Click("SharePanel");
        Assert.Equal("99.9%", Play.Text("Beat"));
    }

    [Fact]
    public void Chapters_ShowProgressTipsAndTheChapter7Confirm()
    {
        Play.Launch(() => Play.Save(new[] { 5, 0, 0, 0, 0, 0, 0 }));
        Play.Click("Play");
        ModePanelController mode = Object.FindObjectOfType<ModePanelController>();
        // Chapter 1 at 5 of 40 levels shows "5/40" and fills 5 / 40 = 0.125 of its bar.
        Assert.Equal("5/40", mode.txt_ChapterPrg[0].text);
        Assert.Equal(0.125f, mode.img_ChapterPrg[0].fillAmount);
        Play.Click("Chapter2");
        Assert.Equal("Need Complete 36 Levels in Chapter 1 to Unlock this Chapter!", Play.Text("TipText"));
        // While the tip is open, the chapter 1 button cannot be clicked, as the false result
        // shows.
        Assert.False(Host.Click("Chapter1"));
        Play.Click("TipOk", "Chapter7");
        Assert.NotNull(Play.Find("FollowFbPanel"));
        // Confirming on the follow panel opens the store link and unlocks chapter 7 at level 1,
        // shown as "1/40".
        Play.Click("Yes");
        Assert.True(Play.Logged("OpenURL market://"));
        Assert.Equal(1, Play.Game.s_aLastLevel[6]);
        Assert.Equal("Chapter 7 Unlocked!", Play.Text("TipText"));
        Assert.Equal("1/40", mode.txt_ChapterPrg[6].text);
        Play.NoErrors();
    }

    [Fact]
    public void FreeHints_AddTwoHintsAndCountTheVideoTowardChapters6And7()
    {
        // The video counter starts at 44, so one free-hints video takes it to 45. That adds two
        // hints and unlocks chapter 6 but not chapter 7. Raising the counter to 94 makes the next
        // video reach 95 and unlock chapter 7, with the hints stored as 4.
        Play.Launch(() => PlayerPrefs.SetInt("WatchedVideo", 44));
        Play.Click("Play", "FreeHints");
        Assert.Equal(2, Play.Game.HintCount);
        Assert.Equal(45, PlayerPrefs.GetInt("WatchedVideo"));
        Assert.Equal(1, Play.Game.s_aLastLevel[5]);
        Assert.Equal(0, Play.Game.s_aLastLevel[6]);
        Assert.Equal("Congratulations!\nChapter 6 Unlocked!", Play.Text("TipText"));
        PlayerPrefs.SetInt("WatchedVideo", 94);
        Play.Click("TipOk", "FreeHints");
        Assert.Equal(4, PlayerPrefs.GetInt("HintCount"));
        Assert.Equal(1, Play.Game.s_aLastLevel[6]);
        Play.NoErrors();
    }

    [Fact]
    public void Ads_BannerVideoAndNoAds()
    {
        Play.Launch();
        ADSController ads = ADSController.Instance;
        Assert.True(ads.isADSReady());
        ads.ShowBannerAds();
        Assert.True(Play.Logged("banner ad shown at the bottom"));
        Play.Click("Ad");
        Assert.True(Play.Logged("interstitial ad shown"));
        // An interstitial leaves the sound unmuted afterwards.
        Assert.False(TSSoundController.Instance.audioSource.mute);
        // A video not watched to the end gives no hints, yet the watched counter still rises to 1.
        Heyzap.HZIncentivizedAd.watchedToEnd = false;
        Play.Click("Play", "FreeHints");
        Assert.Equal(0, Play.Game.HintCount);
        Assert.Equal(1, PlayerPrefs.GetInt("WatchedVideo"));
        ads.SetNoAds();
        Assert.True(Play.Logged("banner ad destroyed"));
        // The log is cleared so the check below sees only what the clicks after SetNoAds produce.
        // None of those may show an ad, and the purchase flag is stored as 1.
        Debug.lines.Clear();
        Play.Click("FreeHints", "ChaptersBack", "Ad");
        Assert.False(Play.Logged("ad shown"));
        Assert.Equal(1, PlayerPrefs.GetInt("NoAdsInAppBought"));
    }

    [Fact]
    public void BackKey_Quits()
    {
        Play.Launch();
        Assert.False(Application.quitRequested);
        Engine.PressKey(KeyCode.Escape);
        // The key press is read only during a frame, so one frame must run before the quit request
        // shows.
        Engine.Frame(Host.FrameTime);
        Assert.True(Application.quitRequested);
    }
}
