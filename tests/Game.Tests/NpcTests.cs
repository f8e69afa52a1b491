// J14 (NPC talk and vendor menus), J15 (save-point AI) and J16 (tutorial box), on the scene of Talk.Build.
using System.Linq;
using UnityEngine;
using Xunit;

public class NpcTests
{
    [Fact]
    public void EmoteStartsTheTalkByMoodThenTheVendorMenuRunsItsButtons()
    {
        NPC npc = null; GameObject vendor = null; AudioSource jukebox = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("Botbot");
            npc.text_asset_neutral = Talk.Text("Beep.", "Want a song?");
            npc.Set("DIALOGUE_STRINGS_NEUTRAL", "MrBotBot_neutral");
            npc.MOOD_STATE_NEUTRAL = npc.VENDOR_TYPE = npc.VENDOR_ON_NEUTRAL = true;
            vendor = World.Obj("VendorMenu", parent: npc.gameObject, active: false);
            npc.Set("Vid", vendor);
            var menu = vendor.Add<DynamicMenu>();
            menu.parentObj = vendor; menu.CAN_EXIT = true; menu.SELECT_SPEED_TOTAL = 10;
            Talk.Button(menu, "Talk");
            var song = Talk.Button(menu, "Song");
            jukebox = World.Channel(vendor, "jukebox");
            song.gameObject.Add<Dynamic_btn_music>().Set("btn", song).Set("audioChannel", jukebox).Set("soundClip", new AudioClip("song"));
        });
        Host.Frame();
        t.Emote(npc.gameObject);
        GlobalVars.EMOTE_RESPECT = false;
        Host.Seconds(0.3f);
        Assert.True(DialogueBox.DIALOGUE_DISPLAY);
        Assert.Equal("Mr. Botbot", t.title.text);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        t.Next();
        Assert.True(Host.RunUntil(() => t.line.text == "Want a song?", 2f));
        t.Next();
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);

        Host.Seconds(2.1f);
        Assert.True(vendor.activeSelf);
        Assert.Equal("open", npc.Get("channel_00") is AudioSource c ? c.clip.name : null);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Input.SetAxis("Vertical", -1f);
        Host.Frame();
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(1, vendor.GetComponent<DynamicMenu>().CURRENT_SEGMENT);
        Talk.Press("AttackOne");
        Host.Frame();
        Assert.True(jukebox.isPlaying);
        Assert.Equal("song", jukebox.clip.name);
        Talk.Press("Evade");
        Assert.False(vendor.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(GlobalVars.SHOP_CONTROLLER);
        Assert.Empty(Host.Errors);
    }
}

public class SavePointTests
{
    [Fact]
    public void SavePointGreetsThePlayerAndMandiTalksThenAsksHerQuestions()
    {
        NPC_Save_Point point = null; NPC_Mandi mandi = null; GameObject camCut = null, questions = null;
        var t = Talk.Build(t =>
        {
            var npc = Talk.Npc("MANDI_save_point", "MANDI_idle:inactive", "MANDI_appear_layer:active");
            npc.text_asset_friendly = Talk.Text("Oh hello my dear!", "...");
            npc.Set("DIALOGUE_STRINGS_FRIENDLY", "friendly");
            npc.MOOD_STATE_FRIENDLY = true;
            npc.KILL_CINEMA_CAM = true;
            var o = npc.gameObject;
            camCut = World.Obj("CamCut", parent: o);
            point = o.Add<NPC_Save_Point>().Set("camCutObj", camCut);
            point.Channel_00 = World.Channel(o, "point_channel");
            point.ac_appear_SFX = new AudioClip("appear");
            questions = World.Obj("QuestionsA", active: false);
            mandi = World.Obj("MandiTalk").Add<NPC_Mandi>().Set("dialogueBox", t.box).Set("questions_A", questions)
                .Set("whiteScreenAnimOBJ", t.flash).Set("DELAYED_QUESTIONS", 1f);
            mandi.parent = o; mandi.npc = npc;
            mandi.channel_00 = World.Channel(mandi.gameObject, "mandi_voice");
            mandi.ac_friendly_oh_hello_my_dear = new AudioClip("oh_hello_my_dear");
        });
        Host.Frame();
        point.gameObject.Touch(t.s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("MANDI_appear_layer", point.anim.State());
        Assert.False(camCut.activeSelf);
        Assert.True(point.Channel_00.isPlaying);
        Assert.Equal("appear", point.Channel_00.clip.name);

        t.Emote(point.gameObject);
        GlobalVars.EMOTE_RESPECT = false;
        Host.Seconds(0.3f);
        Assert.Equal("MANDI", t.title.text);
        Assert.Equal("oh_hello_my_dear", mandi.channel_00.clip.name);
        Assert.True(mandi.channel_00.isPlaying);
        t.Next();
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        Assert.False(questions.activeSelf);
        Host.Seconds(1.1f);
        Assert.True(questions.activeSelf);
        Assert.Empty(Host.Errors);
    }
}

public class TutorialTests
{
    [Fact]
    public void TutorialZoneOpensTheBoxWithItsTitleAndTheLastPressClosesIt()
    {
        TriggerTutorial zone = null;
        var t = Talk.Build(t =>
        {
            zone = World.Obj("TutorialZone").Add<TriggerTutorial>();
            zone.text_asset = Talk.Text("Press AttackOne to strike.", "Combine presses for combos.");
            zone.ACTIVE = true;
            zone.Set("DIALOGUE_STRINGS", "attacking_tutorial");
        });
        Host.Frame();
        zone.gameObject.Touch(t.playerArea, "OnTriggerStay2D");
        Host.Frame();
        Assert.True(t.tutPanel.activeSelf);
        Assert.Equal("Attacking", t.tutTitle.text);
        Assert.Equal("Press AttackOne to strike.", t.tutLine.text);
        Talk.Press("Jump");
        Talk.Press("AttackOne");
        Assert.False(TutorialBox.DIALOGUE_DISPLAY);
        Host.Seconds(3.1f);
        Assert.False(t.tutPanel.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
