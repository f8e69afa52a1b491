// NPC talk and vendor menus, the save-point AI and the tutorial box, on the scene of Talk.Build.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives one NPC from the emote, through its two-line talk, into its vendor menu and out again,
/// checking the global control flags at each handover.
/// </summary>
public class NpcTests
{
    [Fact]
    public void EmoteStartsTheTalkByMoodThenTheVendorMenuRunsItsButtons()
    {
        // These locals are assigned inside the build callback so the test can reach the NPC, its
        // menu object and the music channel once the scene exists.
        NPC npc = null; GameObject vendor = null; AudioSource jukebox = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("Botbot");
            npc.text_asset_neutral = Talk.Text("Beep.", "Want a song?");
            npc.Set("DIALOGUE_STRINGS_NEUTRAL", "MrBotBot_neutral");
            // The chained assignment sets all three flags to true: neutral mood, vendor NPC, and
            // vendor opened in the neutral mood.
            npc.MOOD_STATE_NEUTRAL = npc.VENDOR_TYPE = npc.VENDOR_ON_NEUTRAL = true;
            // The vendor menu starts inactive under the NPC, and the test expects it to become
            // active only after the talk has closed.
            vendor = World.Obj("VendorMenu", parent: npc.gameObject, active: false);
            npc.Set("Vid", vendor);
            var menu = vendor.Add<DynamicMenu>();
            // CAN_EXIT is set because the Evade press at the end is expected to close the menu and
            // hand control back.
            menu.parentObj = vendor; menu.CAN_EXIT = true; menu.SELECT_SPEED_TOTAL = 10;
            Talk.Button(menu, "Talk");
            // This second button is the one the test selects: one step down from segment 0 puts
            // the cursor on index 1.
            var song = Talk.Button(menu, "Song");
            jukebox = World.Channel(vendor, "jukebox");
            // The song button gets its own channel and clip, and the later asserts read that
            // channel and the clip name "song".
            song.gameObject.Add<Dynamic_btn_music>().Set("btn", song).Set("audioChannel", jukebox).Set("soundClip", new AudioClip("song"));
        });
        // A frame runs before the emote, so the scene has updated once when the emote arrives.
        Host.Frame();
        t.Emote(npc.gameObject);
        // The emote flag is cleared right after the emote is sent, so the following 0.3 seconds
        // run with it off.
        GlobalVars.EMOTE_RESPECT = false;
        Host.Seconds(0.3f);
        Assert.True(DialogueBox.DIALOGUE_DISPLAY);
        // The title is expected as "Mr. Botbot" although the NPC was built as "Botbot", so this
        // pins the title text the talk shows for this NPC.
        Assert.Equal("Mr. Botbot", t.title.text);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        t.Next();
        // RunUntil allows up to 2 seconds for the second line to appear, rather than a fixed wait.
        Assert.True(Host.RunUntil(() => t.line.text == "Want a song?", 2f));
        t.Next();
        // The second Next comes after the last of the two lines, so it is expected to close the
        // box.
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);

        // Closing the talk does not open the menu at once: after 2.1 seconds it must be active
        // with an "open" clip on the NPC's channel_00, and player control still off.
        Host.Seconds(2.1f);
        Assert.True(vendor.activeSelf);
        // The pattern yields null when channel_00 is not an AudioSource, so the assert then fails
        // on null instead of throwing.
        Assert.Equal("open", npc.Get("channel_00") is AudioSource c ? c.clip.name : null);
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        // The axis is held for one frame and released, a single step down: CURRENT_SEGMENT goes
        // from 0 to 1, the "Song" button.
        Input.SetAxis("Vertical", -1f);
        Host.Frame();
        Input.SetAxis("Vertical", 0f);
        Assert.Equal(1, vendor.GetComponent<DynamicMenu>().CURRENT_SEGMENT);
        // AttackOne on segment 1 runs the music button, and one frame later the jukebox channel
        // must be playing the "song" clip.
        Talk.Press("AttackOne");
        Host.Frame();
        Assert.True(jukebox.isPlaying);
        Assert.Equal("song", jukebox.clip.name);
        // Evade closes the menu and both flags are checked: player control back on, shop control
        // off.
        Talk.Press("Evade");
        Assert.False(vendor.activeSelf);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(GlobalVars.SHOP_CONTROLLER);
        // Any error logged during the run fails the test.
        Assert.Empty(Host.Errors);
    }
}

