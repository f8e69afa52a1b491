// The intro and title menu, through TitleScreenManager, TitleScreen, FadeImage, SoundMixer and GlobalAudio.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
    TitleScreenManager manager;
    GlobalAudio audio;
    GameObject menu;

    FadeImage Screen(string name, out GameObject obj)
    {
        obj = World.Obj(name, active: false);
        obj.Add<Image>();
        return obj.Add<FadeImage>();
    }

    void BuildTitleScene()
    {
        World.Reset();
        World.Scene(() =>
        {
            var audioObj = World.Obj("GlobalAudio");
            audio = audioObj.Add<GlobalAudio>();
            audio.sn_channel_01 = World.Channel(audioObj, "ch_01");
            audio.sn_bgm_channel_00 = World.Channel(audioObj, "bgm_00");
            audio.ac_menu_confirm = new AudioClip("menu_confirm");
            audio.ac_track_intro = new AudioClip("intro");
            audio.ac_track_title_song = new AudioClip("title_song");
            var mixer = World.Obj("SoundMixer").Add<SoundMixer>();
            mixer.globalAudio = audio;
            mixer.masterMixer = new AudioMixer();

            var black = World.Obj("BlackScreen", active: false);
            manager = World.Obj("TitleScreenManager").Add<TitleScreenManager>();
            manager.blackScreenObj = black;
            manager.blackScreenAim = black.Anim("black_screen_default", "black_screen_fade_out");
            manager.globalAudio = audio;
            manager.disclaimerScreen = Screen("Disclaimer", out manager.disclaimerScreenObj);
            manager.logoScreen = Screen("Logo", out manager.logoScreenObj);
            manager.presentsScreen = Screen("Presents", out manager.presentsScreenObj);
            manager.creditScreen = Screen("Credits", out manager.creditScreenObj);
            manager.titleScreen = Screen("Title", out manager.titleScreenObj);
            manager.menuScreen = Screen("Menu", out menu);
            manager.menuScreenObj = menu;
            var title = menu.Add<TitleScreen>();
            title.globalAudio = audio;
            manager.Set("titleScreenMenu", title);

            Flow.LoadingScreen();
        });
    }

    [Fact]
    public void IntroPlaysInTurnThenSkipAndConfirmLoadTheFirstStage()
    {
        BuildTitleScene();
        Host.Seconds(2.1f);
        Assert.Equal("black_screen_fade_out", manager.blackScreenAim.State());
        Assert.Equal("intro", audio.sn_bgm_channel_00.clip.name);
        Assert.True(audio.sn_bgm_channel_00.isPlaying);

        Host.Seconds(8f); // 10 s: the disclaimer fades and the logo shows
        Assert.True(manager.logoScreenObj.activeSelf);
        Assert.True(manager.disclaimerScreenObj.activeSelf);
        Assert.True(manager.disclaimerScreenObj.GetComponent<Image>().color.a < 1f);

        Host.Seconds(10f); // 20 s: the logo fades, the presents screen replaces the disclaimer
        Assert.True(manager.presentsScreenObj.activeSelf);
        Assert.False(manager.disclaimerScreenObj.activeSelf);

        Input.Tap("Start");
        Host.Frames(2);
        Assert.False(manager.logoScreenObj.activeSelf);
        Assert.False(manager.presentsScreenObj.activeSelf);
        Assert.True(manager.titleScreenObj.activeSelf);
        Assert.Equal("title_song", audio.sn_bgm_channel_00.clip.name);
        Assert.False(menu.activeSelf);

        Host.Seconds(2.1f);
        Assert.True(menu.activeSelf);
        Assert.False(manager.creditScreenObj.activeSelf);

        Input.Tap("AttackOne");
        Host.Frames(3);
        Assert.Equal("SN_CombatTest", SceneManager.GetActiveScene().name);
        Assert.Equal("SN_CombatTest", GlobalVars.CURRENT_STAGE);
        Assert.Null(Object.FindObjectOfType<TitleScreenManager>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WithoutSkipTheMenuOpensAfterTheCreditsAndThePressBeforeTheDisclaimerFadesIsIgnored()
    {
        BuildTitleScene();
        Host.Seconds(5f);
        Input.Tap("Start");
        Host.Frame();
        Assert.True(manager.disclaimerScreenObj.activeSelf);
        Assert.False(manager.titleScreenObj.activeSelf);

        Host.Seconds(37f); // 42 s: the credits fade and the title shows
        Assert.True(manager.titleScreenObj.activeSelf);
        Assert.Equal("title_song", audio.sn_bgm_channel_00.clip.name);
        Assert.False(menu.activeSelf);
        Host.Seconds(1.1f);
        Assert.True(menu.activeSelf);
        Assert.False(manager.creditScreenObj.activeSelf);
        Assert.Empty(SceneManager.Loaded);
    }

    [Fact]
    public void SkipCancelsTheQueuedTitleMusicAndMenu()
    {
        BuildTitleScene();
        Host.Seconds(35f); // the presents screen: the title music is queued for 41 s
        Input.Tap("Start");
        Host.Frames(2);
        audio.sn_bgm_channel_00.time = 5f; // the title track plays on; a restart sets it back to 0
        Host.Seconds(7f);
        Assert.Equal(5f, audio.sn_bgm_channel_00.time);

        BuildTitleScene();
        Host.Seconds(42.5f); // the credits have faded and queued the menu for 43 s
        Input.Tap("Start");
        Host.Seconds(1f);
        Assert.False(menu.activeSelf); // the skip's own 2 s wait
        Host.Seconds(1.1f);
        Assert.True(menu.activeSelf);
    }

    [Fact]
    public void MenuCursorStaysWithinItsEntriesAndOnlyTheFirstStartsTheGame()
    {
        BuildTitleScene();
        Host.Seconds(10.1f);
        Input.Tap("Start");
        Host.Seconds(2.1f);
        TitleScreen.MENU_COUNT = 0;

        Input.SetAxis("Vertical", 1f); // up at the top stays
        Host.Frames(25);
        Assert.Equal(0, TitleScreen.MENU_COUNT);

        Input.SetAxis("Vertical", -1f);
        Host.Seconds(3f);
        Assert.Equal(TitleScreen.MENU_TOTAL, TitleScreen.MENU_COUNT);
        Input.SetAxis("Vertical", 0f);
        Host.Frames(25);

        Input.Tap("AttackOne");
        Host.Frames(3);
        Assert.Empty(SceneManager.Loaded);
    }
}
