// J13: the dialogue box and the cutscenes that drive it (DialogueBox, Cutscene_*, Ivestigate_cutscene,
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

    public static Talk Build(Action<Talk> more = null)
    {
        var t = new Talk();
        Stage.Build(new[] { "idle:can_attack", "emote_respect:emoting", "emote_disrespect_2:emoting" }, s =>
        {
            t.s = s;
            t.box = Box<DialogueBox>("DialogueBox", "dialogue", s, out t.panel, out t.title, out t.line);
            t.tut = Box<TutorialBox>("TutorialBox", "tutorial", s, out t.tutPanel, out t.tutTitle, out t.tutLine);
            foreach (var tag in new[] { "cam_point_01", "cam_point_02", "baddy_01", "baddy_04", "MANDI", "SecondaryCamera", "pause_screen" })
                World.Obj(tag, tag);
            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            s.camObj.GetComponent<CamFollowPlayer>().zoomItem = World.Obj("ZoomItem").transform;
            t.flash = World.Obj("WhiteScreen", active: false);
            t.emoteArea = World.Obj("EmoteArea", "emote_area", s.playerObj);
            t.playerArea = World.Obj("PlayerArea", "player_area", s.playerObj);
            s.vars.NoteworthyOBJ = World.Obj("Noteworthy", active: false);
            more?.Invoke(t);
        });
        return t;
    }

    static T Box<T>(string name, string tag, Stage s, out GameObject panel, out Text title, out TextMeshProUGUI line) where T : MonoBehaviour, new()
    {
        var obj = World.Obj(name, tag);
        obj.Anim("box_idle");
        panel = World.Obj(name + "Panel", parent: obj);
        title = World.Obj("Name", parent: panel).Add<Text>();
        line = World.Obj("Line", parent: panel).Add<TextMeshProUGUI>();
        return obj.Add<T>().Set("ParentObj", panel).Set("name_data", title).Set("dialogue_data", line).Set("globalAudio", s.audio);
    }

    /// <summary>An enemy as the scenes hold one: body, collider, animator and SentientEnemy.</summary>
    public static SentientEnemy Enemy(string name, GameObject parent = null, bool active = true)
    {
        var o = World.Obj(name, "enemy", parent, active);
        o.Add<Rigidbody2D>().isKinematic = true;
        o.Add<BoxCollider2D>();
        o.Anim("idle").Play("idle");
        return o.Add<SentientEnemy>().Set("soulProbedDadta", World.Obj("SoulData", parent: o));
    }

    /// <summary>A talking NPC at x = 10 (inactive idle, cinematic camera, places for the player, its channel).</summary>
    public static NPC Npc(string name, params string[] states)
    {
        var o = World.Obj(name, "NPC");
        o.transform.position = new Vector3(10, 0, 0);
        if (states.Length == 0) states = new[] { "NPC_inactive:inactive" };
        o.Anim(states).Play(states[0].Split(':')[0]);
        var cinecam = World.Obj("Cinecam", parent: o, active: false);
        World.Obj("CineAnim", parent: cinecam).Anim("CinematiC_npc_left");
        return o.Add<NPC>().Set("cinecam", cinecam).Set("do_cam_shot_total", 150)
            .Set("player_move_here", World.Obj("MoveHere", parent: o)).Set("player_move_here_R", World.Obj("MoveHereR", parent: o))
            .Set("channel_00", World.Channel(o, "npc_channel")).Set("openSound", new AudioClip("open"));
    }

    /// <summary>A menu button in the menu's list (animator states of DynamicMenu, checkbox object).</summary>
    public static Dynamic_btns Button(DynamicMenu menu, string name)
    {
        var b = World.Obj(name, parent: menu.gameObject);
        b.Anim("dynamic_btn_static", "dynamic_btn_highlighted", "dynamic_btn_static_confirm:confirm");
        menu.menu_list.Add(b);
        return b.Add<Dynamic_btns>().Set("check_box_OBJ", World.Obj("Check", parent: b));
    }

    /// <summary>The emote that the emote wheel (J11) ends in, delivered to an NPC's emote trigger.</summary>
    public void Emote(GameObject npc, string state = "emote_respect")
    {
        s.anim.Play(state);
        if (state == "emote_respect") GlobalVars.EMOTE_RESPECT = true; else GlobalVars.EMOTE_DISRESPECT = true;
        npc.Touch(emoteArea, "OnTriggerStay2D");
    }

    public static TextAsset Text(params string[] lines) => new TextAsset(string.Join("\n", lines));

    /// <summary>One press in one frame.</summary>
    public static void Press(string button) { Input.Tap(button); Host.Frame(); }

    /// <summary>Waits for the line to finish typing, then presses to go on.</summary>
    public void Next(string button = "AttackOne")
    {
        Assert.True(Host.RunUntil(() => !box.DO_TEXT_SCROLL, 5f));
        Press(button);
        Host.Frame();
    }
}

public class DialogueTests
{
    [Fact]
    public void CutsceneTriggerTypesTheLinesWithNamesAndGivesControlBackAtTheEnd()
    {
        Cutscene_01 cut = null;
        var t = Talk.Build(t =>
        {
            t.box.text_cut_01 = Talk.Text("Who is there?", "A voice.", "Speak up!", "It is me.");
            var o = World.Obj("Cutscene_01");
            o.transform.position = new Vector3(5, 0, 0);
            o.Anim("clip_01");
            cut = o.Add<Cutscene_01>();
        });
        Host.Frame();
        cut.gameObject.Touch(t.s.playerObj);
        Host.Frame();
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(5f, t.s.playerObj.transform.position.x);
        Assert.True(t.panel.activeSelf);
        Assert.Equal("???", t.title.text);
        Assert.NotEqual("Who is there?", t.line.text);
        Assert.StartsWith(t.line.text, "Who is there?");

        Talk.Press("Jump");
        Assert.Equal("Who is there?", t.line.text);
        t.Next("AttackOne");
        t.Next("Reject");
        t.Next("AttackOne");
        Assert.True(Host.RunUntil(() => t.line.text == "It is me.", 2f));
        Assert.Equal("Huru", t.title.text);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);

        t.Next("AttackOne");
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        Host.Seconds(1.1f);
        Assert.False(t.panel.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AttackOneWhileALineTypesDoesNotSkipIt()
    {
        var t = Talk.Build(t => t.box.text_ug_seduce = Talk.Text("A rather long line to type out.", "Next."));
        Host.Frame();
        t.box.DisplayDialogue("seduce");
        Assert.Equal("Mind Seduce", t.title.text);
        Host.Frame();
        Talk.Press("AttackOne");
        Assert.Equal(0, t.box.segment_count);
        Assert.True(t.box.DO_TEXT_SCROLL);
        Assert.NotEqual("A rather long line to type out.", t.line.text);
        t.Next("AttackOne");
        Assert.Equal(1, t.box.segment_count);
        Assert.Empty(Host.Errors);
    }
}
