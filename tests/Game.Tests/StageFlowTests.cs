// Stage loading and room changes, and the pause menu and exit to title, through ExitRoom,
// GameManager, LoadingScreenManager, the black screens, the room controllers and the pause menus.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The scene parts these tests share, built as the stage scenes hold them.</summary>
static class Flow
{
    /// <summary>
    /// The player's animator states shared by every stage built here. Tests play idle to allow an
    /// exit or a pause and attack_01 to block them. The exit and arrival animations are checked
    /// against the two STOCK_huru room states, and the HQ prologue skip against the get-up state.
    /// </summary>
    public static readonly string[] PlayerStates = { "idle:can_attack", "attack_01:attack", "STOCK_huru_exit_room:exit", "STOCK_huru_enter_room:exit", "STOCK_huru_birthed_get_up" };

    /// <summary>The camera's tutorial box (tag "tutorial") and dialogue box, each with its panel.</summary>
    public static TutorialBox Boxes(Stage s)
    {
        // Stays null until the TutorialBox pass sets it, so the method answers the tutorial box
        // component and the dialogue box is reached through the scene instead.
        TutorialBox tut = null;
        // Both boxes are built the same way, each with its own panel holding a Name Text and a
        // Text TextMeshProUGUI. Only the tag and the added component differ.
        foreach (var name in new[] { "TutorialBox", "DialogueBox" })
        {
            // Only the tutorial box is tagged "tutorial". Both boxes hang under the camera, as the
            // pause menu tests expect of the prompt's parts.
            var box = World.Obj(name, name == "TutorialBox" ? "tutorial" : "Untagged", s.camObj);
            box.Anim("dialogue_idle");
            var panel = World.Obj(name + "Panel", parent: s.camObj);
            var title = World.Obj("Name", parent: panel).Add<Text>();
            var text = World.Obj("Text", parent: panel).Add<TextMeshProUGUI>();
            if (name == "TutorialBox")
            {
                tut = box.Add<TutorialBox>().Set("ParentObj", panel).Set("globalAudio", s.audio).Set("name_data", title).Set("dialogue_data", text);
                // The pause menu tests read this box's name_data to see which exit prompt entry is
                // highlighted, so this box must exist whenever a pause menu is built.
                tut.text_exit = new TextAsset("Return to the title screen? Unsaved progress is lost.");
            }
            else box.Add<DialogueBox>().Set("ParentObj", panel).Set("globalAudio", s.audio).Set("name_data", title).Set("dialogue_data", text);
        }
        return tut;
    }

    /// <summary>The scene's LoadingScreenManager with its overlay image; answers the image.</summary>
    public static GameObject LoadingScreen()
    {
        // A single image object serves as both load_image and the FadeImage target. The first
        // stage flow test checks that it is inactive once the stage has settled.
        var loadImage = World.Obj("LoadImage");
        loadImage.Add<Image>();
        World.Obj("LoadingScreen").Add<LoadingScreenManager>().Set("load_image", loadImage).Set("fade_load_image", loadImage.Add<FadeImage>());
        return loadImage;
    }

    /// <summary>A stage's GameManager and its loading black screen (shell, fader and icon).</summary>
    public static GameObject BlackScreen(string titleScene = "TitleScreen")
    {
        // The shell holds the fader screen and the loading icon as siblings. The screen, not the
        // shell, is returned and handed to GameManager, because its Animator is the one the tests
        // inspect.
        var shell = World.Obj("LoadingBlackScreen");
        var screen = World.Obj("black_screen", parent: shell);
        var icon = World.Obj("loading_icon", parent: shell);
        shell.Add<BlackScreenFaderShell>().Set("childObj", screen).Set("loadingIcon", icon);
        // Three states: a resting default plus the fade in and fade out. After an arrival the
        // tests expect fade_out first and black_screen_default again about two and a half seconds
        // later.
        screen.Anim("black_screen_default", "black_screen_fade_in::1", "black_screen_fade_out::1");
        // KILL_SCREEN is 2 seconds. In the exit test the screen is inactive 1.5 s after loading
        // and back in its default state with the icon hidden by 2.5 s.
        var fader = screen.Add<BlackScreenFader>().Set("KILL_SCREEN", 2f);
        fader.parentObj = screen;
        fader.loadingIconObj = icon;
        screen.Add<BlackScreenBehaviour>().screenParent = screen;
        // TITLE_SCENE defaults to "TitleScreen", the name the exit-to-title test expects
        // SceneManager to load.
        World.Obj("GameManager").Add<GameManager>().Set("black_screen", screen).Set("TITLE_SCENE", titleScene);
        return screen;
    }