/// <summary>
/// Follows the save point from the player's arrival, through Mandi's friendly greeting, to the
/// delayed question menu and her leaving.
/// </summary>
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
            // camCut is active when built; the touch below is expected to turn it off.
            point = o.Add<NPC_Save_Point>().Set("camCutObj", camCut);
            point.Channel_00 = World.Channel(o, "point_channel");
            point.ac_appear_SFX = new AudioClip("appear"); point.ac_disappear_SFX = new AudioClip("disappear");
            // The questions start hidden; the 1-second DELAYED_QUESTIONS below is what the
            // 1.1-second wait later must outlast.
            questions = World.Obj("QuestionsA", active: false);
            mandi = World.Obj("MandiTalk").Add<NPC_Mandi>().Set("dialogueBox", t.box).Set("questions_A", questions)
                .Set("whiteScreenAnimOBJ", t.flash).Set("DELAYED_QUESTIONS", 1f);
            // Mandi's talk object is separate from the save point, so parent and npc link it to
            // the point's object and its NPC.
            mandi.parent = o; mandi.npc = npc;
            mandi.channel_00 = World.Channel(mandi.gameObject, "mandi_voice");
            mandi.ac_friendly_oh_hello_my_dear = new AudioClip("oh_hello_my_dear");
        });
        Host.Frame();
        // The player staying in the trigger makes the point appear within one frame: appear state,
        // camCut off, the "appear" sound on Channel_00.
        point.gameObject.Touch(t.s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("MANDI_appear_layer", point.anim.State());
        Assert.False(camCut.activeSelf);
        Assert.True(point.Channel_00.isPlaying);
        Assert.Equal("appear", point.Channel_00.clip.name);

        // The emote goes to the save point's object, which is the same object that carries the
        // NPC.
        t.Emote(point.gameObject);
        GlobalVars.EMOTE_RESPECT = false;
        Host.Seconds(0.3f);
        // The title is expected as "MANDI" although the NPC was built as "MANDI_save_point".
        Assert.Equal("MANDI", t.title.text);
        // Her greeting clip plays on Mandi's own channel, not on the save point's channel.
        Assert.Equal("oh_hello_my_dear", mandi.channel_00.clip.name);
        Assert.True(mandi.channel_00.isPlaying);
        // A single Next is expected to close this box, although the friendly text has two lines.
        t.Next();
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        // The questions stay hidden right after the talk closes and appear only once 1.1 seconds
        // have passed, beyond the 1-second delay.
        Assert.False(questions.activeSelf);
        Host.Seconds(1.1f);
        Assert.True(questions.activeSelf);
        point.gameObject.Touch(t.s.playerObj, "OnTriggerExit2D"); // the player leaves: it disappears with its sound
        // The tuple compares clip name and playing state in one assert.
        Assert.Equal(("disappear", true), (point.Channel_00.clip.name, point.Channel_00.isPlaying));
        Assert.Empty(Host.Errors);
    }
}

