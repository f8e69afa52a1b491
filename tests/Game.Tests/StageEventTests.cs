// Stage events (Sable_Avenue, the boss room with BossChaseType/BarrierFront/EnemyTakeDown,
// Sable_Cyber_Labs_A, Sable_Underground_labs_A, WinterStreet, NLC_Plaza) and the room triggers.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds stage scenes and checks each stage script's events by stepping Host time and reading
/// object states, flags and animator states. Every scene comes from one Build, which adds a CAM_PIT
/// and the test's objects to Stage.Build with a fixed player state list; each stage section has its
/// own builder that creates the objects its stage script reads and passes them in through Set by
/// field name, then runs one frame so Start has run. Respawn raises GlobalVars.RESPAWN_ENEMIES and
/// runs time so stage scripts can reset. The built stage is kept in a static field that
/// TriggerTests reads through the same Build.
/// </summary>
public class StageEventTests
{
    internal static Stage s;

    /// <summary>The one scene builder of this file: a stage with a CAM_PIT bound (enemies look it up) and the test's objects.</summary>
    internal static Stage Build(Action<Stage> more)
    {
        // The death state is the one the boss room expects the player to play when taken down.
        s = Stage.Build(new[] { "idle:can_attack", "fall", "Huru_death_by_Neon:death:2" }, st =>
        {
            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            more(st);
        });
        return s;
    }

    /// <summary>An enemy as the rooms read it: its animator (KO states tagged "KO") and flags. Its own AI is
    /// other jobs' and stays off, as a stand-still body in the room; the room scripts only read it.</summary>
    internal static SentientEnemy Enemy(string name, GameObject parent = null, bool active = true)
    {
        var go = World.Obj(name, "enemy", parent, active);
        var e = go.Add<SentientEnemy>();
        // Disabled so its own update logic never runs; only the stage scripts read and change its
        // flags.
        e.enabled = false;
        // The KO state carries the "KO" tag; the events tested below expect "evade" once an enemy
        // is brought in.
        e.enemyAnim = go.Anim("idle:can_attack", "KO_one:KO", "fall", "evade");
        e.enemyRB = go.Add<Rigidbody2D>();
        // Kinematic so gravity does not move the enemy while it stands in the room.
        e.enemyRB.isKinematic = true;
        e.enemyTran = go.transform;
        go.Add<MeshRenderer>();
        e.enemy_run = go.Add<EnemyRun>();
        e.enemyAudio = go.Add<EnemyAudio>();
        e.enemyAudio.SoundChannels = new[] { World.Channel(go, "e0"), World.Channel(go, "e1"), World.Channel(go, "e2"), World.Channel(go, "e3") };
        return e;
    }

    /// <summary>
    /// LOCKED and DOOR_TYPE are set inside the scene load, before the door's Awake; the empty type
    /// is the default.
    /// </summary>
    static LockedDoor Door(string name, bool locked = true, string type = "")
    {
        var go = World.Obj(name, "DOOR");
        go.Anim("Door_closed:closed", "Door_open:open");
        var door = go.Add<LockedDoor>();
        door.LOCKED = locked;
        door.DOOR_TYPE = type;
        return door;
    }

    static void Respawn(float seconds = 0.5f)
    {
        // Stage scripts and triggers react to this flag over the following time; tests pass
        // shorter or longer waits as their respawn needs.
        GlobalVars.RESPAWN_ENEMIES = true;
        Host.Seconds(seconds);
    }

