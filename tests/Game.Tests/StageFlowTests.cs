// J2 (stage loading and room changes) and J23 (pause menu and exit to title), through ExitRoom,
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
    public static readonly string[] PlayerStates = { "idle:can_attack", "attack_01:attack", "STOCK_huru_exit_room:exit", "STOCK_huru_enter_room:exit", "STOCK_huru_birthed_get_up" };

    /// <summary>The camera's tutorial box (tag "tutorial") and dialogue box, each with its panel.</summary>
    public static TutorialBox Boxes(Stage s)
    {
        TutorialBox tut = null;
        foreach (var name in new[] { "TutorialBox", "DialogueBox" })
        {
            var box = World.Obj(name, name == "TutorialBox" ? "tutorial" : "Untagged", s.camObj);
            box.Anim("dialogue_idle");
            var panel = World.Obj(name + "Panel", parent: s.camObj);
            var title = World.Obj("Name", parent: panel).Add<Text>();
            var text = World.Obj("Text", parent: panel).Add<TextMeshProUGUI>();
            if (name == "TutorialBox")
            {
                tut = box.Add<TutorialBox>().Set("ParentObj", panel).Set("globalAudio", s.audio).Set("name_data", title).Set("dialogue_data", text);
                tut.text_exit = new TextAsset("Return to the title screen? Unsaved progress is lost.");
            }
            else box.Add<DialogueBox>().Set("ParentObj", panel).Set("globalAudio", s.audio).Set("name_data", title).Set("dialogue_data", text);
        }
        return tut;
    }

    /// <summary>A stage's GameManager and its loading black screen (shell, fader and icon).</summary>
    public static GameObject BlackScreen(string titleScene = "TitleScreen")
    {
        var shell = World.Obj("LoadingBlackScreen");
        var screen = World.Obj("black_screen", parent: shell);
        var icon = World.Obj("loading_icon", parent: shell);
        shell.Add<BlackScreenFaderShell>().Set("childObj", screen).Set("loadingIcon", icon);
        screen.Anim("black_screen_default", "black_screen_fade_in::1", "black_screen_fade_out::1");
        var fader = screen.Add<BlackScreenFader>().Set("KILL_SCREEN", 2f);
        fader.parentObj = screen;
        fader.loadingIconObj = icon;
        screen.Add<BlackScreenBehaviour>().screenParent = screen;
        World.Obj("GameManager").Add<GameManager>().Set("black_screen", screen).Set("TITLE_SCENE", titleScene);
        return screen;
    }

    /// <summary>The HQ room (NLCO) with the parts its Awake, Start and Update reach.</summary>
    public static NLCO Hq(Stage s)
    {
        GameObject Part(string name, bool active = true) => World.Obj(name, active: active);
        var door = Part("door", false);
        door.Add<LockedDoor>().LOCKED = true;
        var health = Part("health_00");
        World.Obj("capsule", parent: health).Anim("closed");
        var hq = Part("NLCO").Add<NLCO>();
        hq.Set("preloader", Part("preloader")).Set("room_name_obj", Part("room_name", false)).Set("door_obj", door)
          .Set("investigate_door_00", Part("investigate_door")).Set("left_point", Part("left_point"))
          .Set("cutscene", Part("prologue", false)).Set("zDepthObj", Part("zDepth")).Set("wideScreen", Part("wideScreen"))
          .Set("cutDialogue", Part("cutDialogue")).Set("whiteScreenAnimOBJ", Part("white_screen", false))
          .Set("globalAudio", s.audio).Set("health_00", health).Set("tut_for_health", Part("tut_health"))
          .Set("playerOBJ", s.playerObj).Set("player", s.player);
        hq.channel_00 = World.Channel(hq.gameObject, "voice");
        ((GameObject)hq.Get("left_point")).transform.position = new Vector3(-30, -2, 0);
        return hq;
    }

    /// <summary>An arriving stage's camera and player, for a scene loaded by name (Stage.Build resets the world).</summary>
    public static Stage Arrival()
    {
        var s = new Stage { camObj = World.Obj("Main Camera", "MainCamera"), playerObj = World.Obj("Player", "player") };
        s.camObj.Add<Camera>();
        s.body = s.playerObj.Add<Rigidbody2D>();
        s.playerObj.Add<BoxCollider2D>();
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
        var exit = World.Obj("ExitRoom").Add<ExitRoom>();
        exit.barrier = World.Obj("barrier");
        exit.Set("fade_in_screen", World.Obj("fade_in_square", active: false));
        exit.timer_total = 1f;
        exit.PLAYER_ANIM_STRING = "STOCK_huru_exit_room";
        exit.GO_LEFT = goLeft;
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
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            Flow.Boxes(s);
            loadImage = World.Obj("LoadImage");
            loadImage.Add<Image>();
            World.Obj("LoadingScreen").Add<LoadingScreenManager>().Set("load_image", loadImage).Set("fade_load_image", loadImage.Add<FadeImage>());
            exit = Flow.Exit("NLCO_HQ", "LEFT", goLeft: true);
        });
        GameManager.CUTSCENE_PROLOGUE = false; // not the first entry of a new game
        Stage arrived = null;
        GameObject blackScreen = null;
        NLCO hq = null;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            arrived = Flow.Arrival();
            blackScreen = Flow.BlackScreen();
            hq = Flow.Hq(arrived);
        };
        s.anim.Play("idle");
        Host.Frames(2);
        Assert.False(loadImage.activeSelf);

        Input.SetAxis("Horizontal", -1f);
        Host.Frame();
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("STOCK_huru_exit_room", s.anim.State());
        Host.Frame();
        Assert.False(exit.barrier.activeSelf);
        Assert.NotNull(s.camObj.transform.Find("fade_in_square(Clone)"));
        Assert.Empty(SceneManager.Loaded);

        Assert.True(Host.RunUntil(() => SceneManager.Loaded.Count > 0, 1.2f));
        Host.Frame();
        Assert.Equal(new[] { "NLCO_HQ" }, SceneManager.Loaded);
        Assert.Equal("NLCO_HQ", GlobalVars.CURRENT_STAGE);
        Assert.Equal("LEFT", GlobalVars.ROOM_START_AT);
        Assert.Null(Object.FindObjectOfType<ExitRoom>());
        Assert.Equal("black_screen_fade_out", blackScreen.GetComponent<Animator>().State());
        Assert.True(((GameObject)hq.Get("room_name_obj")).activeSelf);

        Host.Seconds(0.5f);
        Flow.Near(new Vector3(-30, -2, 0), arrived.playerObj.transform.position);
        Assert.True(arrived.player.facingRight);
        Host.Seconds(1f);
        Assert.False(blackScreen.activeSelf);
        Host.Seconds(1f);
        Assert.Equal("black_screen_default", blackScreen.GetComponent<Animator>().State());
        Assert.False(blackScreen.GetComponent<BlackScreenFader>().loadingIconObj.activeSelf);
        Assert.False(((GameObject)hq.Get("cutscene")).activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnExitStartsOnlyWhenThePlayerPushesTowardItInAnAllowedState()
    {
        ExitRoom exit = null;
        var s = Stage.Build(Flow.PlayerStates, s => { Flow.Boxes(s); exit = Flow.Exit("NLC_Plaza", "RIGHT", goLeft: true); });
        s.anim.Play("idle");
        Input.SetAxis("Horizontal", 1f); // away from a left exit
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Input.SetAxis("Horizontal", 0f);
        s.anim.Play("attack_01");
        Input.SetAxis("Horizontal", -1f); // toward it, mid-attack
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("attack_01", s.anim.State());

        Host.Seconds(1.5f);
        Assert.True(exit.barrier.activeSelf);
        Assert.Empty(SceneManager.Loaded);
        Assert.Null(GlobalVars.ROOM_START_AT);
    }

    [Fact]
    public void APortalExitMovesThePlayerToItsPortalInTheSameScene()
    {
        ExitRoom exit = null;
        GameObject portal = null;
        var s = Stage.Build(Flow.PlayerStates, s =>
        {
            exit = Flow.Exit(null, "RIGHT", goLeft: false);
            exit.Set("STAY_IN_SCENE", true).Set("GO_UP", true);
            portal = World.Obj("portal");
            portal.transform.position = new Vector3(40, 6, 0);
            exit.Set("portal", portal.transform);
        });
        s.anim.Play("idle");
        Input.SetAxis("Vertical", 1f);
        Host.Frames(2);
        exit.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("STOCK_huru_exit_room", s.anim.State());
        Assert.True(s.player.facingRight); // turned toward the exit
        Host.Frame();
        Assert.False(exit.barrier.activeSelf);

        Host.Seconds(1f);
        Flow.Near(new Vector3(40, 6, 0), s.playerObj.transform.position);
        Assert.Equal("STOCK_huru_enter_room", s.anim.State());
        Assert.False(s.player.facingRight); // came in from the right
        Assert.Equal("door_open_and_close", exit.Channel_00.clip.name);
        Assert.True(exit.Channel_00.isPlaying);
        Assert.Single(s.camObj.transform.Cast<Transform>(), t => t.name == "fade_in_square(Clone)");
        Assert.Equal("RIGHT", GlobalVars.ROOM_START_AT);
        Assert.Empty(SceneManager.Loaded);
        Host.Frame();
        Assert.True(exit.barrier.activeSelf); // the portal can be used again
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachRoomPlacesThePlayerAtTheEntranceItIsToldOf()
    {
        GameObject Point(string name, float x) { var p = World.Obj(name); p.transform.position = new Vector3(x, 1, 0); return p; }
        GameObject Enemy() { var e = World.Obj("enemy", active: false); e.Add<SentientEnemy>(); return e; }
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
        foreach (var (from, x, facingRight, build) in rooms)
        {
            var s = Stage.Build(Flow.PlayerStates, s => { GlobalVars.ROOM_START_AT = from; build(s); });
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
        var s = Stage.Build(Flow.PlayerStates, s => hq = Flow.Hq(s));
        var prologue = (GameObject)hq.Get("cutscene");
        s.anim.Play("idle");
        Host.Seconds(1.05f);
        Assert.True(prologue.activeSelf);
        Assert.False(((GameObject)hq.Get("preloader")).activeSelf);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Input.Tap("Start"); // too early
        Host.Frame();
        Assert.True(prologue.activeSelf);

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
            trigger.Add<SectionLoader>().Set("SECTION_LOAD_01", next).Set("SECTION_UNLOAD_01", last).Set("THIS_OBJECT", trigger);
        });
        trigger.Touch(s.playerObj); // the player's body, not its area
        Assert.False(next.activeSelf);
        trigger.Touch(World.Obj("player_area", "player_area", s.playerObj));
        Assert.True(next.activeSelf);
        Assert.False(last.activeSelf);
        Assert.False(trigger.activeSelf);
    }
}
