// Settings and controls, opened from the pause menu (PauseScreen, MenuSettings, SettingsScreen,
// MenuResolution, MenuGraphics, MenuControls, BindManagerScreen).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Build fills these fields, and the tests read them afterwards.
    /// </summary>
    Stage s;
    PauseScreen pause;
    GameObject settings, binds;
    Text resolutionText, graphicsText;
    BindManagerScreen bindScreen;

    static GameObject Row(string name, GameObject parent) { var go = World.Obj(name, parent: parent); go.Anim(); return go; }

    void Build()
    {
        s = Stage.Build(new[] { "idle" }, st =>
        {
            var pauseObj = World.Obj("PauseScreen", "pause_screen");
            pause = pauseObj.Add<PauseScreen>();
            pause.globalAudio = st.audio;
            // Every listed pause field gets a child object of the same name, so none of them is
            // left unset.
            foreach (var f in new[] { "imgBackdrop", "imgMenu_Exit_to_title", "main_menu", "exitScreen", "controlsScreen", "menu_01", "menu_02", "menu_03", "menu_04",
                "Inventory_Item_02", "Inventory_Item_03", "Inventory_Item_04", "Inventory_Item_05", "Inventory_Item_06", "Inventory_Item_07", "Inventory_Item_08", "Inventory_Item_09" })
                pause.Set(f, World.Obj(f, parent: pauseObj));
            pause.Set("dialogueBox", World.Obj("Dialogue", active: false).Add<DialogueBox>());
            pause.Set("tutBox", World.Obj("Tutorial", active: false).Add<TutorialBox>());

            settings = World.Obj("Settings");
            pause.settingsScreen = settings;
            settings.Add<SettingsScreen>().settingsScreen = settings;
            var res = Row("Resolution", settings).Add<MenuResolution>();
            res.resolution_data = World.Obj("ResText").Add<Text>();
            res.arrowLeft = World.Obj("ResLeft"); res.arrowRight = World.Obj("ResRight");
            resolutionText = res.resolution_data;
            var gfx = Row("Graphics", settings).Add<MenuGraphics>();
            gfx.string_data = graphicsText = World.Obj("GfxText").Add<Text>();
            gfx.arrowLeft = World.Obj("GfxLeft"); gfx.arrowRight = World.Obj("GfxRight");

            binds = World.Obj("Controls", active: false);
            bindScreen = binds.Add<BindManagerScreen>();
            // Each public Text field of BindManagerScreen gets its own label object, so the labels
            // read in the asserts exist.
            foreach (var f in typeof(BindManagerScreen).GetFields())
                if (f.FieldType == typeof(Text)) f.SetValue(bindScreen, World.Obj(f.Name, parent: binds).Add<Text>());
            bindScreen.settingsScreen = settings;

            var controls = Row("ControlsRow", settings).Add<MenuControls>();
            controls.globalAudio = st.audio;
            controls.Set("pauseScreen", pause).Set("settingsScreen", settings.GetComponent<SettingsScreen>()).Set("bindMScreen", binds);
            // MenuSettings sits under the pause object and is linked to both the settings and the
            // pause screen.
            var menuSettings = Row("MenuSettings", pauseObj).Add<MenuSettings>();
            menuSettings.globalAudio = st.audio;
            menuSettings.Set("settingsScreen", settings).Set("pauseScreen", pause);
        });
        s.anim.Play("idle");
        // Two frames run after idle is played, before any input is given.
        Host.Frames(2);
    }

    /// <summary>
    /// Holds an axis until the condition is met, failing after 5 seconds, then releases it and runs
    /// 25 frames before the next step.
    /// </summary>
    static void Hold(string axis, float value, System.Func<bool> until)
    {
        Input.SetAxis(axis, value);
        Assert.True(Host.RunUntil(until, 5f));
        Input.SetAxis(axis, 0);
        Host.Frames(25);
    }

    /// <summary>
    /// Start must pause hard; moving down until MENU_COUNT is 2 and confirming must open the
    /// settings screen.
    /// </summary>
    void OpenSettings()
    {
        Input.Tap("Start");
        Host.Frame();
        Assert.True(GlobalVars.PAUSE_HARD);
        Hold("Vertical", -1, () => PauseScreen.MENU_COUNT == 2);
        Input.Tap("AttackOne");
        Host.Frames(2);
        Assert.True(GlobalVars.MENU_SETTINGS);
        Assert.True(settings.activeSelf);
    }

    [Fact]
    public void SettingsChangeResolutionAndQualityAndOpenTheControls()
    {
        Build();
        OpenSettings();

        // Moving right to index 1 must switch the screen to entry 1 and show its size as "width X
        // height" at the start of the label.
        Hold("Horizontal", 1, () => MenuResolution.MENU_LIST == 1);
        Assert.Equal(Screen.resolutions[1].width, Screen.currentResolution.width);
        Assert.StartsWith(Screen.resolutions[1].width + " X " + Screen.resolutions[1].height, resolutionText.text);

        Hold("Vertical", -1, () => SettingsScreen.MENU_COUNT == 1);
        Assert.Equal(2, QualitySettings.GetQualityLevel()); // the cursor starts at the current level
        Assert.Equal("Graphics Level: 2", graphicsText.text);
        // One step right moves the quality level from 2 to 3, and the label follows it.
        Hold("Horizontal", 1, () => MenuGraphics.MENU_LIST == 3);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal("Graphics Level: 3", graphicsText.text);

        // Row 2 is the controls row; confirming it opens the bind screen with its labels filled.
        Hold("Vertical", -1, () => SettingsScreen.MENU_COUNT == 2);
        Input.Tap("AttackOne");
        Host.Frames(2);
        Assert.True(binds.activeSelf);
        Assert.True(GlobalVars.MENU_CONTROLS);
        Assert.Equal("attack/confirm", bindScreen.attack_btn.text);
        Assert.Equal("Journal(Click)", bindScreen.pause_btn.text);

        // Evade leaves the bind screen and returns to the settings.
        Input.Tap("Evade");
        Host.Frames(2);
        Assert.False(binds.activeSelf);
        Assert.True(settings.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CursorsStopAtTheFirstAndLastEntries()
    {
        Build();
        OpenSettings();
        // The axis is held rather than tapped, so the timed waits below test how far the cursor
        // walks.
        Input.SetAxis("Horizontal", -1); // left on the first resolution stays on it
        Host.Seconds(1f);
        Assert.Equal(0, MenuResolution.MENU_LIST);
        Input.SetAxis("Horizontal", 1);
        // Two seconds of holding right must reach the last resolution and stop there.
        Host.Seconds(2f);
        Assert.Equal(Screen.resolutions.Length - 1, MenuResolution.MENU_LIST);
        Assert.Equal(Screen.resolutions[^1].width, Screen.currentResolution.width);

        Input.SetAxis("Horizontal", 0);
        Hold("Vertical", -1, () => SettingsScreen.MENU_COUNT == 1);
        Input.SetAxis("Horizontal", 1);
        // Three seconds of holding right must stop both the cursor and the quality level at the
        // last entry.
        Host.Seconds(3f);
        Assert.Equal(QualitySettings.names.Length - 1, MenuGraphics.MENU_LIST);
        Assert.Equal(QualitySettings.names.Length - 1, QualitySettings.GetQualityLevel());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASecondControlsScreenInOneRunFillsItsLabelsToo()
    {
        Build();
        // The first bind screen is shown, then destroyed, before the second one is made.
        binds.SetActive(true);
        Host.Frames(2);
        Object.Destroy(binds);
        Host.Frame();
        var second = World.Obj("Controls2").Add<BindManagerScreen>();
        second.attack_btn = World.Obj("attack").Add<Text>();
        // Only the Text fields that are still null get a label, so attack_btn keeps the one set
        // just above.
        foreach (var f in typeof(BindManagerScreen).GetFields())
            if (f.FieldType == typeof(Text) && f.GetValue(second) == null) f.SetValue(second, World.Obj(f.Name).Add<Text>());
        Host.Frames(2);
        // The second screen must fill its attack label the same way as the first one.
        Assert.Equal("attack/confirm", second.attack_btn.text);
        Assert.Empty(Host.Errors);
    }
}
