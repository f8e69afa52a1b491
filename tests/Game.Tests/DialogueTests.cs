// The dialogue box and the cutscenes that drive it (DialogueBox, Cutscene_*, Ivestigate_cutscene,
// Loot_audio_dialogue, Subtitles, TextField), on a stage with the box and the tutorial box.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The scene builder of these tests: a stage (camera, player) with the story dialogue box
/// (tag "dialogue"), the tutorial box (tag "tutorial"), the camera points that cutscenes aim at and
/// the white-screen prefab; `more` adds the test's own objects in the same load.</summary>
public class Talk
{
    public Stage s;
    public DialogueBox box;
    public GameObject panel, tutPanel, flash;
    public Text title, tutTitle;
    public TextMeshProUGUI line, tutLine;
    public TutorialBox tut;
    public GameObject emoteArea, playerArea;

    /// <summary>
    /// Builds the stage and fills every field from inside the Stage.Build callback, then runs
    /// `more` last. Each stage entry names an animator state before the colon, the same way Npc
    /// plays states[0].Split(':')[0]. The tests read the fields only after Build returns.
    /// </summary>
    public static Talk Build(Action<Talk> more = null)
    {
        // The instance exists before the callback so the lambda can capture it and Box can write
        // into its fields through out parameters.
        var t = new Talk();
        Stage.Build(new[] { "idle:can_attack", "emote_respect:emoting", "emote_disrespect_2:emoting" }, s =>
        {
            t.s = s;
            // The player starts in "idle". The intro test expects the player to be back in exactly
            // this state once control returns.
            s.anim.Play("idle");
            // Both boxes are built the same way. They differ only in component type and in tag,
            // "dialogue" or "tutorial".
            t.box = Box<DialogueBox>("DialogueBox", "dialogue", s, out t.panel, out t.title, out t.line);
            t.tut = Box<TutorialBox>("TutorialBox", "tutorial", s, out t.tutPanel, out t.tutTitle, out t.tutLine);
            // Each marker is named and tagged with the same string. CutsceneSpotTests.Point finds
            // them by tag, and cutscenes receive tags such as "baddy_01" or "MANDI" as
            // CAM_TARGET_00.
            foreach (var tag in new[] { "cam_point_01", "cam_point_02", "baddy_01", "baddy_04", "MANDI", "SecondaryCamera", "pause_screen" })
                World.Obj(tag, tag);
            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            s.camObj.GetComponent<CamFollowPlayer>().zoomItem = World.Obj("ZoomItem").transform;
            // WhiteScreen is registered as a prefab. The clue, MANDI and gang leader tests look
            // for spawned copies by a name starting with "WhiteScreen".
            t.flash = Host.Prefab(World.Obj("WhiteScreen"));
            // Both areas are children of the player object. Emote sends the emote trigger from
            // emoteArea, and RejectAt sends the investigate trigger from playerArea.
            t.emoteArea = World.Obj("EmoteArea", "emote_area", s.playerObj);
            t.playerArea = World.Obj("PlayerArea", "player_area", s.playerObj);
            // The Enter Terrik test expects a copy of this Noteworthy prefab under the camera once
            // the objective is set.
            s.vars.NoteworthyOBJ = Host.Prefab(World.Obj("Noteworthy"));
            // This runs after every field above is set, so a test's own objects can point at the
            // boxes, the flash prefab and the stage audio.
            more?.Invoke(t);
        });
        return t;
    }

    /// <summary>
    /// Creates an object with the given name and tag, a "box_idle" animator and a panel child
    /// holding a Name Text and a Line TextMeshProUGUI. It then adds T, wires it to these parts and
    /// returns it.
    /// </summary>
    static T Box<T>(string name, string tag, Stage s, out GameObject panel, out Text title, out TextMeshProUGUI line) where T : MonoBehaviour, new()
    {
        var obj = World.Obj(name, tag);
        obj.Anim("box_idle");
        panel = World.Obj(name + "Panel", parent: obj);
        title = World.Obj("Name", parent: panel).Add<Text>();
        line = World.Obj("Line", parent: panel).Add<TextMeshProUGUI>();
        // Fields are set by their names as strings. ParentObj gets the panel, name_data the title,
        // dialogue_data the typed line and globalAudio the stage audio, so each string must match
        // a field of T.
        return obj.Add<T>().Set("ParentObj", panel).Set("name_data", title).Set("dialogue_data", line).Set("globalAudio", s.audio);
    }