/// <summary>
/// Opens the tutorial box by touch, steps its lines with presses, reopens it with new text, and
/// checks that staying in the zone does not open it again.
/// </summary>
public class TutorialTests
{
    [Fact]
    public void TutorialZoneOpensTheBoxWithItsTitleAndTheLastPressClosesIt()
    {
        TriggerTutorial zone = null;
        var t = Talk.Build(t =>
        {
            zone = World.Obj("TutorialZone").Add<TriggerTutorial>();
            // Three lines are given, and the title "Attacking" is expected to come from the key
            // "attacking_tutorial".
            zone.text_asset = Talk.Text("Press AttackOne to strike.", "Combine presses for combos.", "Mind the guard.");
            zone.ACTIVE = true;
            zone.Set("DIALOGUE_STRINGS", "attacking_tutorial");
        });
        Host.Frame();
        zone.gameObject.Touch(t.playerArea, "OnTriggerStay2D");
        Host.Frame();
        Assert.True(t.tutPanel.activeSelf);
        Assert.Equal("Attacking", t.tutTitle.text);
        Assert.Equal("Press AttackOne to strike.", t.tutLine.text);
        // This sequence of three presses moves the box from the first line to the second; which
        // press advances it is not isolated here.
        Talk.Press("Jump");
        Talk.Press("AttackOne");
        Talk.Press("Jump");
        Assert.Equal("Combine presses for combos.", t.tutLine.text);
        // Leaving and re-entering with a one-line text shows "Strike.", and a single AttackOne
        // then closes the box.
        zone.gameObject.Touch(t.playerArea, "OnTriggerExit2D");
        zone.text_asset = Talk.Text("Strike.");
        zone.gameObject.Touch(t.playerArea, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("Strike.", t.tutLine.text);
        Talk.Press("AttackOne");
        Assert.False(TutorialBox.DIALOGUE_DISPLAY);
        // Contact.Keep holds the zone and player in contact for the 2.5 seconds that follow.
        var stay = Contact.Keep(zone.gameObject, t.playerArea);
        Host.Seconds(2.5f);
        Assert.False(TutorialBox.DIALOGUE_DISPLAY);   // staying on does not open it again
        // After the held contact is destroyed and 3.1 seconds pass, the panel object itself must
        // be inactive, not only the display flag.
        UnityEngine.Object.Destroy(stay.gameObject);
        Host.Seconds(3.1f);
        Assert.False(t.tutPanel.activeSelf);
        Assert.Empty(Host.Errors);
    }
}

public class NpcRuleTests
{
    /// <summary>
    /// A disrespect emote on a neutral NPC must show the hostile_2 text under the hostile key; a
    /// respect emote on a hostile NPC must show the forgive text under the forgive key.
    /// </summary>
    [Theory]
    [InlineData("emote_disrespect_2", false, "hostile_2", "MrBotBot_hostile")]
    [InlineData("emote_respect", true, "forgive", "MrBotBot_forgive")]
    public void TheEmoteSetsTheMoodThatPicksTheText(string emote, bool wasHostile, string text, string key)
    {
        NPC npc = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("Botbot");
            // The starting mood comes from wasHostile, and exactly one of neutral and hostile is
            // set.
            npc.MOOD_STATE_NEUTRAL = !wasHostile; npc.MOOD_STATE_HOSTILE = wasHostile;
            // Each text asset holds one line equal to its mood name, so the shown line tells which
            // asset was picked; for example, the second case must show "forgive".
            foreach (var mood in new[] { "neutral", "hostile", "hostile_2", "forgive" })
                npc.Set("text_asset_" + mood, Talk.Text(mood));
            // No key is set for hostile_2, so in the first case the context "MrBotBot_hostile"
            // appears together with the hostile_2 text.
            npc.Set("DIALOGUE_STRINGS_HOSTILE", "MrBotBot_hostile").Set("DIALOGUE_STRINGS_FORGIVE", "MrBotBot_forgive");
        });
        Host.Frame();
        t.Emote(npc.gameObject, emote);
        Host.Seconds(0.3f);
        Assert.Equal(key, t.box.dialogue_context);
        Assert.True(Host.RunUntil(() => t.line.text == text, 1f));
        // The NPC must end hostile after every emote except emote_respect: true in the first case,
        // false in the second.
        Assert.Equal(emote != "emote_respect", npc.MOOD_STATE_HOSTILE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWaitingNpcMadeHostileShowsTheWaitTextAndHearsTheNextEmote()
    {
        NPC npc = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("Botbot");
            // Neutral and wait are both set, and the wait key is expected to win over the hostile
            // text for a disrespect emote.
            npc.MOOD_STATE_NEUTRAL = npc.MOOD_STATE_WAIT = true;
            npc.Set("text_asset_hostile_2", Talk.Text("Go away.")).Set("text_asset_forgive", Talk.Text("Fine."))
                .Set("DIALOGUE_STRINGS_WAIT", "MrBotBot_wait").Set("DIALOGUE_STRINGS_FORGIVE", "MrBotBot_forgive");
        });
        Host.Frame();
        t.Emote(npc.gameObject, "emote_disrespect_2");
        GlobalVars.EMOTE_DISRESPECT = false;
        Host.Seconds(0.3f);
        Assert.Equal("MrBotBot_wait", t.box.dialogue_context);
        t.Next();
        // After the box is closed, 1.1 seconds pass before the second emote, which must then be
        // heard and pick the forgive key.
        Host.Seconds(1.1f);
        t.Emote(npc.gameObject);
        GlobalVars.EMOTE_RESPECT = false;
        Host.Seconds(0.3f);
        Assert.Equal("MrBotBot_forgive", t.box.dialogue_context);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ShellShowsItsPromptNearThePlayerAndHidesItWhenControlIsTaken()
    {
        GameObject prompt = null, shell = null;
        var t = Talk.Build(t =>
        {
            shell = World.Obj("NPCShell");
            prompt = World.Obj("Prompt", parent: shell, active: false);
            shell.Add<NPC_shell>().Set("childObj_01", prompt).Set("menu_obj", World.Obj("Menu", active: false));
        });
        Host.Frame();
        // The prompt must appear in the same step as the touch, with no frame run in between.
        shell.Touch(t.playerArea, "OnTriggerStay2D");
        Assert.True(prompt.activeSelf);
        // Taking player control away must hide the prompt by the next frame, even though the
        // player has not left.
        GlobalVars.PLAYER_CONTROLLER = false;
        Host.Frame();
        Assert.False(prompt.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SalsFourthAnswerSetsVirtueAndPostsTheClueOnce()
    {
        NPC_sal sal = null; GameObject questionsC = null, hud = null; DynamicMenu menu = null;
        var t = Talk.Build(t =>
        {
            var npc = Talk.Npc("Sal");
            sal = npc.gameObject.Add<NPC_sal>().Set("dialogueBox", t.box).Set("whiteScreenAnimOBJ", t.flash).Set("DELAYED_QUESTIONS", 1f)
                .Set("questions_03", questionsC = World.Obj("QuestionsC", active: false));
            sal.npc = npc;
            // The icon is registered as a prefab; later exactly one copy of it must sit under the
            // HUD.
            sal.noteWorthyIcon = Host.Prefab(World.Obj("NoteIcon"));
            sal.channel_00 = World.Channel(npc.gameObject, "sal_voice");
            // Both answer clips are set, but the fourth answer is expected to play "a_03".
            sal.npc_answr_q_A_03 = new AudioClip("a_03"); sal.npc_answr_q_A_04 = new AudioClip("a_04");
            var menuObj = World.Obj("SalQuestions");
            menu = menuObj.Add<DynamicMenu>();
            var btn = Talk.Button(menu, "Answer4");
            btn.gameObject.Add<Dynamic_btn_do_dialogue>().Set("btn", btn).Set("npc", npc).Set("whiteScreenAnimOBJ", t.flash).Set("obj_00", menuObj)
                .Set("text_dynamic_tree", Talk.Text("You hid it?", "Take this clue.", "Bye.")).Set("DYNAMIC_DIALOGUE_STRINGS", "Sal_answer_q_a_four");
        });
        // The HUD is found by its "SecondaryCamera" tag before any frame runs; First throws if the
        // build made no such object.
        hud = Host.AllObjects.First(o => o.tag == "SecondaryCamera");
        Host.Frame();
        // No cursor move is made, so AttackOne acts on segment 0, the only button.
        Talk.Press("AttackOne");
        Host.Seconds(0.8f);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(DialogueBox.DIALOGUE_DISPLAY);
        // The answer must leave VIRTUE at -10 within 0.8 seconds.
        Assert.Equal(-10, GlobalVars.VIRTUE);
        Assert.Equal("a_03", sal.channel_00.clip.name);
        t.Next();
        // The clue flag must be set within 1 second of the first Next, and Assert.Single then
        // fails if the icon was posted twice.
        Assert.True(Host.RunUntil(() => GameManager.CLUE_NLCO_HQ_02, 1f));
        Assert.Single(Host.AllObjects, o => o.name.StartsWith("NoteIcon") && o.transform.parent == hud.transform);
        t.Next();
        Assert.False(DialogueBox.DIALOGUE_DISPLAY);
        // The 1.1-second wait outlasts the 1-second DELAYED_QUESTIONS, after which the third
        // question set must show.
        Host.Seconds(1.1f);
        Assert.True(questionsC.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ExitButtonClosesTheTalkAndGivesControlBackAndTheDoorButtonUnlocksItsDoor()
    {
        DynamicMenu menu = null; LockedDoor door = null; NPC npc = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("Doorman");
            var menuObj = World.Obj("DoorMenu");
            menu = menuObj.Add<DynamicMenu>();
            menu.SELECT_SPEED_TOTAL = 10;
            var exit = Talk.Button(menu, "Exit");
            exit.gameObject.Add<Dynamic_btn_Exit>().Set("btn", exit).Set("npc", npc).Set("whiteScreenAnimOBJ", t.flash).Set("obj_00", menuObj);
            var open = Talk.Button(menu, "Door");
            door = World.Obj("Door").Add<LockedDoor>();
            open.gameObject.Add<Dynamic_btn_door>().Set("btn", open).Set("door", door);
        });
        Host.Frame();
        Assert.True(door.LOCKED);
        // One step down selects segment 1, the Door button, and pressing it must unlock the door
        // at once.
        Input.SetAxis("Vertical", -1f); Host.Frame(); Input.SetAxis("Vertical", 0f);
        Talk.Press("AttackOne");
        Host.Frame();
        Assert.False(door.LOCKED);
        Host.Seconds(0.5f);
        // DpadY +1 moves the cursor back up to segment 0, the Exit button.
        Input.SetAxis("DpadY", 1f); Host.Frame(); Input.SetAxis("DpadY", 0f);
        Assert.Equal(0, menu.CURRENT_SEGMENT);
        Talk.Press("AttackOne");
        Host.Frame();
        Assert.False(menu.gameObject.activeSelf);
        // Exit hides the menu at once, but player control returns only after 1.1 more seconds.
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Host.Seconds(1.1f);
        Assert.True(GlobalVars.PLAYER_CONTROLLER);
        Assert.False(GlobalVars.SHOP_CONTROLLER);
        Assert.Empty(Host.Errors);
    }
}

public class SavePointRuleTests
{
    [Fact]
    public void TurnZoneFlipsTheHiddenSavePointAndTurnsTheShownOne()
    {
        NPC_Save_Point point = null; GameObject zone = null;
        var t = Talk.Build(t =>
        {
            var o = World.Obj("SavePoint");
            // Playing idle first makes the point start in its inactive state.
            o.Anim("MANDI_idle:inactive", "MANDI_appear_layer:active", "MANDI_turn:active").Play("MANDI_idle");
            point = o.Add<NPC_Save_Point>().Set("camCutObj", World.Obj("CamCut"));
            zone = World.Obj("TurnZone", parent: o);
            zone.Add<NPC_save_turn>().parent = point;
        });
        Host.Frame();
        // While idle, the touch flips the point: facingRight becomes true and localScale.x becomes
        // -1.
        zone.Touch(t.s.playerObj, "OnTriggerStay2D");
        Assert.True(point.facingRight);
        Assert.Equal(-1f, point.transform.localScale.x);
        point.anim.Play("MANDI_appear_layer");
        Host.Frame(); // a Play takes effect at the animator's update
        // Once the point is in its appear state, the same touch must play MANDI_turn instead, with
        // facingRight still true.
        zone.Touch(t.s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("MANDI_turn", point.anim.State());
        Assert.True(point.facingRight);
        Assert.Empty(Host.Errors);
    }
}

public class TutorialRuleTests
{
    [Fact]
    public void ATimedTutorialClosesAfterTwelveSecondsAndStaysClosed()
    {
        TriggerTutorial zone = null;
        var t = Talk.Build(t =>
        {
            zone = World.Obj("TutorialZone").Add<TriggerTutorial>();
            zone.text_asset = Talk.Text("Hold Evade to take cover.", "Release to leave it.");
            zone.ACTIVE = true;
            zone.Set("DIALOGUE_STRINGS", "cover_tutorial");
        });
        Host.Frame();
        zone.gameObject.Touch(t.playerArea, "OnTriggerStay2D");
        // The title "Take Cover" must be set by the touch alone, with no frame run after it.
        Assert.Equal("Take Cover", t.tutTitle.text);
        // 12.1 seconds is just past the twelve-second limit; the box must be closed, and a fresh
        // touch must not open it again.
        Host.Seconds(12.1f);
        Assert.False(TutorialBox.DIALOGUE_DISPLAY);
        zone.gameObject.Touch(t.playerArea, "OnTriggerStay2D");
        Assert.False(TutorialBox.DIALOGUE_DISPLAY);
        Assert.Empty(Host.Errors);
    }
}

public class MandiRuleTests
{
    [Fact]
    public void ARudeEmoteLeadsToTheRudeQuestionsAndItsAnswerLowersVirtueOnce()
    {
        NPC_Mandi mandi = null; GameObject questionsB2 = null; NPC npc = null;
        var t = Talk.Build(t =>
        {
            npc = Talk.Npc("MANDI_save_point", "MANDI_idle:inactive");
            npc.Set("text_asset_hostile_2", Talk.Text("Oooh my my.", "...")).Set("DIALOGUE_STRINGS_HOSTILE", "hostile");
            npc.KILL_CINEMA_CAM = npc.MOOD_STATE_NEUTRAL = true;
            npc.gameObject.Add<NPC_Save_Point>().Set("camCutObj", World.Obj("CamCut"));
            mandi = World.Obj("MandiTalk").Add<NPC_Mandi>().Set("dialogueBox", t.box).Set("questions_B", questionsB2 = World.Obj("QuestionsB", active: false))
                .Set("whiteScreenAnimOBJ", t.flash).Set("DELAYED_QUESTIONS", 1f);
            mandi.parent = npc.gameObject; mandi.npc = npc;
            mandi.channel_00 = World.Channel(mandi.gameObject, "mandi_voice");
            mandi.oh_my_that_was_rude = new AudioClip("that_was_rude");
            mandi.my_my_you_are_terrible = new AudioClip("terrible");
        });
        // VIRTUE starts at 5, so the single decrease expected from the answer gives 4.
        GlobalVars.VIRTUE = 5;
        Host.Frame();
        t.Emote(npc.gameObject, "emote_disrespect_2");
        Host.Seconds(0.3f);
        // clip?.name gives null when no clip was set, so the assert fails on equality instead of
        // throwing.
        Assert.Equal("that_was_rude", mandi.channel_00.clip?.name);
        GlobalVars.EMOTE_DISRESPECT = false;
        t.Next();
        Host.Seconds(1.1f);
        Assert.True(questionsB2.activeSelf);
        // The answer is driven straight on the box: one line, segment_count_total reset to 0, then
        // DisplayDialogue with the key "answer_q_b_1".
        t.box.textLines = new[] { "My my, you are terrible." };
        t.box.segment_count_total = 0;
        t.box.DisplayDialogue("answer_q_b_1");
        Host.Frame();
        Assert.Equal("terrible", mandi.channel_00.clip.name);
        // 5 minus 1 gives 4.
        Assert.Equal(4, GlobalVars.VIRTUE);
        Assert.False(npc.VENDOR_TYPE);
        // Thirty more frames must leave VIRTUE at 4, so the answer lowers it only once while it
        // stays shown.
        Host.Frames(30);
        Assert.Equal(4, GlobalVars.VIRTUE);
        Assert.Empty(Host.Errors);
    }
}