    /// <summary>The HQ room (NLCO) with the parts its Awake, Start and Update reach.</summary>
    public static NLCO Hq(Stage s)
    {
        // Local factory: every HQ part is a bare object, active unless asked otherwise.
        GameObject Part(string name, bool active = true) => World.Obj(name, active: active);
        // The door starts inactive and locked, and the room name and prologue cutscene also start
        // inactive. The tests then watch these parts switch on.
        var door = Part("door", false);
        door.Add<LockedDoor>().LOCKED = true;
        var health = Part("health_00");
        // The health station's capsule animator starts in "closed" so the HQ's startup finds a
        // state to work from.
        World.Obj("capsule", parent: health).Anim("closed");
        // Every field the HQ reaches in Awake, Start and Update is wired here. A missing one would
        // surface as a logged error, and the tests assert Host.Errors is empty.
        var hq = Part("NLCO").Add<NLCO>();
        hq.Set("preloader", Part("preloader")).Set("room_name_obj", Part("room_name", false)).Set("door_obj", door)
          .Set("investigate_door_00", Part("investigate_door")).Set("left_point", Part("left_point"))
          .Set("cutscene", Part("prologue", false)).Set("zDepthObj", Part("zDepth")).Set("wideScreen", Part("wideScreen"))
          .Set("cutDialogue", Part("cutDialogue")).Set("whiteScreenAnimOBJ", Part("white_screen", false))
          .Set("globalAudio", s.audio).Set("health_00", health).Set("tut_for_health", Part("tut_health"))
          .Set("playerOBJ", s.playerObj).Set("player", s.player);
        // The HQ gets its own "voice" channel, separate from the stage's global audio.
        hq.channel_00 = World.Channel(hq.gameObject, "voice");
        ((GameObject)hq.Get("left_point")).transform.position = new Vector3(-30, -2, 0);
        return hq;
    }

    /// <summary>An arriving stage's camera and player, for a scene loaded by name (Stage.Build resets the world).</summary>
    public static Stage Arrival()
    {
        // Builds only a camera and a tagged player. It is called from a sceneLoaded handler so the
        // newly loaded room finds a player to place.
        var s = new Stage { camObj = World.Obj("Main Camera", "MainCamera"), playerObj = World.Obj("Player", "player") };
        s.camObj.Add<Camera>();
        s.body = s.playerObj.Add<Rigidbody2D>();
        s.playerObj.Add<BoxCollider2D>();
        // The arriving player reuses the shared state list, so arrival animations such as
        // STOCK_huru_enter_room exist in the new scene.
        s.anim = s.playerObj.Anim(PlayerStates);
        s.playerObj.Add<Spine.Unity.SkeletonAnimator>();
        s.playerObj.Add<MeshRenderer>();
        s.player = s.playerObj.Add<Player>();
        return s;
    }

    /// <summary>Placed there: the body may have moved a little under gravity since.</summary>
    public static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector2.Distance(expected, actual) < 0.3f, $"expected near {expected}, was {actual}");

    /// <summary>A door out of the room: the exit's trigger, its barrier and the fade square it spawns.</summary>
    public static ExitRoom Exit(string stage, string comeInFrom, bool goLeft)
    {
        // The fade square starts inactive because it serves as a template. Once an exit starts,
        // the tests look for a "fade_in_square(Clone)" under the camera.
        var exit = World.Obj("ExitRoom").Add<ExitRoom>();
        exit.barrier = World.Obj("barrier");
        exit.Set("fade_in_screen", World.Obj("fade_in_square", active: false));
        // One second of exit timing. Tests see a scene load within 1.2 s and a portal move after 1
        // s.
        exit.timer_total = 1f;
        exit.PLAYER_ANIM_STRING = "STOCK_huru_exit_room";
        exit.GO_LEFT = goLeft;
        // STAGE_AREA is the scene the exit loads, and it ends up in GlobalVars.CURRENT_STAGE.
        // COME_IN_FROM ends up in GlobalVars.ROOM_START_AT for the next room to read.
        exit.STAGE_AREA = stage;
        exit.Set("COME_IN_FROM", comeInFrom);
        exit.Channel_00 = World.Channel(exit.gameObject, "door");
        exit.ac_door_open_and_close = new AudioClip("door_open_and_close");
        return exit;
    }
}