    /// <summary>An enemy as the scenes hold one: body, collider, animator and SentientEnemy.</summary>
    public static SentientEnemy Enemy(string name, GameObject parent = null, bool active = true)
    {
        // The enemy is tagged "enemy". With active false it is built switched off, for example
        // inside an inactive parent.
        var o = World.Obj(name, "enemy", parent, active);
        // The body is kinematic, so physics does not move the enemy while a scene stages it.
        o.Add<Rigidbody2D>().isKinematic = true;
        o.Add<BoxCollider2D>();
        o.Add<MeshRenderer>();
        o.Anim("idle").Play("idle");
        // soulProbedDadta gets a SoulData child. The RunZone child's EnemyRun points back at this
        // enemy.
        var enemy = o.Add<SentientEnemy>().Set("soulProbedDadta", World.Obj("SoulData", parent: o));
        enemy.enemy_run = World.Obj("RunZone", parent: o).Add<EnemyRun>().Set("enemy", enemy);
        return enemy;
    }

    /// <summary>A talking NPC at x = 10 (inactive idle, cinematic camera, places for the player, its channel).</summary>
    public static NPC Npc(string name, params string[] states)
    {
        var o = World.Obj(name, "NPC");
        o.transform.position = new Vector3(10, 0, 0);
        // With no states given, the NPC gets the single state "NPC_inactive:inactive".
        if (states.Length == 0) states = new[] { "NPC_inactive:inactive" };
        // Only the part before the colon is played, so "NPC_inactive:inactive" starts the animator
        // in "NPC_inactive".
        o.Anim(states).Play(states[0].Split(':')[0]);
        // The cinematic camera starts switched off. It carries an animator whose single state is
        // "CinematiC_npc_left".
        var cinecam = World.Obj("Cinecam", parent: o, active: false);
        World.Obj("CineAnim", parent: cinecam).Anim("CinematiC_npc_left");
        // The two MoveHere children are where the player is placed, on either side. channel_00 is
        // an audio channel on the NPC itself.
        return o.Add<NPC>().Set("cinecam", cinecam).Set("do_cam_shot_total", 150)
            .Set("player_move_here", World.Obj("MoveHere", parent: o)).Set("player_move_here_R", World.Obj("MoveHereR", parent: o))
            .Set("channel_00", World.Channel(o, "npc_channel")).Set("openSound", new AudioClip("open"));
    }

    /// <summary>A menu button in the menu's list (animator states of DynamicMenu, checkbox object).</summary>
    public static Dynamic_btns Button(DynamicMenu menu, string name)
    {
        // Buttons join menu_list in call order, so the first Button call is index 0. In the gang
        // leader test that is the positive outcome.
        var b = World.Obj(name, parent: menu.gameObject);
        b.Anim("dynamic_btn_static", "dynamic_btn_highlighted", "dynamic_btn_static_confirm:confirm");
        menu.menu_list.Add(b);
        return b.Add<Dynamic_btns>().Set("check_box_OBJ", World.Obj("Check", parent: b));
    }

    /// <summary>The emote that the emote wheel ends in, delivered to an NPC's emote trigger.</summary>
    public void Emote(GameObject npc, string state = "emote_respect")
    {
        s.anim.Play(state);
        // Any state other than "emote_respect" sets the disrespect flag, "emote_disrespect_2"
        // included. The flags are static and are not cleared here.
        if (state == "emote_respect") GlobalVars.EMOTE_RESPECT = true; else GlobalVars.EMOTE_DISRESPECT = true;
        // The emote reaches the NPC as a trigger-stay contact from the player's emote area.
        npc.Touch(emoteArea, "OnTriggerStay2D");
    }

    /// <summary>
    /// Joins the lines with newlines, so Text("a", "b") becomes the two-line asset "a\nb".
    /// </summary>
    public static TextAsset Text(params string[] lines) => new TextAsset(string.Join("\n", lines));

    /// <summary>One press in one frame.</summary>
    public static void Press(string button) { Input.Tap(button); Host.Frame(); }

    /// <summary>Waits for the line to finish typing, then presses to go on.</summary>
    public void Next(string button = "AttackOne")
    {
        // Waits up to five seconds for typing to end and fails the test if it does not. A press
        // during typing would otherwise be handled by the typing rules instead of advancing.
        Assert.True(Host.RunUntil(() => !box.DO_TEXT_SCROLL, 5f));
        Press(button);
        // The extra frame lets the box take up the next line before the caller asserts on it.
        Host.Frame();
    }
}