    /// <summary>
    /// CamFollowPlayer keeps its target in a private static field named "player", read by
    /// reflection; null is passed as the instance because the field is static.
    /// </summary>
    static Transform CamTarget() => (Transform)typeof(CamFollowPlayer).GetField("player", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    /// <summary>
    /// Instantiated copies are named with "(Clone)" appended; returns the first match, or null when
    /// none exists.
    /// </summary>
    static GameObject Clone(string name) => Host.AllObjects.FirstOrDefault(g => g.name == name + "(Clone)");

    static FireWall Wall()
    {
        var go = World.Obj("FireWall");
        go.Anim("fire_wall_neutral_idle", "fire_wall_FX_pass");
        var wall = go.Add<FireWall>();
        // The barrier and the fatal area are child objects, so a test can check that the wall has
        // switched its barrier off.
        wall.barrier = World.Obj("barrier", parent: go);
        wall.fatalArea = World.Obj("fatalArea", parent: go);
        wall.channel_01 = World.Channel(go, "fw_01");
        wall.channel_02 = World.Channel(go, "fw_02");
        return wall;
    }

    /// <summary>
    /// The checkpoint's x is where respawn puts the player or the boss once it is reached.
    /// </summary>
    static CheckPoint Check(string name, float x) { var c = World.Obj(name).Add<CheckPoint>(); c.transform.position = new Vector3(x, 0, 0); return c; }

    // ---------------- Sable_Avenue ----------------
    Sable_Avenue avenue; Trigger_Ambush_01 ambush; LockedDoor doorA; Jack jack;
    SentientEnemy gangster, enemy01, w1, w2;
    GameObject enemyX, enemy02, invDoor, tutorial, cutscene, wave02, playerArea;

    void BuildAvenue()
    {
        Build(st =>
        {
            gangster = Enemy("NBGangster");
            // Starts hidden; the stage script shows it later in the gangster sequence.
            enemy01 = Enemy("enemy_01", active: false);
            enemy02 = Enemy("enemy_02", active: false).gameObject;
            enemyX = World.Obj("enemy_x_01", active: false);
            wave02 = World.Obj("wave_02");
            w1 = Enemy("wave_02_enemy_01", wave02);
            w2 = Enemy("wave_02_enemy_02", wave02);
            doorA = Door("DoorA");
            jack = World.Obj("Jack").Add<Jack>();
            invDoor = World.Obj("Ivestigation_door");
            tutorial = World.Obj("tutorial_plugging_in", active: false);
            cutscene = World.Obj("cutscene", active: false);
            avenue = World.Obj("Sable_Avenue").Add<Sable_Avenue>();
            // Private fields are set by name; the names must match the stage script's fields
            // exactly.
            avenue.Set("cutscene", cutscene).Set("jack_01", jack).Set("tutorial_plugging_in", tutorial)
                .Set("enemyObj_01", enemy01.gameObject).Set("enemyAnim_01", enemy01.enemyAnim).Set("enemyObj_02", enemy02)
                .Set("enemyObj_x_01", enemyX).Set("wave_02", wave02).Set("wave_02_enemy_01", w1).Set("wave_02_enemy_02", w2)
                .Set("Ivestigation_door", invDoor);
            avenue.DOOR_A = doorA;
            // Door A starts locked both on the stage script and on the door.
            avenue.DOOR_LOCKED_A = true;
            // The ambush reports to the stage script through its stage_manager_OBJ field.
            ambush = World.Obj("Trigger_Ambush_01").Add<Trigger_Ambush_01>().Set("stage_manager_OBJ", avenue);
            // A child of the player tagged player_area, which is what the ambush reacts to.
            playerArea = World.Obj("player_area", "player_area", st.playerObj);
        });
        Host.Frame();
    }

    [Fact]
    public void SableAvenue_GangsterDownOpensDoorA_WaveTwoDownActivatesTheJack()
    {
        BuildAvenue();
        // After the first frame the opening cutscene is shown.
        Assert.True(cutscene.activeSelf);

        // The player area staying in the ambush trigger shows enemy_02 and sets HOSTILITY.
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(enemy02.activeSelf);
        Assert.True(GlobalVars.HOSTILITY);

        // The gangster is registered in the static field before its KO, so the KO is the one the
        // stage script watches for.
        Sable_Avenue.NBGangsterCutscene = gangster;
        gangster.EnemyKO();
        // After 0.1 s the investigation door is hidden while door A is still locked; by about 2.1
        // s it is unlocked and open and enemy_01 is shown, at 3.1 s it evades, and by 8.1 s
        // enemy_x_01 is shown.
        Host.Seconds(0.1f);
        Assert.False(invDoor.activeSelf);
        Assert.True(doorA.LOCKED);
        Host.Seconds(2f);
        Assert.False(doorA.LOCKED);
        Assert.Equal("Door_open", doorA.doorAnim.State());
        Assert.True(enemy01.gameObject.activeSelf);
        Host.Seconds(1f);
        Assert.Equal("evade", enemy01.enemyAnim.State());
        Host.Seconds(5f);
        Assert.True(enemyX.activeSelf);

        w1.EnemyKO();
        w2.EnemyKO();
        // Downing both wave-two enemies activates the jack, shows the tutorial, clears HOSTILITY
        // and fades out the three music channels.
        Assert.True(Host.RunUntil(() => jack.ACTIVE, 0.1f));
        Assert.True(tutorial.activeSelf);
        Assert.False(GlobalVars.HOSTILITY);
        Assert.True(SoundMixer.FADE_OUT_CHANNEL_00 && SoundMixer.FADE_OUT_CHANNEL_01 && SoundMixer.FADE_OUT_CHANNEL_02);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SableAvenue_WaveTwoDownWhileEnemyOneIsHidden_StillActivatesTheJack()
    {
        // Enemy_01 is never shown here, and the jack must still be activated.
        BuildAvenue();
        w1.EnemyKO();
        w2.EnemyKO();
        Assert.True(Host.RunUntil(() => jack.ACTIVE, 0.1f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SableAvenue_JackSpawnRepeatsUntilTheJackIsFreeThenSetsItOnce()
    {
        BuildAvenue();
        w1.EnemyKO();
        w2.EnemyKO();
        Host.Seconds(3f);
        Assert.True(jack.ACTIVE);
        // ACTIVE is cleared by hand and HOSTILITY set again: within 6 s the jack is active once
        // more and HOSTILITY is cleared.
        jack.ACTIVE = false;
        GlobalVars.HOSTILITY = true;
        Host.Seconds(6f);
        Assert.True(jack.ACTIVE);
        Assert.False(GlobalVars.HOSTILITY);
        // Cleared again with HOSTILITY left false: 7 s later the jack stays inactive.
        jack.ACTIVE = false;
        Host.Seconds(7f);
        Assert.False(jack.ACTIVE);
    }

    [Fact]
    public void SableAvenue_RespawnLocksDoorA_HidesTheEnemies_AndReArmsTheAmbush()
    {
        BuildAvenue();
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        // The door is opened directly through UlockDoorA, skipping the gangster sequence.
        avenue.UlockDoorA();
        Host.Seconds(7f);
        // Hidden by hand: a second touch of the ambush does not show it again, because the ambush
        // has already fired.
        enemy02.SetActive(false);
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.False(enemy02.activeSelf);
        w1.EnemyKO();
        w2.EnemyKO();
        Assert.True(Host.RunUntil(() => tutorial.activeSelf, 0.1f));

        // A 1.5 s respawn locks and closes door A, hides the tutorial and the enemies, shows the
        // investigation door again and re-arms the ambush.
        Respawn(1.5f);
        Assert.True(avenue.DOOR_LOCKED_A && doorA.LOCKED);
        Assert.False(tutorial.activeSelf);
        Assert.Equal("Door_closed", doorA.doorAnim.State());
        Assert.True(invDoor.activeSelf);
        Assert.False(enemy01.gameObject.activeSelf || enemyX.activeSelf || wave02.activeSelf);
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(enemy02.activeSelf);
    }

    // ---------------- Sable_Avenue_Boss_room, BossChaseType, BarrierFront, EnemyTakeDown ----------------
    BossChaseType boss; GameObject spawnPt, barrier, takeDown; CheckPoint bossCheck;

    void BuildBossRoom()
    {
        Build(st =>
        {
            // The fade screen is built as a child of FadeToBlack with its fade-in and fade-out
            // states.
            var fade = World.Obj("FadeToBlack").Add<FadeToBlack>();
            fade.screen = World.Obj("black_screen", parent: fade.gameObject);
            fade.screenAnim = fade.screen.Anim("black_screen_fade_in", "black_screen_fade_out");
            spawnPt = World.Obj("spawn_pt_01");
            // The spawn point at x 10 is where the boss starts and where it returns on respawn
            // when no checkpoint was reached.
            spawnPt.transform.position = new Vector3(10, 0, 0);
            // Checkpoint at x 30, the boss's respawn point once reached.
            bossCheck = Check("chk_pt_01", 30);
            var bossObj = World.Obj("NeonHeart", "enemy_chaser");
            bossObj.transform.position = spawnPt.transform.position;
            bossObj.Add<Rigidbody2D>().isKinematic = true;
            bossObj.Anim("roaring:roaring", "stalk:stalk", "take_down_player:take_down_player");
            boss = bossObj.Add<BossChaseType>();
            // At speed 3, a second of stalking moves the boss from x 10 to about 7.
            boss.stalk_speed = 3;
            boss.attachBone = World.Obj("attachBone", parent: bossObj);
            // The bone sits 1 left of and 5 above the boss; the taken-down player is held near
            // this bone.
            boss.attachBone.transform.localPosition = new Vector3(-1, 5, 0);
            barrier = World.Obj("BarrierFront", parent: bossObj);
            barrier.Add<BarrierFront>().Parent = boss;
            takeDown = World.Obj("EnemyTakeDown", parent: bossObj);
            // The take-down reacts to objects tagged player or player_area and plays
            // take_down_player on its parent.
            takeDown.Add<EnemyTakeDown>().Set("ParentObj", bossObj).Set("TAG_1", "player").Set("TAG_2", "player_area")
                .Set("ENEMY_ANIM_STATE", "take_down_player");
            // The room script gets the boss, its spawn point and its checkpoint by field name.
            World.Obj("BossRoom").Add<Sable_Avenue_Boss_room>().Set("BOSS_CHASE_NEON", boss).Set("spawn_pt_01", spawnPt).Set("chk_pt_01", bossCheck);
        });
        Host.Frame();
    }

    [Fact]
    public void BossRoom_BossStalksPushesAndGrabsThePlayer_AndIsBackAtItsSpawnOnRespawn()
    {
        BuildBossRoom();
        boss.anim.Play("stalk");
        Host.Seconds(1f);
        // 10 − 3 × 1 = 7 means the boss stalks to the left; the range allows for step rounding.
        Assert.InRange(boss.transform.position.x, 6.9f, 7.1f);

        // With the boss facing left by default, the barrier pushes the player left.
        barrier.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(s.body.velocity.x < 0);

        takeDown.Touch(s.playerObj, "OnTriggerStay2D");
        // The take-down kills the player at once; on the next frame both the boss and the player
        // play their take-down states.
        Assert.False(Player.PLAYER_ALIVE);
        Host.Frame();
        Assert.Equal("take_down_player", boss.anim.State());
        Assert.Equal("Huru_death_by_Neon", s.anim.State());
        // pinned 2 below the bone in the physics step, then moved by its own velocity in that step
        Vector3 bone = boss.attachBone.transform.position, p = s.playerObj.transform.position;
        Assert.True(Mathf.Abs(p.x - bone.x) < 0.5f && Mathf.Abs(p.y - (bone.y - 2)) < 0.5f);
        // The grabbed player is turned to face right.
        Assert.True(s.player.facingRight);

        // Waits for the room to raise the respawn flag, then one frame for the boss to be moved
        // back.
        Assert.True(Host.RunUntil(() => GlobalVars.RESPAWN_ENEMIES, 15f));
        Host.Frame();
        Assert.Equal(10f, boss.transform.position.x, 3);
        // After the respawn the boss no longer holds the player.
        Assert.False(boss.ATTACH_PLAYER_TO_GRAPPLE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossRoom_CheckpointReached_RespawnPutsTheBossThere()
    {
        BuildBossRoom();
        // Once the checkpoint is reached, respawn puts the boss at its x of 30 instead of at the
        // spawn point.
        bossCheck.CHECK_POINT_REACHED = true;
        Respawn(0.1f);
        Assert.Equal(30f, boss.transform.position.x, 3);
    }

    [Fact]
    public void BarrierFront_BossFacingRight_PushesThePlayerRight_AndTakeDownSkipsADeadPlayer()
    {
        BuildBossRoom();
        boss.FACING_RIGHT = true;
        barrier.Touch(s.playerObj, "OnTriggerStay2D");
        // Facing right, the barrier pushes the player right instead.
        Assert.True(s.body.velocity.x > 0);

        // With no health left, the take-down neither plays its animation nor grabs the player.
        Player.player_health = 0;
        takeDown.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.NotEqual("take_down_player", boss.anim.State());
        Assert.False(boss.ATTACH_PLAYER_TO_GRAPPLE);
    }

    // ---------------- Sable_Cyber_Labs_A ----------------
    Sable_Cyber_Labs_A lab; SentientEnemy labEnemy01, labEnemy02, labEnemy03; LockedDoor door02; Popups desktop;
    DataPad pad; CheckPoint labCheck00, labCheck01; FireWall labWall; GameObject labCutscene, emoteArea;

    void BuildLab(bool saved = false)
    {
        Build(st =>
        {
            // Set inside the load, so the lab reads the save flag in its own start-up.
            GameManager.SAVE_LOCATION_CYBER_LAB_A_01 = saved;
            labEnemy01 = Enemy("enemy_01");
            labEnemy02 = Enemy("enemy_02");
            // Starts hidden; downing enemy_02 brings it in.
            labEnemy03 = Enemy("enemy_03", active: false);
            door02 = Door("DOOR_02");
            labWall = Wall();
            var deskObj = World.Obj("desktop");
            deskObj.Anim("popup_idle:popup_idle", "popup_mr_botbot_YES", "popup_standby");
            desktop = deskObj.Add<Popups>();
            // Marks this popup as the desktop device the lab script checks.
            desktop.POPUP_DESKTOP = true;
            desktop.Set("Vid", World.Obj("Vid", parent: deskObj, active: false)).Set("childObj", World.Obj("child", parent: deskObj))
                .Set("channel_00", World.Channel(deskObj, "pop_00"));
            pad = World.Obj("DataPad").Add<DataPad>();
            labCheck00 = Check("check_point_00", 20);
            labCheck01 = Check("check_point_01", 40);
            labCutscene = World.Obj("cutscene");
            var note = World.Obj("noteWorthy");
            // A template placed far off; the clue spawned from it appears 8 left of the player.
            note.transform.position = new Vector3(500, 500, 0);
            lab = World.Obj("Sable_Cyber_Labs_A").Add<Sable_Cyber_Labs_A>();
            lab.Set("player", st.player).Set("enemy_01", labEnemy01).Set("enemy_02", labEnemy02).Set("enemy_03", labEnemy03)
                .Set("enemy_OBJ_01", labEnemy01.gameObject).Set("enemy_OBJ_03", labEnemy03.gameObject).Set("fireWall", labWall)
                .Set("DOOR_02", door02).Set("SPIRIT_DEKTOP_DEVICE_01", desktop).Set("DATA_PAD_01", pad)
                .Set("check_point_00", labCheck00).Set("check_point_01", labCheck01).Set("cutscene", labCutscene)
                .Set("noteWorthy", note).Set("globalAudio", st.audio);
            // A child of the player tagged emote_area, which the desktop reacts to.
            emoteArea = World.Obj("emote_area", "emote_area", st.playerObj);
        });
        Host.Frame();
    }

    [Fact]
    public void CyberLab_EnemyDownOpensTheDoor_DesktopVideoGivesDataPadSaveAndClue()
    {
        BuildLab();
        labEnemy02.EnemyKO();
        // One frame after the KO: door 02 is unlocked and open, and enemy_03 is shown evading.
        Host.Frame();
        Assert.False(door02.LOCKED);
        Assert.Equal("Door_open", door02.doorAnim.State());
        Assert.True(labEnemy03.gameObject.activeSelf);
        Assert.Equal("evade", labEnemy03.enemyAnim.State());

        desktop.anim.Play("popup_idle");
        // The desktop answers only when the respect emote is set and the emote area is touching
        // it.
        GlobalVars.EMOTE_RESPECT = true;
        desktop.gameObject.Touch(emoteArea, "OnTriggerStay2D");
        Host.Seconds(0.2f);
        Assert.Equal("popup_mr_botbot_YES", desktop.anim.State());
        // ShowVideo is called by name; it activates the data pad, sets the save flag, spawns the
        // clue and plays the clue sound on channel four.
        desktop.Call("ShowVideo");
        Host.Frame();
        Assert.True(pad.ACTIVE);
        Assert.True(GameManager.SAVE_LOCATION_CYBER_LAB_A_01);
        var clue = Clone("noteWorthy");
        Assert.NotNull(clue);
        // Precision 1: the clue is 8 to the left of the player's x.
        Assert.Equal(s.playerObj.transform.position.x - 8, clue.transform.position.x, 1);
        Assert.Equal(s.audio.ac_event_clue, s.audio.sn_channel_04.clip);
        Assert.True(s.audio.sn_channel_04.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CyberLab_ReturnWithTheSaveFlag_RestoresTheDataPadAndGivesNoSecondClue()
    {
        BuildLab(saved: true);
        // With the save flag already set, the pad is active from the start and ShowVideo spawns no
        // second clue.
        Assert.True(pad.ACTIVE);
        desktop.Call("ShowVideo");
        Host.Frame();
        Assert.Null(Clone("noteWorthy"));
    }

    [Fact]
    public void CyberLab_RespawnAtTheFirstCheckpoint_MovesThePlayer_ThenSwitchesTheFireWallOff()
    {
        BuildLab();
        // Checkpoint 00 at x 20 is reached and enemy_03 is shown, so the respawn can be seen to
        // hide it again.
        labCheck00.CHECK_POINT_REACHED = true;
        labEnemy03.gameObject.SetActive(true);
        Respawn(0.1f);
        Assert.Equal(20f, s.playerObj.transform.position.x, 3);
        Assert.True(pad.ACTIVE);
        Assert.True(GameManager.SAVE_LOCATION_CYBER_LAB_A_01);
        Assert.False(labEnemy03.gameObject.activeSelf);
        // 1.5 s after the respawn the fire wall is switched off, and enemy_01 and the cutscene are
        // hidden.
        Host.Seconds(1.5f);
        Assert.True(labWall.DEACTIVATED);
        Assert.False(labWall.barrier.activeSelf);
        Assert.False(labEnemy01.gameObject.activeSelf || labCutscene.activeSelf);
    }

    [Fact]
    public void CyberLab_RespawnAtTheSecondCheckpointOnly_GoesThere_WithNoCheckpointStaysPut()
    {
        BuildLab();
        s.playerObj.transform.position = new Vector3(5, 0, 0);
        // Kinematic so gravity leaves the player at x 5 between the two respawns.
        s.body.isKinematic = true;
        Respawn(0.1f);
        // With no checkpoint reached, respawn leaves the player where they were.
        Assert.Equal(5f, s.playerObj.transform.position.x, 3);
        // Cleared so the next Respawn raises the flag from false again.
        GlobalVars.RESPAWN_ENEMIES = false;
        labCheck01.CHECK_POINT_REACHED = true;
        Respawn(0.1f);
        // Only checkpoint 01 is reached, so respawn puts the player at its x of 40.
        Assert.Equal(40f, s.playerObj.transform.position.x, 3);
    }

    // ---------------- Sable_Underground_labs_A ----------------
    Conduit conduit; GameObject conduitArea, key, assassin, audioPlay, cutscene01, cutsceneDoor; LockedDoor undDoor; FireWall undWall; CheckPoint undCheck;

    void BuildUnderground(bool saved = false)
    {
        Build(st =>
        {
            // Set inside the load, so the lab reads it at start-up.
            GameManager.SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01 = saved;
            World.Obj("tendril_hold_area", "tendril_hold_area", st.playerObj);
            var conduitObj = World.Obj("Conduit_A");
            conduitObj.Anim("Conduit_idle_loop", "Conduit_idle_engaged");
            conduit = conduitObj.Add<Conduit>();
            // The conduit, the key and the door all use type "A".
            conduit.CONDUIT_TYPE = "A";
            conduit.channel_01 = World.Channel(conduitObj, "c_01");
            conduit.channel_02 = World.Channel(conduitObj, "c_02");
            conduitArea = World.Obj("ConduitArea", parent: conduitObj);
            conduitArea.Add<ConduitArea>().Set("conduitParent", conduit);
            key = World.Obj("DNA_key_A", "KEY");
            key.Anim("key_idle:off", "key_active");
            // Kinematic so the key stays put until it touches the conduit area.
            key.Add<Rigidbody2D>().isKinematic = true;
            key.Add<MeshRenderer>();
            key.Add<KeyObject>().KEY_TYPE = "A";
            undDoor = Door("Door_A", type: "A");
            undWall = Wall();
            undCheck = Check("check_point_00", 20);
            assassin = World.Obj("d_assasin_enemy_02");
            audioPlay = World.Obj("audio_play_01", active: false);
            cutscene01 = World.Obj("cutscene_01");
            cutsceneDoor = World.Obj("cutscene_door", active: false);
            World.Obj("Sable_Underground_labs_A").Add<Sable_Underground_labs_A>().Set("player", st.player).Set("conduit_A", conduit)
                .Set("DNA_key_OBJ_A", key).Set("Door_A", undDoor).Set("d_assasin_enemy_02", assassin).Set("FireWall_OBJ_01", undWall)
                .Set("cutscene_01", cutscene01).Set("audio_play_01", audioPlay).Set("cutscene_door", cutsceneDoor)
                .Set("check_point_00", undCheck).Set("check_point_lasers", Check("check_point_lasers", 60));
        });
        Host.Frame();
    }

    [Fact]
    public void UndergroundLab_KeyInTheConduit_UnlocksTheDoor_DropsTheFireWall_SetsTheSaveFlag()
    {
        BuildUnderground();
        // The key is put in its idle state, tagged "off", before it meets the conduit area.
        key.GetComponent<KeyObject>().keyAnim.Play("key_idle");
        // The key staying in the conduit area sets KEY_INSERTED at once.
        conduitArea.Touch(key, "OnTriggerStay2D");
        Assert.True(conduit.KEY_INSERTED);
        // By 0.1 s the save flag is set, the door unlocked, the key hidden, the wall switched off,
        // the checkpoint active, the audio and door cutscene shown, and the player faces left.
        Host.Seconds(0.1f);
        Assert.True(GameManager.SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01);
        Assert.False(undDoor.LOCKED);
        Assert.False(key.activeSelf);
        Assert.True(undWall.DEACTIVATED);
        Assert.False(undWall.barrier.activeSelf);
        Assert.True(undCheck.ACTIVE);
        Assert.True(audioPlay.activeSelf && cutsceneDoor.activeSelf);
        Assert.False(s.player.facingRight);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UndergroundLab_ReturnWithTheSaveFlag_RestoresTheUnlockedRoomFacingRight()
    {
        // With the save flag set, the room starts unlocked: key inserted, wall off, checkpoint
        // active, key and cutscenes hidden, player facing right.
        BuildUnderground(saved: true);
        Assert.True(undCheck.ACTIVE && conduit.KEY_INSERTED && undWall.DEACTIVATED);
        Assert.False(undDoor.LOCKED);
        Assert.False(key.activeSelf || cutscene01.activeSelf || cutsceneDoor.activeSelf);
        Assert.True(s.player.facingRight);
        Host.Frame();
        // After a frame the audio object stays hidden.
        Assert.False(audioPlay.activeSelf);
    }

    [Fact]
    public void UndergroundLab_RespawnAfterTheKey_ReShowsTheAssassin_KeepsTheRoomUnlocked()
    {
        BuildUnderground();
        // The key is marked inserted directly, without touching the conduit area.
        conduit.KEY_INSERTED = true;
        Host.Frame();
        assassin.SetActive(false);
        // A half-second respawn shows the assassin again and hides the audio, while the key and
        // the wall keep their state.
        Respawn(0.5f);
        Assert.True(assassin.activeSelf);
        Assert.False(audioPlay.activeSelf);
        Assert.True(conduit.KEY_INSERTED);
        Assert.True(undWall.DEACTIVATED);
    }

    // ---------------- WinterStreet ----------------
    WinterStreet street; SentientEnemy[] wave1; SentientEnemy enemy06; GameObject wave1Obj, wave2Obj, capsule, capsulePos, camPoint1;

    void BuildStreet()
    {
        Build(st =>
        {
            wave1Obj = World.Obj("enemy_wave_01");
            // Five enemies, enemy_01 to enemy_05, all children of the wave-one object.
            wave1 = Enumerable.Range(1, 5).Select(i => Enemy("enemy_0" + i, wave1Obj)).ToArray();
            wave2Obj = World.Obj("enemy_wave_02");
            enemy06 = Enemy("enemy_06", wave2Obj);
            capsule = World.Obj("Capsule", active: false);
            capsulePos = World.Obj("CapsulePos");
            // The capsule is expected at this point's x of 12 when it is shown.
            capsulePos.transform.position = new Vector3(12, 3, 0);
            // Tagged so the camera can be pointed at it; its transform is compared with the camera
            // target.
            camPoint1 = World.Obj("cam_point_01", "cam_point_01");
            World.Obj("cam_point_02", "cam_point_02");
            street = World.Obj("winterStreet").Add<WinterStreet>();
            street.Set("CapsuleOBJ", capsule).Set("CapsuleOBJPOS", capsulePos).Set("wScreen", World.Obj("wScreen"))
                .Set("enemy_wave_01", wave1Obj).Set("enemy_wave_02", wave2Obj).Set("enemy_06", enemy06).Set("globalAudio", st.audio);
            // Each wave-one enemy goes into the street's field of the same name.
            for (int i = 0; i < 5; i++) street.Set("enemy_0" + (i + 1), wave1[i]);
        });
        Host.Frame();
    }

    [Fact]
    public void WinterStreet_WaveOneDownBringsWaveTwo_EnemySixDownShowsTheCapsule()
    {
        BuildStreet();
        // Wave two starts hidden.
        Assert.False(wave2Obj.activeSelf);
        foreach (var e in wave1) e.EnemyKO();
        // 2.1 s after all five KOs the wScreen clone exists but wave two is still hidden; it is
        // shown by 2.25 s with enemy_06 alerted, the camera follows cam_point_01 by 2.35 s and is
        // back on the player by 6.35 s.
        Host.Seconds(2.1f);
        Assert.NotNull(Clone("wScreen"));
        Assert.False(wave2Obj.activeSelf);
        Host.Seconds(0.15f);
        Assert.True(wave2Obj.activeSelf);
        Assert.True(enemy06.ALERTED_ENEMY);
        Host.Seconds(0.1f);
        Assert.Same(camPoint1.transform, CamTarget());
        Host.Seconds(4f);
        Assert.Same(s.playerObj.transform, CamTarget());

        enemy06.EnemyKO();
        // Downing enemy_06 shows the capsule at x 12, sets CASE_PROGRESS_02 to 2, points the
        // camera at cam_point_02 and plays ac_good_move on channel 01.
        Assert.True(Host.RunUntil(() => capsule.activeSelf, 0.1f));
        Assert.Equal(12f, capsule.transform.position.x, 3);
        Assert.Equal(2, GameManager.CASE_PROGRESS_02);
        Assert.Equal("cam_point_02", CamTarget().name);
        Assert.Equal(s.audio.ac_good_move, s.audio.sn_channel_01.clip);
        Assert.True(Host.RunUntil(() => !wave1Obj.activeSelf && !wave2Obj.activeSelf, 0.05f)); // at the next physics step
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void WinterStreet_FriendsCountAsDefeats_BringWaveTwo()
    {
        BuildStreet();
        // Three downed and two befriended enemies together bring wave two within 2.5 s.
        for (int i = 0; i < 3; i++) wave1[i].EnemyKO();
        wave1[3].MIND_STATE_FRIENDLY = wave1[4].MIND_STATE_FRIENDLY = true;
        Host.Seconds(2.5f);
        Assert.True(wave2Obj.activeSelf);
    }

    [Fact]
    public void WinterStreet_RespawnBeforeWaveTwo_CancelsIt()
    {
        BuildStreet();
        foreach (var e in wave1) e.EnemyKO();
        Host.Seconds(1f);
        // Each enemy is reset one second after the KOs, before wave two is due; the respawn that
        // follows cancels the pending wave and screen.
        foreach (var e in wave1) e.respawn();
        Respawn(3f);
        Assert.False(wave2Obj.activeSelf);
        Assert.Null(Clone("wScreen"));
    }

    // ---------------- NLC_Plaza ----------------
    SentientEnemy leader; GameObject setup, good, posA, caseO1, caseO2Inv, savePoint, safeLoot, item; LockedDoor plazaDoor;

    void BuildPlaza()
    {
        Build(st =>
        {
            leader = Enemy("gang_leader");
            setup = World.Obj("CutsceneSetup", active: false);
            good = World.Obj("CutsceneGood", active: false);
            posA = World.Obj("position_A");
            // Position A at x −7 receives the player and position B at x −3 the leader when the
            // setup cutscene starts.
            posA.transform.position = new Vector3(-7, 0, 0);
            var posB = World.Obj("position_B");
            posB.transform.position = new Vector3(-3, 0, 0);
            plazaDoor = Door("door");
            caseO1 = World.Obj("case_O1");
            caseO2Inv = World.Obj("case_O2_inv", active: false);
            savePoint = World.Obj("case_O2_save_point", active: false);
            safeLoot = World.Obj("loot_in_safe", active: false);
            item = World.Obj("item_obj", active: false);
            var plaza = World.Obj("NLC_Plaza").Add<NLC_Plaza>();
            plaza.Set("CutsceneSetup", setup).Set("CutsceneGood", good).Set("CutsceneBad", World.Obj("CutsceneBad", active: false))
                .Set("gangLeader", leader).Set("wScreen", World.Obj("wScreen")).Set("position_A", posA).Set("position_B", posB);
            plaza.door = plazaDoor; plaza.case_O1 = caseO1; plaza.case_O2_inv = caseO2Inv; plaza.case_O2_save_point = savePoint;
            plaza.loot_in_safe = safeLoot; plaza.item_obj = item;
        });
        Host.Frame();
    }

    [Fact]
    public void NLCPlaza_CaseProgressOpensTheSafe_GangLeaderDownStartsTheSetupCutscene()
    {
        BuildPlaza();
        // The inventory case starts hidden but is shown after the first frame.
        Assert.True(caseO2Inv.activeSelf);
        GameManager.CASE_PROGRESS_01 = 1;
        GameManager.CASE_PROGRESS_02 = 1;
        // With both case-progress values at 1, the next frame unlocks the door, hides case_O1 and
        // shows the safe loot and the item.
        Host.Frame();
        Assert.False(plazaDoor.LOCKED);
        Assert.False(caseO1.activeSelf);
        Assert.True(safeLoot.activeSelf && item.activeSelf);

        leader.EnemyKO();
        // One frame after the leader's KO: the setup cutscene is shown, wScreen is cloned, and
        // player and leader are moved to positions A and B.
        Host.Frame();
        Assert.True(setup.activeSelf);
        Assert.NotNull(Clone("wScreen"));
        Assert.Equal(-7f, s.playerObj.transform.position.x, 1);
        Assert.Equal(-3f, leader.transform.position.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NLCPlaza_BefriendedLeaderStartsTheSetup_RespawnReArmsItOnlyBeforeCaseOne()
    {
        BuildPlaza();
        leader.MIND_STATE_FRIENDLY = true;
        // A befriended leader starts the setup cutscene just as a downed one does.
        Host.Frame();
        Assert.True(setup.activeSelf);
        Respawn(0.1f);
        // Cleared after the respawn so the following frame runs without it; the setup is shown
        // again while CASE_PROGRESS_01 is 0.
        GlobalVars.RESPAWN_ENEMIES = false;
        Host.Frame();
        Assert.True(setup.activeSelf);

        GameManager.CASE_PROGRESS_01 = 1;
        Respawn(0.1f);
        GlobalVars.RESPAWN_ENEMIES = false;
        Host.Frame();
        // With CASE_PROGRESS_01 at 1, the setup stays hidden after the respawn.
        Assert.False(setup.activeSelf);
    }

    [Fact]
    public void NLCPlaza_DeadLeaderStartsTheGoodCutscene_CaseTwoDoneShowsTheSavePoint()
    {
        BuildPlaza();
        leader.EnemyDead();
        // A dead leader together with CASE_PROGRESS_02 at 3 shows the good cutscene instead of the
        // setup, shows the save point and hides the item.
        GameManager.CASE_PROGRESS_02 = 3;
        item.SetActive(true);
        Host.Frame();
        Assert.True(good.activeSelf);
        Assert.False(setup.activeSelf);
        Assert.True(savePoint.activeSelf);
        Assert.False(item.activeSelf);
    }
}

/// <summary>
/// Each test builds one trigger of a given kind through Build&lt;T&gt;, touches it with the player,
/// the player's area, a chaser or an untagged object, and checks what it changes, whether a second
/// touch repeats it, and how RESPAWN_ENEMIES resets or re-arms it.
/// </summary>
public class TriggerTests
{
    /// <summary>
    /// Reassigned by every Build, from the stage that StageEventTests.Build returns.
    /// </summary>
    static Stage s;
    GameObject area;

    /// <summary>One trigger of the given kind in a stage, with the player's area child ("player_area").</summary>
    T Build<T>(Action<T> setup) where T : MonoBehaviour, new()
    {
        // Filled in by the callback, which runs inside the scene load, so the setup delegate sets
        // the trigger's fields before its Awake.
        T trigger = null;
        s = StageEventTests.Build(st =>
        {
            area = World.Obj("player_area", "player_area", st.playerObj);
            trigger = World.Obj(typeof(T).Name).Add<T>();
            setup(trigger);
        });
        // One frame so the trigger and the stage have started before the test touches anything.
        Host.Frame();
        return trigger;
    }

    static void Respawn()
    {
        GlobalVars.RESPAWN_ENEMIES = true;
        // Half a second is enough in every test here for the triggers to handle the respawn flag.
        Host.Seconds(0.5f);
    }

    [Fact]
    public void TriggerAnims_ShowsAndAnimatesItsObject_PlaysItsSound_MovesAnObject_OnceUntilRespawn()
    {
        GameObject target = null, mover = null, here = null; Animator anim = null; AudioSource ch = null;
        var trigger = Build<TriggerAnims>(t =>
        {
            // Starts hidden; the trigger itself is expected to show it.
            target = World.Obj("prop", active: false);
            anim = World.Obj("prop_body", parent: target).Anim("prop_idle", "prop_fall", "prop_reset");
            mover = World.Obj("npc");
            here = World.Obj("move_here");
            here.transform.position = new Vector3(9, 0, 0);
            ch = World.Channel(t.gameObject, "ch_00");
            t.ACTIVE = true;
            t.Channel_00 = ch;
            // Configures, by field name, the animation to play, the object to move and its
            // destination, the sound, and the state to return to on respawn.
            t.Set("triggerObj", target).Set("PLAY_ANIM", "prop_fall").Set("MOVE_GAME_OBJECT_HERE", true).Set("move_here", here)
                .Set("objectToMove", mover).Set("PLAY_SOUND_ONE", true).Set("PLAY_SOUND_01", new AudioClip("creak"))
                .Set("RESPAWN_GAME_OBJECT_ANIMATION", true).Set("RESPAWN_ANIMATION_STATE", "prop_reset");
        });
        // Touching with the player shows the target at once; the animation and sound follow on the
        // next frame.
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(target.activeSelf);
        Host.Frame();
        Assert.Equal("prop_fall", anim.State());
        Assert.True(ch.isPlaying);
        Assert.Equal("creak", ch.clip.name);
        Host.Seconds(1.1f);
        // About a second later the npc is at the destination's x of 9.
        Assert.Equal(9f, mover.transform.position.x, 3);

        // The animator is reset by hand so that a second touch can be seen to have no effect: the
        // trigger fires once until respawn.
        anim.Play("prop_idle");
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("prop_idle", anim.State());

        // Respawn hides the target again and re-arms the trigger, so the next touch repeats the
        // whole sequence.
        Respawn();
        Assert.False(target.activeSelf);
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(target.activeSelf);
        Host.Frame();
        Assert.Equal("prop_fall", anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TriggerAnimNoRespawn_KeepsItsObjectThroughRespawn_AndReArms()
    {
        GameObject target = null; Animator anim = null;
        var trigger = Build<TriggerAnimNoRespawn>(t =>
        {
            target = World.Obj("prop", active: false);
            anim = World.Obj("prop_body", parent: target).Anim("prop_idle", "prop_fall");
            // No respawn state is given: this kind leaves its object as it is.
            t.Set("ACTIVE", true).Set("triggerObj", target).Set("PLAY_ANIM", "prop_fall");
        });
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(target.activeSelf);
        Host.Frame();
        Assert.Equal("prop_fall", anim.State());
        anim.Play("prop_idle");
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("prop_idle", anim.State());

        // Through respawn the target stays shown and the animator keeps the state set by hand, yet
        // the trigger is re-armed.
        Respawn();
        Assert.True(target.activeSelf);
        Assert.Equal("prop_idle", anim.State());
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("prop_fall", anim.State());
    }

    [Fact]
    public void TriggerNPC_TheChaserPlaysTheNPCsAnimationAndMovesItHere_RespawnResetsIt()
    {
        GameObject npc = null;
        var trigger = Build<Trigger_NPC>(t =>
        {
            // Its position is where the npc is moved: the test then expects the npc at x 4.
            t.transform.position = new Vector3(4, 1, 0);
            npc = World.Obj("npc");
            npc.Anim("npc_idle", "npc_scream");
            t.ACTIVE = true;
            t.Set("triggerObj", npc).Set("PLAY_ANIM", "npc_scream").Set("MOVE_GAME_OBJECT_HERE", true)
                .Set("RESPAWN_GAME_OBJECT_ANIMATION", true).Set("RESPAWN_ANIMATION_STATE", "npc_idle");
        });
        // Created after the build, tagged enemy_chaser; this trigger reacts to that tag rather
        // than to the player.
        var chaser = World.Obj("NeonHeart", "enemy_chaser");
        trigger.gameObject.Touch(chaser, "OnTriggerStay2D");
        Host.Frame();
        var anim = npc.GetComponent<Animator>();
        Assert.Equal("npc_scream", anim.State());
        Assert.Equal(4f, npc.transform.position.x, 3);

        // Respawn returns the npc's animator to npc_idle and re-arms the trigger for the chaser.
        Respawn();
        Assert.Equal("npc_idle", anim.State());
        trigger.gameObject.Touch(chaser, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("npc_scream", anim.State());
    }

    [Fact]
    public void TriggerHide_HidesOrWithInvertShowsItsObjects_RespawnRestoresThem()
    {
        // One trigger hides Object_01; a second one, with INVERT set, shows Object_02 instead.
        GameObject wall = null, ghost = null; TriggerHide invert = null;
        var hide = Build<TriggerHide>(t =>
        {
            wall = World.Obj("wall_front");
            ghost = World.Obj("ghost", active: false);
            t.Object_01 = wall;
            invert = World.Obj("TriggerHideInvert").Add<TriggerHide>();
            invert.INVERT = true;
            invert.Object_02 = ghost;
        });
        hide.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        invert.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.False(wall.activeSelf);
        Assert.True(ghost.activeSelf);

        // Respawn undoes both: the hidden wall is shown again and the shown ghost is hidden.
        Respawn();
        Assert.True(wall.activeSelf);
        Assert.False(ghost.activeSelf);
    }

    [Fact]
    public void TriggerEnemy_AlertsItsEnemiesOnce_RespawnReArms()
    {
        SentientEnemy a = null, b = null;
        var trigger = Build<TriggerEnemy>(t =>
        {
            a = StageEventTests.Enemy("enemy_a");
            b = StageEventTests.Enemy("enemy_b");
            // Both start neutral so that the change to hostile is seen.
            a.MIND_STATE_NEUTRAL = b.MIND_STATE_NEUTRAL = true;
            t.Set("enemy_01", a).Set("enemy_03", b).Set("MIND_STATE_HOSTILE", true);
        });
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(a.MIND_STATE_HOSTILE && b.MIND_STATE_HOSTILE);
        // Alerting also sets the first enemy's TEAM to "B".
        Assert.Equal("B", a.TEAM);

        // Cleared by hand; the second touch leaves it cleared because the trigger has already
        // fired.
        a.MIND_STATE_HOSTILE = false;
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.False(a.MIND_STATE_HOSTILE);

        Respawn();
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(a.MIND_STATE_HOSTILE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TriggerEnemy_FriendlyZone_BefriendsItsEnemies()
    {
        SentientEnemy a = null;
        var trigger = Build<TriggerEnemy>(t =>
        {
            a = StageEventTests.Enemy("enemy_a");
            // A friendly zone befriends its enemy and does not make it hostile.
            t.Set("enemy_02", a).Set("MIND_STATE_FRIENDLY", true);
        });
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(a.MIND_STATE_FRIENDLY);
        Assert.False(a.MIND_STATE_HOSTILE);
    }

    [Fact]
    public void Trigger_MarksTheLoadOnThePlayersArea_RespawnClearsIt()
    {
        var trigger = Build<Trigger>(t => { });
        // Touch is given no message name here; the player's area sets the private DO_LOAD flag,
        // read back by field name.
        trigger.gameObject.Touch(area);
        Assert.True((bool)trigger.Get("DO_LOAD"));
        Respawn();
        Assert.False((bool)trigger.Get("DO_LOAD"));
    }

    [Fact]
    public void Ranger_TurnsTowardThePlayersFacingOnceThePlayerIsNear()
    {
        var ranger = Build<Ranger>(t =>
        {
            t.target = World.Obj("ranger_target").transform;
            // The target lies to the right of the origin at x 3.
            t.target.position = new Vector3(3, 0, 0);
        });
        Host.Frame();
        // Before the player is in range the y rotation stays at 0.
        Assert.Equal(0f, ranger.transform.rotation.eulerAngles.y, 3);
        ranger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        // With the player near, the ranger turns to 90 on y; after the player flips it turns to
        // 270.
        Assert.Equal(90f, ranger.transform.rotation.eulerAngles.y, 3);
        s.player.FlipPlayer();
        Host.Frame();
        Assert.Equal(270f, ranger.transform.rotation.eulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Triggers_EnteredByAnObjectWithoutTheirTag_DoNothing()
    {
        GameObject prop = null, wall = null;
        var anims = Build<TriggerAnims>(t =>
        {
            prop = World.Obj("prop", active: false);
            t.ACTIVE = true;
            t.Set("triggerObj", prop);
            wall = World.Obj("wall_front");
            World.Obj("TriggerHide").Add<TriggerHide>().Object_01 = wall;
        });
        // An object with no tag: neither trigger may react to it.
        var stranger = World.Obj("crate");
        anims.gameObject.Touch(stranger, "OnTriggerStay2D");
        GameObject.Find("TriggerHide").Touch(stranger, "OnTriggerStay2D");
        Assert.False(prop.activeSelf);
        Assert.True(wall.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