public class StageFlowTests
{
    [Fact]
    public void WalkingOutOfAnExitLoadsTheNextRoomWhichPlacesThePlayerAndFadesTheBlackScreen()
    {
        ExitRoom exit = null;
        GameObject loadImage = null;
        // The departing stage has the boxes, the loading screen and a left-facing exit to NLCO_HQ
        // that is entered from the LEFT.
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            Flow.Boxes(s);
            loadImage = Flow.LoadingScreen();
            exit = Flow.Exit("NLCO_HQ", "LEFT", goLeft: true);
        });
        // With the prologue flag cleared, the arriving HQ must not start its cutscene, which the
        // final assertions confirm.
        GameManager.CUTSCENE_PROLOGUE = false; // not the first entry of a new game
        Stage arrived = null;
        GameObject blackScreen = null;
        NLCO hq = null;
        // Runs when the exit loads NLCO_HQ. It fills the new scene with camera, player, black
        // screen, GameManager and HQ, and keeps them in captured locals for the later assertions.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            arrived = Flow.Arrival();
            blackScreen = Flow.BlackScreen();
            hq = Flow.Hq(arrived);
        };
        s.Stand(); // on the floor, so the player walks rather than falls into the exit
        s.anim.Play("idle");
        Host.Frames(2);
        Assert.False(loadImage.activeSelf);

        // Set so the assertion after loading can show that the scene change cleared it.
        GlobalVars.ALERT_ENEMIES = true;
        // The player pushes left toward the left exit for two frames before the trigger is
        // touched. The exit starts on that touch even though the stick is released right after.
        Input.SetAxis("Horizontal", -1f);
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Input.SetAxis("Horizontal", 0f);
        Host.Frame();
        // One frame later the exit has begun: exit animation, barrier down, fade square spawned
        // under the camera, and nothing loaded yet.
        Assert.Equal("STOCK_huru_exit_room", s.anim.State());
        Assert.False(exit.barrier.activeSelf);
        Assert.NotNull(s.camObj.transform.Find("fade_in_square(Clone)"));
        Assert.Empty(SceneManager.Loaded);

        // Up to 1.2 s of game time, allowing for the exit's one-second timer.
        Assert.True(Host.RunUntil(() => SceneManager.Loaded.Count > 0, 1.2f));
        Host.Frame();
        Assert.Equal(new[] { "NLCO_HQ" }, SceneManager.Loaded);
        Assert.Equal("NLCO_HQ", GlobalVars.CURRENT_STAGE);
        Assert.Equal("LEFT", GlobalVars.ROOM_START_AT);
        // The arriving room changed the stage globals: stage and entrance recorded, enemy alert
        // reset. The departing scene's exit is gone.
        Assert.False(GlobalVars.ALERT_ENEMIES); // SceneRefresh
        Assert.Null(Object.FindObjectOfType<ExitRoom>());
        Assert.Equal("black_screen_fade_out", blackScreen.GetComponent<Animator>().State());
        Assert.True(((GameObject)hq.Get("room_name_obj")).activeSelf);

        // Half a second in, the player has been placed at the HQ's left point (-30, -2) and faces
        // right, into the room.
        Host.Seconds(0.5f);
        Flow.Near(new Vector3(-30, -2, 0), arrived.playerObj.transform.position);
        Assert.True(arrived.player.facingRight);
        // By 1.5 s the black screen is hidden. By 2.5 s it is back in its default state with the
        // loading icon off, and the prologue never ran.
        Host.Seconds(1f);
        Assert.False(blackScreen.activeSelf);
        Host.Seconds(1f);
        Assert.Equal("black_screen_default", blackScreen.GetComponent<Animator>().State());
        Assert.False(blackScreen.GetComponent<BlackScreenFader>().loadingIconObj.activeSelf);
        Assert.False(((GameObject)hq.Get("cutscene")).activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnExitStartsOnlyWhenThePlayerPushesTowardItInAnAllowedStateAndARespawnCancelsIt()
    {
        ExitRoom exit = null;
        var s = Stage.Build(Flow.PlayerStates, s => { Flow.Boxes(s); exit = Flow.Exit("NLC_Plaza", "RIGHT", goLeft: true); });
        s.anim.Play("idle");
        // Pushing right, away from a left exit, must not start it.
        Input.SetAxis("Horizontal", 1f); // away from a left exit
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Input.SetAxis("Horizontal", 0f);
        // Mid-attack, pushing toward the exit must not start it either; the attack animation keeps
        // playing.
        s.anim.Play("attack_01");
        Input.SetAxis("Horizontal", -1f); // toward it, mid-attack
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("attack_01", s.anim.State());

        // Well past the one-second timer, nothing has happened: barrier up, no load, and no
        // entrance recorded.
        Host.Seconds(1.5f);
        Assert.True(exit.barrier.activeSelf);
        Assert.Empty(SceneManager.Loaded);
        Assert.Null(GlobalVars.ROOM_START_AT);

        // The horizontal axis is still -1 from the mid-attack push, so an idle touch now starts
        // the exit.
        s.anim.Play("idle"); // an exit that a respawn cancels
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("STOCK_huru_exit_room", s.anim.State());
        // A respawn during the exit. 1.5 s later no entrance has been recorded, so the exit never
        // finished.
        s.player.Call("resetEnemies");
        Host.Seconds(1.5f);
        Assert.Null(GlobalVars.ROOM_START_AT);
    }

    [Fact]
    public void APortalExitMovesThePlayerToItsPortalInTheSameScene()
    {
        ExitRoom exit = null;
        GameObject portal = null;
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            // No stage name: with STAY_IN_SCENE the exit moves the player within this scene
            // instead of loading one. GO_UP makes the vertical axis the trigger.
            exit = Flow.Exit(null, "RIGHT", goLeft: false);
            exit.Set("STAY_IN_SCENE", true).Set("GO_UP", true);
            portal = World.Obj("portal");
            portal.transform.position = new Vector3(40, 6, 0);
            exit.Set("portal", portal.transform);
        });
        s.anim.Play("idle");
        // Up rather than left or right starts a GO_UP exit.
        Input.SetAxis("Vertical", 1f);
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        // goLeft is false, so the player is turned to face right as the exit starts.
        Assert.True(s.player.facingRight); // turned toward the exit
        Host.Frame();
        Assert.Equal("STOCK_huru_exit_room", s.anim.State());
        Assert.False(exit.barrier.activeSelf);

        // After the one-second timer the player stands at the portal (40, 6). They play the enter
        // animation facing left, having come in from the RIGHT, and the door sound plays on the
        // exit's channel.
        Host.Seconds(1f);
        Flow.Near(new Vector3(40, 6, 0), s.playerObj.transform.position);
        Assert.Equal("STOCK_huru_enter_room", s.anim.State());
        Assert.False(s.player.facingRight); // came in from the right
        Assert.Equal("door_open_and_close", exit.Channel_00.clip.name);
        Assert.True(exit.Channel_00.isPlaying);
        // Exactly one fade square exists, so the move spawned no second one.
        Assert.Single(s.camObj.transform.Cast<Transform>(), t => t.name == "fade_in_square(Clone)");
        Assert.Equal("RIGHT", GlobalVars.ROOM_START_AT);
        Assert.Empty(SceneManager.Loaded);
        Host.Frame();
        // The barrier returns one frame after the move, re-arming the portal.
        Assert.True(exit.barrier.activeSelf); // the portal can be used again
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachRoomPlacesThePlayerAtTheEntranceItIsToldOf()
    {
        // Entrance points all lie at y = 1. Only their x values, 10, 20 and 30, tell them apart.
        GameObject Point(string name, float x) { var p = World.Obj(name); p.transform.position = new Vector3(x, 1, 0); return p; }
        // Enemies start inactive but carry SentientEnemy, which the rooms' fields require.
        GameObject Enemy() { var e = World.Obj("enemy", active: false); e.Add<SentientEnemy>(); return e; }
        // Each row gives the entrance, the x where the player must end up, the facing expected
        // there, and the room to build. For example, MIDDLE in the plaza gives x 20 facing left,
        // and LEFT in the labs gives x 10 facing right.
        var rooms = new (string from, float x, bool facingRight, System.Action<Stage> build)[]
        {
            ("MIDDLE", 20, false, s => World.Obj("NLC_Plaza").Add<NLC_Plaza>()
                .Set("left_point", Point("left", 10)).Set("right_point", Point("right", 30)).Set("middle_point", Point("middle", 20))
                .Set("case_O2_inv", World.Obj("case_O2_inv", active: false)).Set("CutsceneSetup", World.Obj("cut", active: false))
                .Set("gangLeader", Enemy().GetComponent<SentientEnemy>())),
            ("RIGHT", 30, false, s => World.Obj("HQ_Third_Floor").Add<NLCO_HQ_Third_Floor>()
                .Set("left_point", Point("left", 10)).Set("right_point", Point("right", 30)).Set("TERRICK_CUTSCENE", World.Obj("terrick", active: false))),
            ("LEFT", 10, true, s => World.Obj("Cyber_Labs_A").Add<Sable_Cyber_Labs_A>()
                .Set("left_point", Point("left", 10)).Set("right_point", Point("right", 30)).Set("player", s.player)
                .Set("enemy_01", Enemy().GetComponent<SentientEnemy>()).Set("enemy_02", Enemy().GetComponent<SentientEnemy>())),
            ("RIGHT", 30, false, s => World.Obj("winterStreet").Add<WinterStreet>()
                .Set("left_point", Point("left", 10)).Set("right_point", Point("right", 30)).Set("middle_point", Point("middle", 20))
                .Set("enemy_wave_01", World.Obj("wave_01")).Set("enemy_wave_02", World.Obj("wave_02"))),
        };
        // Each room gets a fresh stage.
        foreach (var (from, x, facingRight, build) in rooms)
        {
            // ROOM_START_AT is set before the room is built so the room sees the entrance as it
            // starts.
            var s = Stage.Build(Flow.PlayerStates, s => { GlobalVars.ROOM_START_AT = from; build(s); });
            s.Stand();
            // 0.6 s is long enough for each room to place the player. Near allows 0.3 of settling
            // under gravity.
            Host.Seconds(0.6f);
            Flow.Near(new Vector3(x, 1, 0), s.playerObj.transform.position);
            Assert.Equal(facingRight, s.player.facingRight);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void TheHqProloguePlaysOnTheFirstEntryOnlyAndIsSkippedOnceSkippingIsAllowed()
    {
        NLCO hq = null;
        // Stage.Build resets the world, so this first HQ entry plays the prologue.
        var s = Stage.Build(Flow.PlayerStates, s => hq = Flow.Hq(s));
        var prologue = (GameObject)hq.Get("cutscene");
        s.anim.Play("idle");
        // After about a second the prologue is running, the preloader is hidden and the player has
        // no control.
        Host.Seconds(1.05f);
        Assert.True(prologue.activeSelf);
        Assert.False(((GameObject)hq.Get("preloader")).activeSelf);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        // Start at this point does not skip; the prologue stays on.
        Input.Tap("Start"); // too early
        Host.Frame();
        Assert.True(prologue.activeSelf);

        // Two seconds later Evade skips. The cutscene and widescreen close, the player gets up at
        // (10, -2.04) with control restored, and the prologue flag is cleared.
        Host.Seconds(2f);
        Input.Tap("Evade");
        Host.Frame();
        Assert.False(prologue.activeSelf);
        Assert.False(((GameObject)hq.Get("wideScreen")).activeSelf);
        Flow.Near(new Vector3(10f, -2.04f, 0), s.playerObj.transform.position);
        Assert.Equal("STOCK_huru_birthed_get_up", s.anim.State());
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(GameManager.CUTSCENE_PROLOGUE);
        Assert.Empty(Host.Errors);

        // With the flag cleared before the HQ is built, no cutscene appears by 1.1 s and the
        // player has control at once.
        s = Stage.Build(Flow.PlayerStates, s => { GameManager.CUTSCENE_PROLOGUE = false; hq = Flow.Hq(s); });
        Host.Seconds(1.1f);
        Assert.False(((GameObject)hq.Get("cutscene")).activeSelf);
        Assert.False(((GameObject)hq.Get("preloader")).activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
    }

    [Fact]
    public void ASectionTriggerSwapsItsSectionsOnceWhenThePlayerAreaEnters()
    {
        GameObject trigger = null, next = null, last = null;
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            trigger = World.Obj("SectionLoader");
            next = World.Obj("section_02", active: false);
            last = World.Obj("section_01");
            // SECTION_LOAD_01 starts inactive and SECTION_UNLOAD_01 active, so the swap is visible
            // as a flip of both.
            trigger.Add<SectionLoader>().Set("SECTION_LOAD_01", next).Set("SECTION_UNLOAD_01", last).Set("THIS_OBJECT", trigger);
        });
        // A touch from the player's own body object does nothing.
        trigger.Touch(s.playerObj); // the player's body, not its area
        Assert.False(next.activeSelf);
        // A touch from a child object tagged player_area does the swap. The trigger then switches
        // itself off, so the swap cannot repeat.
        trigger.Touch(World.Obj("player_area", "player_area", s.playerObj));
        Assert.True(next.activeSelf);
        Assert.False(last.activeSelf);
        Assert.False(trigger.activeSelf);
    }
}