public class DialogueTests
{
    [Fact]
    public void CutsceneTriggerTypesTheLinesWithNamesAndGivesControlBackAtTheEnd()
    {
        // Assigned inside the Build callback and read after Build returns.
        Cutscene_01 cut = null;
        var t = Talk.Build(t =>
        {
            // Four lines. The test expects the speaker "???" on the first line and "Huru" on the
            // last.
            t.box.text_cut_01 = Talk.Text("Who is there?", "A voice.", "Speak up!", "It is me.");
            var o = World.Obj("Cutscene_01");
            // The trigger sits at x = 5, and the player is expected to be moved to exactly that x.
            o.transform.position = new Vector3(5, 0, 0);
            o.Anim("clip_01");
            cut = o.Add<Cutscene_01>();
        });
        // One frame lets the new objects run before the player touches the trigger.
        Host.Frame();
        cut.gameObject.Touch(t.s.playerObj);
        Host.Frame();
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(5f, t.s.playerObj.transform.position.x);
        Assert.True(t.panel.activeSelf);
        Assert.Equal("???", t.title.text);
        Assert.NotEqual("Who is there?", t.line.text);
        // xUnit's StartsWith takes the expected prefix first. This checks that the text shown so
        // far is a proper prefix of the first line, meaning it is still typing.
        Assert.StartsWith(t.line.text, "Who is there?");

        // Jump during typing completes the line at once, as the next assertion shows.
        Talk.Press("Jump");
        Assert.Equal("Who is there?", t.line.text);
        t.Next("AttackOne");
        t.Next("Reject");
        t.Next("AttackOne");
        Assert.True(Host.RunUntil(() => t.line.text == "It is me.", 2f));
        Assert.Equal("Huru", t.title.text);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);

        // Advancing past the last line drops DIALOGUE_DISPLAY at once. The panel and player
        // control only follow after about a second, hence the 1.1 s wait.
        t.Next("AttackOne");
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        Host.Seconds(1.1f);
        Assert.False(t.panel.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        t.s.anim.Play("emote_respect"); // the ended scene no longer holds the player's state, nor starts again
        Host.Frames(3);
        Assert.Equal("emote_respect", t.s.anim.State());
        // A second touch after the scene has ended must not reopen the dialogue.
        cut.gameObject.Touch(t.s.playerObj);
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        // Host.Errors collects errors logged during the run, and every test ends by requiring it
        // to be empty.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AttackOneWhileALineTypesDoesNotSkipIt()
    {
        // Two lines, so a successful advance makes segment_count 1.
        var t = Talk.Build(t => t.box.text_ug_seduce = Talk.Text("A rather long line to type out.", "Next."));
        Host.Frame();
        // The "seduce" context sets the title "Mind Seduce" immediately, before any frame runs.
        t.box.DisplayDialogue("seduce");
        Assert.Equal("Mind Seduce", t.title.text);
        Host.Frame();
        // Unlike Jump in the cutscene test, AttackOne during typing neither completes the line nor
        // advances it.
        Talk.Press("AttackOne");
        Assert.Equal(0, t.box.segment_count);
        Assert.True(t.box.DO_TEXT_SCROLL);
        Assert.NotEqual("A rather long line to type out.", t.line.text);
        // After typing ends, the same button advances from segment 0 to segment 1.
        t.Next("AttackOne");
        Assert.Equal(1, t.box.segment_count);
        Assert.Empty(Host.Errors);
    }
}

public class CutsceneTests
{
    /// <summary>
    /// Makes count clips named by the format and index, in index order. For example,
    /// "Enter_Terrik_{0:00}" with i = 3 gives "Enter_Terrik_03". Each clip is stored in the field
    /// of that exact name on target.
    /// </summary>
    static AudioClip[] Clips(object target, string format, int count)
    {
        var clips = Enumerable.Range(0, count).Select(i => new AudioClip(string.Format(format, i))).ToArray();
        for (int i = 0; i < count; i++) target.Set(clips[i].name, clips[i]);
        return clips;
    }

