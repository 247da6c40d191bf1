/*
 * Tests build scenes in one of two ways: by hand after Engine.Reset, adding components straight
 * onto new objects, or by starting the whole game with Play.Launch and calling methods on its live
 * controllers. Time moves with Engine.Frame for one frame or Host.Wait for spans of seconds. The
 * checks read transforms, colours, texts and flags, and some rely on a destroyed object converting
 * to false.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Components the scenes do not hold, or that no button reaches.</summary>
public class ComponentTests
{
    /// <summary>
    /// Each object gets a SphereCollider besides the tag. It sits on the root, so the position
    /// given here is also its localPosition.
    /// </summary>
    static GameObject Make(string name, float x, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, 0, 0);
        go.AddComponent<SphereCollider>();
        return go;
    }

    [Fact]
    public void ScreenFit_MatchesWidthOnNarrowScreensAndWidensTheCamera()
    {
        // The first screen, 1080 by 2340, is the narrow case. The second, 1536 by 2048, must leave
        // the camera at the 568 set below and switch the scaler to match height.
        int[][] screens = { new[] { 1080, 2340 }, new[] { 1536, 2048 } };
        foreach (int[] screen in screens)
        {
            // Engine state is static, so without a reset the first screen's Canvas and Camera
            // would still exist during the second pass.
            Engine.Reset();
            Screen.width = screen[0];
            Screen.height = screen[1];
            CanvasScaler scaler = new GameObject("Canvas").AddComponent<CanvasScaler>();
            scaler.matchWidthOrHeight = 0.5f;
            scaler.gameObject.AddComponent<CameraManager>();
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            camera.orthographicSize = 568;
            camera.gameObject.AddComponent<CameraManager1>();
            // One frame lets both managers act on the scaler and the camera before the checks.
            Engine.Frame(Host.FrameTime);
            bool narrow = screen[0] == 1080;
            Assert.Equal(narrow ? 0 : 1, scaler.matchWidthOrHeight);
            // The last argument is a precision of one decimal place, so 812.5 needs to hold only
            // to about 0.05.
            Assert.Equal(narrow ? 812.5f : 568f, camera.orthographicSize, 1);
        }
    }

    [Fact]
    public void Decorations_BobSpinAndPulse()
    {
        Engine.Reset();
        GameObject logo = new GameObject("Logo");
        logo.AddComponent<FloatUpDown>();
        GameObject deco = new GameObject("Deco");
        deco.AddComponent<Rotating>().speed = 0.5f;
        Image glow = new GameObject("Glow").AddComponent<Image>();
        Image child = new GameObject("Child").AddComponent<Image>();
        child.transform.parent = glow.transform;
        Fading fading = glow.gameObject.AddComponent<Fading>();
        // bChildren is what makes the child Image share the glow's colour, which the equality
        // check below expects.
        fading.bChildren = true;
        fading.dis = 0.5f;
        fading.speed = 1f;
        Host.Wait(0.3f);
        Assert.Equal(0.7f, glow.color.a, 2);
        Assert.Equal(glow.color, child.color);
        Host.Wait(0.7f);
        // These checks come after one second of waiting in total: 0.3 plus 0.7.
        Assert.Equal(-20f, logo.transform.localPosition.y, 1);
        Assert.Equal(-15f, deco.transform.localEulerAngles.z, 2);
        Assert.InRange(glow.color.a, 0.9f, 1f);
        // After six seconds in total the logo must still sit in a narrow band, not drift further.
        Host.Wait(5);
        Assert.InRange(logo.transform.localPosition.y, -82f, -80f);
    }

    [Fact]
    public void Runner_MagnetPullsCoinsThatVanishAtThePlayer()
    {
        Engine.Reset();
        GameObject player = Make("Player", 0);
        Magnet magnet = player.AddComponent<Magnet>();
        magnet.magnetScope = 10;
        // At x 0.5 the Magnet-tagged pickup lies next to the player. On the first frame it
        // switches the magnet on and is destroyed, so it converts to false.
        GameObject pickup = Make("Pickup", 0.5f, "Magnet");
        // The coin at x 5 lies inside the magnetScope of 10 and the one at x 15 lies outside it,
        // so only the first starts moving.
        GameObject coin = Make("Coin", 5, "Coin");
        GameObject far = Make("FarCoin", 15, "Coin");
        coin.AddComponent<CoinMoveController>();
        far.AddComponent<CoinMoveController>();
        Make("PlayerTrigger", 40, "PlayerTrigger");
        Engine.Frame(Host.FrameTime);
        Assert.True(magnet.isMagnet);
        Assert.False(pickup);
        // A second frame is needed before the coins report isCanMove.
        Engine.Frame(Host.FrameTime);
        Assert.True(coin.GetComponent<CoinMoveController>().isCanMove);
        Assert.False(far.GetComponent<CoinMoveController>().isCanMove);
        Host.Wait(1);
        // Within a second the pulled coin reaches the player and is destroyed.
        Assert.False(coin);

        Text height = new GameObject("Height").AddComponent<Text>();
        FollowMove follow = new GameObject("Follow").AddComponent<FollowMove>();
        // The far coin is reused as the follow target, so it can be moved freely without the
        // magnet reaching it.
        follow.target = far.transform;
        follow.followText = height;
        far.transform.position = new Vector3(0, 30.5f, 0);
        PlayController drag = new GameObject("Ball").AddComponent<PlayController>();
        Engine.Frame(Host.FrameTime);
        // The followed height of 30.5 shows up as the text "30.5".
        Assert.Equal("30.5", height.text);
        drag.DragStart();
        // Dragging doubles the ball to scale 2, and ending the drag puts it back to one.
        Assert.Equal(new Vector3(2, 2, 2), drag.transform.localScale);
        drag.DragEnd();
        Assert.Equal(Vector3.one, drag.transform.localScale);
    }

    [Fact]
    public void ReFreshUI_BuildsTheChapterGrid()
    {
        Play.Launch();
        // Chapter 1 is set to last level 5, so on the grid child i holds level i + 1. Children 0
        // to 3 are green, child 4 (level 5) is white, and child 5 onward is red with its button
        // disabled.
        Play.Game.s_aLastLevel[0] = 5;
        TSUIController.Instance.ReFreshUI(0);
        // The grid is refreshed twice, and the wait runs past the end-of-frame destroys. This
        // checks that a second refresh still leaves 40 cells, not 80.
        TSUIController.Instance.ReFreshUI(0);
        Host.Wait(0.1f);
        Transform grid = TSUIController.Instance.grid.transform;
        Assert.Equal(40, grid.childCount);
        Assert.Equal("1", grid.GetChild(0).GetComponentInChildren<Text>().text);
        Assert.Equal(Color.green, grid.GetChild(3).GetComponentInChildren<Text>().color);
        Assert.Equal(Color.white, grid.GetChild(4).GetComponentInChildren<Text>().color);
        Assert.Equal(Color.red, grid.GetChild(5).GetComponentInChildren<Text>().color);
        Assert.False(grid.GetChild(5).GetComponent<Button>().enabled);
        // Clicking the cell for level 5 opens it, and the level text shows two digits, "05".
        grid.GetChild(4).GetComponent<Button>().onClick.Invoke();
        Assert.Equal("05", Play.Text("LevelText"));
        Play.NoErrors();
    }

    [Fact]
    public void Backup_DropsATileInstantlyAndSendsItBackToANest()
    {
        Play.Launch();
        Play.OpenLevel(1, 1);
        GameObject question = Play.Find("Question2");
        GameObject answer = Play.Find("Answer1");
        // Placing the tile 30 units from the answer slot lets backup snap it onto the slot at
        // once. The tile gets status 1, the answer is taken and Nest2 is left free.
        question.transform.position = answer.transform.position + new Vector3(30, 0, 0);
        question.GetComponent<QuestionController>().backup();
        Assert.Equal(answer.transform.localPosition, question.transform.localPosition);
        Assert.Equal(1, question.GetComponent<QuestionProperty>().iStatus);
        Assert.True(answer.GetComponent<AnswerProperty>().isUse);
        Assert.False(Play.Get<NestProperty>("Nest2").isUse);
        // Far from any slot, backup instead sends the tile back to Nest2 over time, and half a
        // second is enough for it to arrive. The answer is then released, with squareIndex -1.
        question.transform.position = new Vector3(0, -1000, 0);
        question.GetComponent<QuestionController>().backup();
        Host.Wait(0.5f);
        Assert.Equal(Play.Find("Nest2").transform.position, question.transform.position);
        Assert.Equal(0, question.GetComponent<QuestionProperty>().iStatus);
        Assert.True(Play.Get<NestProperty>("Nest2").isUse);
        Assert.False(answer.GetComponent<AnswerProperty>().isUse);
        Assert.Equal(-1, answer.GetComponent<AnswerProperty>().squareIndex);
    }

    [Fact]
    public void SoundController_PlaysStopsAndDucks()
    {
        Play.Launch();
        TSSoundController sound = TSSoundController.Instance;
        sound.PlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);
        Assert.Same(sound.gamewinClip, sound.audioSource.clip);
        Assert.True(sound.IsPlaying(TSSoundController.SOUND_TYPE.GAME_WIN));
        Assert.False(sound.IsPlaying(TSSoundController.SOUND_TYPE.CLICK));
        // Stopping a type that is not playing leaves the win sound playing.
        sound.StopPlaySound(TSSoundController.SOUND_TYPE.CLICK);
        Assert.True(sound.IsPlaying(TSSoundController.SOUND_TYPE.GAME_WIN));
        sound.StopPlaySound(TSSoundController.SOUND_TYPE.GAME_WIN);
        Assert.False(sound.IsPlaying(TSSoundController.SOUND_TYPE.GAME_WIN));
        // Ducking drops the main volume to 0.15, and resuming restores 0.66.
        sound.SubMainVol();
        Assert.Equal(0.15f, sound.mainaudioSource.volume);
        sound.ResumeMainVol();
        Assert.Equal(0.66f, sound.mainaudioSource.volume);
    }
}