public class PauseMenuTests
{
    /// <summary>
    /// Parts that Build creates and the tests inspect: the pause screen, exit prompt, death black
    /// screen, menu entry animators and tutorial box.
    /// </summary>
    PauseScreen pause;
    GameObject exitScreen, fadeScreen;
    Animator resume, restart, exitToTitle, yes;
    TutorialBox tutBox;

    /// <summary>A stage with its pause menu (four entries under the menu panel), the exit prompt, the death black screen, a GameManager and a checkpoint;
    /// without `reset`, the stage the game loads next.</summary>
    Stage Build(string state = "idle", bool reset = true)
    {
        // Stage.Build receives `reset`. With the default true it starts from an empty world. With
        // false, the stage is laid over the scene the title screen just loaded, so the last pause
        // test can check pausing in a new game.
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            tutBox = Flow.Boxes(s);
            Flow.BlackScreen();
            // The pause screen is tagged pause_screen and sits under the camera with the exit
            // prompt and the death black screen.
            var pauseObj = World.Obj("PauseScreen", "pause_screen", s.camObj);
            pause = pauseObj.Add<PauseScreen>();
            pause.globalAudio = s.audio;
            pause.imgBackdrop = World.Obj("backdrop", parent: pauseObj);
            pause.imgMenu_Exit_to_title = World.Obj("exit_to_title_img", parent: pauseObj);
            pause.main_menu = World.Obj("main_menu", parent: pauseObj);
            pause.settingsScreen = World.Obj("settings", parent: pauseObj);
            pause.controlsScreen = World.Obj("controls", parent: pauseObj);
            pause.Set("dialogueBox", Object.FindObjectOfType<DialogueBox>()).Set("tutBox", tutBox);
            // Eight inventory item slots, Inventory_Item_02 to Inventory_Item_09.
            for (int i = 2; i <= 9; i++) pause.Set("Inventory_Item_0" + i, World.Obj("item_0" + i, parent: pauseObj));
            // Each entry's animator holds every entry's idle and static states, so any entry can
            // show either. For example, restart shows menu_restart_static while the cursor is on
            // Exit to Title.
            Animator Entry<T>(string name) where T : MonoBehaviour, new()
            {
                var entry = World.Obj(name, parent: pause.main_menu);
                var anim = entry.Anim("menu_idle", "menu_static", "menu_restart_idle", "menu_restart_static", "menu_settings_idle",
                    "menu_settings_static", "menu_exit_to_title_idle", "menu_exit_to_title_static");
                entry.Add<T>().Set("globalAudio", s.audio).Set("pauseScreen", pause);
                return anim;
            }
            resume = Entry<MenuResume>("menu_resume");
            restart = Entry<MenuRestart>("menu_restart");
            var settings = Entry<MenuSettings>("menu_settings");
            exitToTitle = Entry<MenuExitToTitle>("menu_exit_to_title");
            (pause.menu_01, pause.menu_02, pause.menu_03, pause.menu_04) = (resume.gameObject, restart.gameObject, settings.gameObject, exitToTitle.gameObject);

            // Exit prompt with No and Yes. ExitScreen.MENU_COUNT 1 shows exit_menu_YES_idle, and a
            // freshly opened prompt has No under the cursor.
            exitScreen = World.Obj("ExitScreen", parent: s.camObj);
            exitScreen.Add<ExitScreen>().Set("globalAudio", s.audio).Set("exitScreen", exitScreen);
            pause.exitScreen = exitScreen;
            exitToTitle.GetComponent<MenuExitToTitle>().Set("player", s.playerObj).Set("exitScreen", exitScreen);
            var no = World.Obj("No", parent: exitScreen);
            no.Anim("exit_menu_NO_idle", "exit_menu_NO_static");
            no.Add<MenuExitNo>().Set("pauseScreen", pause).Set("exitScreen", exitScreen.GetComponent<ExitScreen>());
            yes = World.Obj("Yes", parent: exitScreen).Anim("exit_menu_YES_idle", "exit_menu_YES_static");
            yes.gameObject.Add<MenuExitYes>().Set("pauseScreen", pause).Set("tutBoxObj", tutBox);

            // The death black screen that both restart and exit to title fade in before acting.
            var fade = World.Obj("FadeToBlack", parent: s.camObj).Add<FadeToBlack>();
            fadeScreen = fade.screen = World.Obj("death_black_screen", parent: fade.gameObject);
            fade.screenAnim = fadeScreen.Anim("black_screen_fade_in::1", "black_screen_fade_out::1");

            // An active checkpoint at (25, 3), where restart must put the player back.
            var checkPoint = World.Obj("CheckPoint").Add<CheckPoint>();
            checkPoint.ACTIVE = true;
            checkPoint.transform.position = new Vector3(25, 3, 0);
            s.player.HuruController = s.anim.runtimeAnimatorController;
        }, reset);
        // The state played decides whether Start pauses: idle does, attack_01 does not.
        s.anim.Play(state);
        Host.Frames(2);
        return s;
    }

    /// <summary>
    /// Holds the vertical axis for the given frames, then releases and steps one more frame. Down
    /// is -1 and raises MENU_COUNT. Sixty frames down ends on 3, three frames on 1, and fifteen
    /// frames back up returns to 0.
    /// </summary>
    static void Cursor(float direction, int frames) { Input.SetAxis("Vertical", direction); Host.Frames(frames); Input.SetAxis("Vertical", 0f); Host.Frame(); }
    static void Press(string button) { Input.Tap(button); Host.Frame(); }

    [Fact]
    public void StartPausesTheCursorReachesExitToTitleAndYesReturnsToTheTitleWhereANewGameStartsAlive()
    {
        var s = Build();
        // Start pauses: time stops and the menu shows under a hard pause.
        Press("Start");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(pause.main_menu.activeSelf);
        Assert.True(GlobalVars.PAUSE_HARD);

        Cursor(-1f, 60);
        Assert.Equal(3, PauseScreen.MENU_COUNT);
        Assert.Equal("menu_exit_to_title_idle", exitToTitle.State());
        Assert.Equal("menu_restart_static", restart.State());
        // AttackOne on Exit to Title swaps the menu for the exit prompt.
        Press("AttackOne");
        Assert.True(exitScreen.activeSelf);
        Assert.False(pause.main_menu.activeSelf);

        // The prompt opens on No (0). Two frames down reach Yes (1). Two frames up come too soon
        // after that move and are ignored.
        Cursor(-1f, 2);
        Cursor(1f, 2); // within the move's lock
        Assert.Equal(1, ExitScreen.MENU_COUNT);
        Assert.Equal("exit_menu_YES_idle", yes.State());
        // Highlighting Yes writes "Return to Title" into the tutorial box's name.
        Assert.Equal("Return to Title", tutBox.name_data.text);
        // Yes closes the prompt and sets RETURN_TO_TITLE. The scene does not change yet.
        Press("AttackOne");
        Host.Frame();
        Assert.False(exitScreen.activeSelf);
        Assert.True(GameManager.RETURN_TO_TITLE);
        Assert.Empty(SceneManager.Loaded);

        // The death black screen fades in first. 0.9 s on, still nothing is loaded. Within 0.3 s
        // more, TitleScreen loads, the flag clears and time runs again.
        Assert.True(Host.RunUntil(() => fadeScreen.activeSelf, 3f));
        Assert.Equal("black_screen_fade_in", fadeScreen.GetComponent<Animator>().State());
        Host.Seconds(0.9f); // still fading in
        Assert.Empty(SceneManager.Loaded);
        Assert.True(Host.RunUntil(() => SceneManager.Loaded.Count > 0, 0.3f));
        Assert.Equal(new[] { "TitleScreen" }, SceneManager.Loaded);
        Assert.False(GameManager.RETURN_TO_TITLE);
        Assert.Equal(1f, Time.timeScale);

        // The title's first entry starts a new game in which Start pauses again.
        World.Scene(() =>
        {
            Flow.LoadingScreen();
            World.Obj("Menu").Add<TitleScreen>();
        });
        // AttackOne on the title's first entry loads a second scene within half a second. The
        // stage is rebuilt on it to show that pausing works in the new game.
        Press("AttackOne");
        Assert.True(Host.RunUntil(() => SceneManager.Loaded.Count > 1, 0.5f));
        Build(reset: false);
        Press("Start");
        Assert.True(GlobalVars.PAUSE_HARD);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartWhileThePlayerIsNotIdleDoesNotPause()
    {
        // Mid-attack, Start is ignored entirely.
        Build("attack_01");
        Press("Start");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.main_menu.activeSelf);
        Assert.False(GlobalVars.PAUSE_HARD);
    }

    [Fact]
    public void StartAgainOrResumeResumesAndADeadPlayerCannotPause()
    {
        Build();
        Press("Start");
        // A second Start resumes: time back to 1, menu hidden, hard pause cleared.
        Press("Start");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pause.main_menu.activeSelf);
        Assert.False(GlobalVars.PAUSE_HARD);

        Press("Start");
        // Three frames down reach restart (1). Fifteen frames up come after the cool-down and
        // return to resume (0).
        Cursor(-1f, 3);
        Assert.Equal(1, PauseScreen.MENU_COUNT);
        Cursor(1f, 15); // after the move's cool-down
        Assert.Equal(0, PauseScreen.MENU_COUNT);
        Assert.Equal("menu_idle", resume.State());
        // AttackOne on resume unpauses just as a second Start does.
        Press("AttackOne");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GlobalVars.PAUSE_HARD);

        // With the player dead, Start no longer pauses.
        Player.PLAYER_ALIVE = false;
        Press("Start");
        Assert.False(GlobalVars.PAUSE_HARD);
    }

    [Fact]
    public void RestartBlacksOutAndRespawnsThePlayerAtTheLastCheckpoint()
    {
        var s = Build();
        // Touching the checkpoint before wandering to x 50 gives restart a point to return to.
        Object.FindObjectOfType<CheckPoint>().gameObject.Touch(s.playerObj);
        s.playerObj.transform.position = new Vector3(50, 0, 0);
        Press("Start");
        Cursor(-1f, 3);
        Assert.Equal("menu_restart_idle", restart.State());
        // AttackOne on restart hides the menu and kills the player.
        Press("AttackOne");
        Host.Frame();
        Assert.False(pause.main_menu.activeSelf);
        Assert.False(Player.PLAYER_ALIVE);

        // The fade runs with time at full speed. Within 5 s the player is alive again at the
        // checkpoint, (25, 3), unpaused.
        Assert.True(Host.RunUntil(() => fadeScreen.activeSelf, 3f));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("black_screen_fade_in", fadeScreen.GetComponent<Animator>().State());
        Assert.True(Host.RunUntil(() => Player.PLAYER_ALIVE, 5f));
        Flow.Near(new Vector3(25, 3, 0), s.playerObj.transform.position);
        Assert.False(GlobalVars.PAUSE_HARD);
        Host.Frames(3);
        // Three frames after respawn the black screen is fading out. No scene was loaded.
        Assert.Equal("black_screen_fade_out", fadeScreen.GetComponent<Animator>().State());
        Assert.Empty(SceneManager.Loaded);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoOrEvadeOnTheExitPromptGoesBackToThePauseMenuAndStartResumesPlay()
    {
        Build();
        Press("Start");
        // AttackOne presses No, which has the cursor, and Evade backs out. Both return to the
        // paused menu with its cursor reset to resume.
        foreach (var back in new[] { "AttackOne", "Evade" })
        {
            Cursor(-1f, 60);
            Press("AttackOne");
            Assert.True(exitScreen.activeSelf);
            // Back on the menu the game is still paused, so each pass opens the prompt again from
            // a paused menu.
            Press(back); // "No" has the cursor
            Assert.False(exitScreen.activeSelf);
            Assert.True(pause.main_menu.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(GlobalVars.PAUSE_HARD);
            Assert.Equal(0, PauseScreen.MENU_COUNT);
        }
        Assert.False(GameManager.RETURN_TO_TITLE);

        // Start pressed on the prompt itself closes it and resumes play directly.
        Cursor(-1f, 60);
        Press("AttackOne");
        Press("Start"); // on the prompt
        Assert.False(exitScreen.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }
}