    /// <summary>Goes through the lines to the end, checking the clip that each line starts on the channel.</summary>
    static void PlayLines(Talk t, AudioSource channel, AudioClip[] clips)
    {
        for (int i = 0; i < clips.Length; i++)
        {
            // For line i, waits up to two seconds until the box is on segment i and the channel
            // holds clips[i]. The message "line i" names the line that failed.
            Assert.True(Host.RunUntil(() => t.box.segment_count == i && channel.clip == clips[i], 2f), "line " + i);
            Assert.True(channel.isPlaying);
            t.Next();
        }
        // After the last line, the dialogue must be closed.
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
    }

    static string Lines(int n) => string.Join("\n", Enumerable.Range(0, n).Select(i => "Line " + i + "."));

    [Fact]
    public void IntroLocksControlUntilItsAnimationEndsIt()
    {
        Cutscene_00_1 cut = null; GameObject intro = null;
        // The intro's ParentObj is its own object, which the test expects to be switched off when
        // it exits.
        var t = Talk.Build(t => cut = (intro = World.Obj("Intro")).Add<Cutscene_00_1>().Set("ParentObj", intro));
        // One second in, the player still has no control.
        Host.Seconds(1f);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        // The camera is moved to z = -4 beforehand, so the later z = -8 shows that the exit itself
        // sets the depth.
        t.s.camObj.transform.position = new Vector3(0, 0, -4);
        // The exit is triggered by setting EXIT_CINEMA directly.
        cut.EXIT_CINEMA = true;
        Host.Frames(2);
        Assert.False(intro.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal("idle", t.s.anim.State());
        Assert.Equal(-8f, t.s.camObj.transform.position.z);
        Assert.Equal(t.s.audio.ac_ambience, t.s.audio.sn_bgm_channel_04.clip);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnterNeonHeartPlacesThePlayerFacingLeftAndFadesTheAmbience()
    {
        GameObject scene = null, pos = null;
        var t = Talk.Build(t =>
        {
            // The scene starts inactive, so it only runs when activated below, after the player
            // has been flipped.
            scene = World.Obj("EnterNeonHeart", active: false);
            pos = World.Obj("PlayPos");
            pos.transform.position = new Vector3(7, 3, 0);
            scene.Add<Cutscene_Enter_Neon_Heart>().Set("PlayPos", pos).PLAYER_STATE = "stock_talk_nod";
        });
        Host.Frame();
        t.s.player.FlipPlayer();
        scene.SetActive(true);
        Host.Frame();
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(t.s.player.facingRight);
        Assert.Equal(7f, t.s.playerObj.transform.position.x);
        // The y position is compared to one decimal place.
        Assert.Equal(3f, t.s.playerObj.transform.position.y, 1);
        Assert.True(t.s.anim.GetCurrentAnimatorStateInfo(0).IsName("stock_talk_nod"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnterTerrikVoicesEachLineAndSetsTheObjectiveAtTheLast()
    {
        Cutscene_Enter_Terrik cut = null; GameObject scene = null, office = null; AudioClip[] clips = null;
        var t = Talk.Build(t =>
        {
            // The scene starts inactive and is switched on after the first frame.
            scene = World.Obj("EnterTerrik", active: false);
            office = World.Obj("OfficeTalking", parent: scene);
            cut = scene.Add<Cutscene_Enter_Terrik>().Set("text_asset", new TextAsset(Lines(13))).Set("Channel_02", World.Channel(scene, "vox"))
                .Set("OfficeTalkingSound", office).Set("CutCamObj", World.Obj("CutCam", parent: scene));
            cut.DIALOGUE_STRING = "Enter_Terrik";
            // Thirteen clips, Enter_Terrik_00 to Enter_Terrik_12, one for each of the thirteen
            // lines.
            clips = Clips(cut, "Enter_Terrik_{0:00}", 13);
        });
        Host.Frame();
        scene.SetActive(true);
        Host.Frame();
        Assert.Equal("Huru", t.title.text);
        // Once the scene runs, the office talking sound object is switched off.
        Assert.False(office.activeSelf);
        PlayLines(t, (AudioSource)cut.Get("Channel_02"), clips);
        // After the last line, the test expects the boss objective, the clue sound, a Noteworthy
        // copy under the camera and the next music.
        Assert.True(GameManager.OBJECTIVE_MEET_THE_BOSS);
        Assert.Equal(t.s.audio.ac_event_clue, t.s.audio.sn_channel_04.clip);
        Assert.Contains(Host.AllObjects, o => o.name.StartsWith("Noteworthy") && o.transform.parent == t.s.camObj.transform);
        Assert.Equal(t.s.audio.ac_good_company, t.s.audio.sn_bgm_channel_00.clip);
        // Control returns only after about a second, like the dialogue panel.
        Host.Seconds(1.1f);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MandiSceneVoicesEachLineThenSetsTheCaseProgressAndGivesControlBack()
    {
        Cutscene_MANDI cut = null; GameObject scene = null, mandi = null; AudioClip[] clips = null;
        var t = Talk.Build(t =>
        {
            scene = World.Obj("MandiScene");
            mandi = World.Obj("MANDI_model", parent: scene);
            mandi.Anim("MANDI_idle");
            var cutPos = World.Obj("CutPos", parent: scene);
            // cutPos is at x = 4, and touching the scene is expected to place the player there.
            cutPos.transform.position = new Vector3(4, 0, 0);
            cut = scene.Add<Cutscene_MANDI>().Set("channel_00", World.Channel(scene, "mandi_vox")).Set("CAM_TARGET_00", "MANDI")
                .Set("MANDI", mandi).Set("cutPos", cutPos.transform).Set("CamCutObj", World.Obj("CamCut")).Set("wScreen", t.flash);
            cut.text_asset = new TextAsset(Lines(9));
            cut.DIALOGUE_STRINGS = "mandi_intro";
            cut.PLAYER_STATE = "idle";
            cut.parObj = scene;
            // Nine clips, Dialogue_00 to Dialogue_08, one for each line.
            clips = Clips(cut, "Dialogue_{0:00}", 9);
        });
        Host.Frame();
        scene.Touch(t.s.playerObj);
        Host.Frame();
        Assert.Equal(4f, t.s.playerObj.transform.position.x);
        Assert.Equal(t.s.audio.ac_protogram, t.s.audio.sn_bgm_channel_00.clip);
        PlayLines(t, (AudioSource)cut.Get("channel_00"), clips);
        Host.Frame();
        // Finishing the scene sets CASE_PROGRESS_02 to 3 and switches the scene object off.
        Assert.Equal(3, GameManager.CASE_PROGRESS_02);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(scene.activeSelf);
        Assert.Contains(Host.AllObjects, o => o.name.StartsWith("WhiteScreen") && o.transform.position.x == 6f);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void GangLeaderSceneEndsInAChoiceAndEachOutcomeSetsCaseAndVirtue(int choice, bool spared)
    {
        GameObject scene = null, menuObj = null, positive = null, negative = null, leaderObj = null;
        var t = Talk.Build(t =>
        {
            var leader = Talk.Enemy("YoungGangLeader");
            leaderObj = leader.gameObject;
            scene = World.Obj("GangLeaderScene");
            var cut = scene.Add<Cutscene_gang_leader>().Set("text_asset", new TextAsset(Lines(6))).Set("Channel_02", World.Channel(scene, "vox"));
            cut.DIALOGUE_STRING = "Case_cut_01";
            cut.gangLeader = leader; cut.gangMmeber = World.Obj("GangMember"); cut.parObj = scene;
            cut.itemObj = World.Obj("Item"); cut.CutCamObj = World.Obj("CutCam");
            // The choice menu starts inactive and must be shown when the six lines end.
            menuObj = World.Obj("ChoiceMenu", active: false);
            cut.menu_01 = menuObj;
            var menu = menuObj.Add<DynamicMenu>();
            menu.SELECT_SPEED_TOTAL = 10;
            // Both outcome scenes start inactive. Their buttons switch them on through
            // obj_display_cut.
            positive = Outcome<Cutscene_NoirBlanc_Gang_Leader_Positive>(t, leader, "Case_cut_02");
            negative = Outcome<Cutscene_NoirBlanc_Gang_Leader_Negative>(t, leader, "Case_cut_03");
            // Buttons are added positive first, so menu index 0 is the spared outcome.
            foreach (var outcome in new[] { positive, negative })
            {
                var btn = Talk.Button(menu, outcome.name + "Btn");
                btn.gameObject.Add<Dynamic_btn_do_cutscene>().Set("btn", btn).Set("whiteScreenAnimOBJ", t.flash)
                    .Set("obj_00", menuObj).Set("obj_display_cut", outcome);
            }
        });
        // VIRTUE starts at 5 so the outcome's change shows: 6 when spared, 4 otherwise.
        GlobalVars.VIRTUE = 5;
        Host.Frame();
        for (int i = 0; i < 6; i++) t.Next();
        Host.Frame();
        Assert.False(scene.activeSelf);
        Assert.True(menuObj.activeSelf);
        // A single frame with Vertical at -1, then released, moves the highlight down one button.
        if (choice == 1) { Input.SetAxis("Vertical", -1f); Host.Frame(); Input.SetAxis("Vertical", 0f); }
        Talk.Press("AttackOne");
        Host.Frame();
        Assert.False(menuObj.activeSelf);
        Assert.True(DialogueBox.DIALOGUE_DISPLAY);
        Assert.Equal(choice == 0 ? "Case_cut_02" : "Case_cut_03", t.box.dialogue_context);
        t.Next();
        Assert.Equal(0f, leaderObj.GetComponent<Animator>().GetLayerWeight(3)); // the leader answers on the dialogue layer, not the gun layer
        // The first Next ran above, so the spared path does five more (six lines in total) and the
        // other path four more (five lines).
        for (int i = 1; i < (spared ? 6 : 5); i++) t.Next();
        Host.Frame();
        Assert.False((spared ? positive : negative).activeSelf);
        Assert.Equal(1, GameManager.CASE_PROGRESS_01);
        Assert.Equal(spared, GameManager.VIRTUE_YOUNG_GANG_LEADER_ALIVE);
        Assert.Equal(spared ? 6 : 4, GlobalVars.VIRTUE);
        // A spared leader is switched off, while a leader who is not spared stays active.
        Assert.Equal(!spared, leaderObj.activeSelf);
        Assert.Empty(Host.Errors);
    }

    /// <summary>
    /// Each outcome is an inactive object named after its type. "Case_cut_02" gets six lines and
    /// any other key five, with its own inactive item and cut camera.
    /// </summary>
    static GameObject Outcome<T>(Talk t, SentientEnemy leader, string key) where T : MonoBehaviour, new()
    {
        var o = World.Obj(typeof(T).Name, active: false);
        o.Add<T>().Set("text_asset", new TextAsset(Lines(key == "Case_cut_02" ? 6 : 5))).Set("Channel_02", World.Channel(o, "vox"))
            .Set("wScreen", t.flash).Set("gangLeader", leader).Set("gangLeaderOBJ", leader.gameObject).Set("parObj", o)
            .Set("itemObj", World.Obj("Item", active: false)).Set("CutCamObj", World.Obj("CutCam")).Set("DIALOGUE_STRING", key);
        return o;
    }

    [Fact]
    public void GangstersSceneShowsTheGangForItsLinesAndHidesThemAtTheEnd()
    {
        Cutscene_NoirBlanc_Gangsters cut = null; GameObject scene = null, a = null, b = null; AudioClip[] clips = null;
        var t = Talk.Build(t =>
        {
            scene = World.Obj("GangstersScene");
            scene.transform.position = new Vector3(3, 0, 0);
            // Each gangster is an inactive holder with an enemy body inside. The scene must show
            // both holders while it runs and hide them at the end.
            a = World.Obj("Gangster_A", active: false); Talk.Enemy("Body", a);
            b = World.Obj("Gangster_B", active: false); Talk.Enemy("Body", b);
            cut = scene.Add<Cutscene_NoirBlanc_Gangsters>().Set("channel_00", World.Channel(scene, "vox")).Set("CAM_TARGET_00", "baddy_01")
                .Set("enemy_00", a).Set("enemy_01", b).Set("CamCutObj", World.Obj("CamCut"));
            cut.text_asset = new TextAsset(Lines(3));
            // The key is used exactly as written, space included.
            cut.DIALOGUE_STRINGS = "cutscene _noirblanc_gangster";
            cut.PLAYER_STATE = "idle";
            cut.parObj = scene;
            clips = Clips(cut, "Dialogue_{0:00}", 3);
        });
        Host.Frame();
        scene.Touch(t.s.playerObj);
        Host.Frame();
        Assert.True(a.activeSelf && b.activeSelf);
        Assert.Equal("Huru", t.title.text);
        PlayLines(t, (AudioSource)cut.Get("channel_00"), clips);
        Host.Frame();
        Assert.False(a.activeSelf || b.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(t.s.audio.ac_dreaming_city, t.s.audio.sn_bgm_channel_00.clip);
        Assert.False(scene.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LonelyAssassinGruntsEachLineOverItsLoopAndStopsAtTheEnd()
    {
        Cutscene_lonely_assasin cut = null; GameObject scene = null, ambience = null; AudioClip[] clips = null;
        var t = Talk.Build(t =>
        {
            scene = World.Obj("LonelyAssassin");
            ambience = World.Obj("Ambience");
            cut = scene.Add<Cutscene_lonely_assasin>().Set("channel_00", World.Channel(scene, "grunts")).Set("channel_01", World.Channel(scene, "bgm"))
                .Set("CAM_TARGET_00", "baddy_01").Set("enemy", Talk.Enemy("Momuuthaa")).Set("BGM", new AudioClip("lonely_bgm"));
            cut.AMBIENCE_OBJ = ambience;
            cut.text_asset = new TextAsset(Lines(8));
            cut.DIALOGUE_STRINGS = "Enter_Huru";
            cut.PLAYER_STATE = "idle";
            // The grunts are numbered from 1, Momuuthaa_grunt_01 to Momuuthaa_grunt_08, unlike the
            // zero-based names from Clips.
            clips = Enumerable.Range(1, 8).Select(i => new AudioClip("Momuuthaa_grunt_0" + i)).ToArray();
            foreach (var c in clips) cut.Set(c.name, c);
        });
        Host.Frame();
        scene.Touch(t.s.playerObj);
        Host.Frame();
        var bgm = (AudioSource)cut.Get("channel_01");
        Assert.Equal("Momuuthaa", t.title.text);
        // The scene's music plays on channel_01 in a loop while the lines run.
        Assert.True(bgm.isPlaying && bgm.loop);
        // The ambience object is switched off for the scene and must be active again at the end.
        Assert.False(ambience.activeSelf);
        PlayLines(t, (AudioSource)cut.Get("channel_00"), clips);
        Host.Frame();
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.True(ambience.activeSelf);
        Assert.False(bgm.isPlaying);
        Assert.Equal(t.s.audio.ac_bad_move, t.s.audio.sn_channel_01.clip);
        Assert.Empty(Host.Errors);
    }
}

public class CutsceneSpotTests
{
    /// <summary>
    /// Holds Reject across a frame, sends the player area's trigger-stay to the spot while it is
    /// held, then releases and runs one more frame.
    /// </summary>
    static void RejectAt(Talk t, GameObject spot)
    {
        Input.Press("Reject");
        Host.Frame();
        spot.Touch(t.playerArea, "OnTriggerStay2D");
        Input.Release("Reject");
        Host.Frame();
    }

    [Fact]
    public void InvestigatedSpotSpawnsAHostileGangsterAndEndsInBattle()
    {
        GameObject spot = null, audioCut = null;
        var t = Talk.Build(t =>
        {
            // The spot carries the INVESTIGATE tag and sits at x = 2, where the player is expected
            // to be moved.
            spot = World.Obj("InvestigateSpot", "INVESTIGATE");
            spot.transform.position = new Vector3(2, 0, 0);
            audioCut = World.Obj("AudioCut", active: false);
            var prefab = World.Obj("GangsterPrefab");
            Talk.Enemy("Gangster", prefab);
            Host.Prefab(prefab);
            // Returns the first object with the tag, which here is the marker that Build creates.
            Transform Point(string tag) => Host.AllObjects.First(o => o.tag == tag).transform;
            spot.Add<Ivestigate_cutscene>().Set("transform", spot.transform).Set("text_asset", new TextAsset(string.Join("\n", Enumerable.Range(0, 6).Select(i => "Clue " + i + "."))))
                .Set("ACTIVE", true).Set("PLAYER_ANIMATED_STATE", "investigate_01").Set("DIALOGUE_STRINGS", "Enter_Huru")
                .Set("CAM_POINT_01", Point("cam_point_01")).Set("CAM_POINT_02", Point("cam_point_02")).Set("CAM_POINT_03", Point("baddy_01"))
                .Set("enemySpawn", prefab).Set("audio_cut", audioCut);
        });
        Host.Frame();
        RejectAt(t, spot);
        Assert.True(DialogueBox.DIALOGUE_DISPLAY);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(2f, t.s.playerObj.transform.position.x);
        // Five advances through the clue lines come before the test waits for the spawned
        // gangster.
        for (int i = 0; i < 5; i++) t.Next();
        // Waits up to one second for the spawned gangster to be published on
        // Sable_Avenue.NBGangsterCutscene.
        Assert.True(Host.RunUntil(() => Sable_Avenue.NBGangsterCutscene != null, 1f));
        var gangster = Sable_Avenue.NBGangsterCutscene;
        Assert.True(gangster.MIND_STATE_HOSTILE);
        Assert.Equal("B", gangster.TEAM);
        Assert.True(GlobalVars.PLAYER_IN_CUTSCENE);
        // Waits up to fifteen seconds for the cutscene flag to clear. The game must then be
        // hostile, back at full time scale, and under player control.
        Assert.True(Host.RunUntil(() => !GlobalVars.PLAYER_IN_CUTSCENE, 15f));
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.True(GlobalVars.HOSTILITY);
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ClueDialogueVoicesItsLinesThenFlashesAndHidesTheClue()
    {
        GameObject spot = null, clue = null; AudioSource vox = null;
        var t = Talk.Build(t =>
        {
            spot = World.Obj("FenceSpot", "INVESTIGATE");
            clue = World.Obj("FenceClue", active: false);
            vox = World.Channel(clue, "vox");
            // parObj is assigned on the component that the Set chain returns, pointing at the clue
            // object itself.
            clue.Add<Loot_audio_dialogue>().Set("wScreen", t.flash).Set("Channel_02", vox).Set("DO_CLUE_SOUND", true)
                .Set("Audio_00", new AudioClip("fence_00")).Set("Audio_01", new AudioClip("fence_01")).parObj = clue;
            // With SHOULD_CUTSCENE on, inspecting the spot is expected to switch on the clue
            // object given as cutsceneObj.
            spot.Add<Item_ivestigate>().Set("transform", spot.transform).Set("text_asset", Talk.Text("A warning on the fence.", "Keep out."))
                .Set("ACTIVE", true).Set("PLAYER_ANIMATED_STATE", "investigate_01").Set("DIALOGUE_STRINGS", "fence_warning")
                .Set("SHOULD_CUTSCENE", true).Set("cutsceneObj", clue);
        });
        Host.Frame();
        RejectAt(t, spot);
        Assert.True(clue.activeSelf);
        // Each line starts its own clip on the clue's channel: fence_00 first, then fence_01 after
        // one advance.
        Assert.True(Host.RunUntil(() => vox.isPlaying && vox.clip.name == "fence_00", 1f));
        t.Next();
        Assert.True(Host.RunUntil(() => vox.isPlaying && vox.clip.name == "fence_01", 1f));
        t.Next();
        Host.Frame();
        // When the lines end, the clue hides, its voice stops, the clue sound plays and a
        // WhiteScreen copy appears.
        Assert.False(clue.activeSelf);
        Assert.False(vox.isPlaying);
        Assert.Equal(t.s.audio.ac_event_clue, t.s.audio.sn_channel_04.clip);
        Assert.Contains(Host.AllObjects, o => o.name.StartsWith("WhiteScreen"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SubtitlesAndTheEnemyTextFieldShowTheirText()
    {
        Text trust = null, resistance = null, soul = null; TextMeshProUGUI sub = null; SentientEnemy enemy = null;
        var t = Talk.Build(t =>
        {
            var subObj = World.Obj("Subtitles");
            sub = subObj.Add<TextMeshProUGUI>();
            subObj.Add<Subtitles>().text_asset = new TextAsset("Huru: Who are you?\nAI: A friend.");
            enemy = Talk.Enemy("Gangster");
            // With IS_EVIL at 3, the soul field is expected to read "Soul: EVIL SOUL".
            enemy.IS_EVIL = 3;
            var field = World.Obj("EnemyText");
            trust = World.Obj("Trust", parent: field).Add<Text>();
            resistance = World.Obj("Resistance", parent: field).Add<Text>();
            soul = World.Obj("Soul", parent: field).Add<Text>();
            field.Add<TextField>().Set("trust", trust).Set("mind_resistance", resistance).Set("soul", soul).Set("enemy", enemy);
        });
        // The subtitle text is already shown right after Build, before any frame runs.
        Assert.Equal("Huru: Who are you?\nAI: A friend.", sub.text);
        // Clearing it and running one frame checks that the text is written again, not only once
        // at start.
        sub.text = "";
        Host.Frame();
        Assert.Equal("Huru: Who are you?\nAI: A friend.", sub.text);
        // Trust and resistance are read from the enemy's current values and written after their
        // labels.
        Assert.Equal("Trust: " + enemy.TRUST_RATE, trust.text);
        Assert.Equal("Resistance: " + enemy.MIND_RESISTANCE, resistance.text);
        Assert.Equal("Soul: EVIL SOUL", soul.text);
        Assert.Empty(Host.Errors);
    }
}
