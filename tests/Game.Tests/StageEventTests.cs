// J27: stage events (Sable_Avenue, the boss room with BossChaseType/BarrierFront/EnemyTakeDown,
// Sable_Cyber_Labs_A, Sable_Underground_labs_A, winterStreet, NLC_Plaza) and the room triggers.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StageEventTests
{
    internal static Stage s;

    /// <summary>The one scene builder of this file: a stage with a CAM_PIT bound (enemies look it up) and the test's objects.</summary>
    internal static Stage Build(Action<Stage> more)
    {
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
        e.enabled = false;
        e.enemyAnim = go.Anim("idle:can_attack", "KO_one:KO", "fall", "evade");
        e.enemyRB = go.Add<Rigidbody2D>();
        e.enemyRB.isKinematic = true;
        e.enemyTran = go.transform;
        go.Add<MeshRenderer>();
        e.enemy_run = go.Add<EnemyRun>();
        e.enemyAudio = go.Add<EnemyAudio>();
        e.enemyAudio.SoundChannels = new[] { World.Channel(go, "e0"), World.Channel(go, "e1"), World.Channel(go, "e2"), World.Channel(go, "e3") };
        return e;
    }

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
        GlobalVars.RESPAWN_ENEMIES = true;
        Host.Seconds(seconds);
    }

    static Transform CamTarget() => (Transform)typeof(CamFollowPlayer).GetField("player", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

    static GameObject Clone(string name) => Host.AllObjects.FirstOrDefault(g => g.name == name + "(Clone)");

    static FireWall Wall()
    {
        var go = World.Obj("FireWall");
        go.Anim("fire_wall_neutral_idle", "fire_wall_FX_pass");
        var wall = go.Add<FireWall>();
        wall.barrier = World.Obj("barrier", parent: go);
        wall.fatalArea = World.Obj("fatalArea", parent: go);
        wall.channel_01 = World.Channel(go, "fw_01");
        wall.channel_02 = World.Channel(go, "fw_02");
        return wall;
    }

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
            avenue.Set("cutscene", cutscene).Set("jack_01", jack).Set("tutorial_plugging_in", tutorial)
                .Set("enemyObj_01", enemy01.gameObject).Set("enemyAnim_01", enemy01.enemyAnim).Set("enemyObj_02", enemy02)
                .Set("enemyObj_x_01", enemyX).Set("wave_02", wave02).Set("wave_02_enemy_01", w1).Set("wave_02_enemy_02", w2)
                .Set("Ivestigation_door", invDoor);
            avenue.DOOR_A = doorA;
            avenue.DOOR_LOCKED_A = true;
            ambush = World.Obj("Trigger_Ambush_01").Add<Trigger_Ambush_01>().Set("stage_manager_OBJ", avenue);
            playerArea = World.Obj("player_area", "player_area", st.playerObj);
        });
        Host.Frame();
    }

    [Fact]
    public void SableAvenue_GangsterDownOpensDoorA_WaveTwoDownActivatesTheJack()
    {
        BuildAvenue();
        Assert.True(cutscene.activeSelf);

        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(enemy02.activeSelf);
        Assert.True(GlobalVars.HOSTILITY);

        Sable_Avenue.NBGangsterCutscene = gangster;
        gangster.EnemyKO();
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
        Host.Frame();
        Assert.True(jack.ACTIVE);
        Assert.True(tutorial.activeSelf);
        Assert.False(GlobalVars.HOSTILITY);
        Assert.True(SoundMixer.FADE_OUT_CHANNEL_00 && SoundMixer.FADE_OUT_CHANNEL_01 && SoundMixer.FADE_OUT_CHANNEL_02);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SableAvenue_WaveTwoDownWhileEnemyOneIsHidden_StillActivatesTheJack()
    {
        BuildAvenue();
        w1.EnemyKO();
        w2.EnemyKO();
        Host.Frame();
        Assert.True(jack.ACTIVE);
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
        jack.ACTIVE = false;
        GlobalVars.HOSTILITY = true;
        Host.Seconds(6f);
        Assert.True(jack.ACTIVE);
        Assert.False(GlobalVars.HOSTILITY);
        jack.ACTIVE = false;
        Host.Seconds(7f);
        Assert.False(jack.ACTIVE);
    }

    [Fact]
    public void SableAvenue_RespawnLocksDoorA_HidesTheEnemies_AndReArmsTheAmbush()
    {
        BuildAvenue();
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        avenue.UlockDoorA();
        Host.Seconds(7f);
        enemy02.SetActive(false);
        ambush.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.False(enemy02.activeSelf);

        Respawn(1.5f);
        Assert.True(avenue.DOOR_LOCKED_A);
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
            var fade = World.Obj("FadeToBlack").Add<FadeToBlack>();
            fade.screen = World.Obj("black_screen", parent: fade.gameObject);
            fade.screenAnim = fade.screen.Anim("black_screen_fade_in", "black_screen_fade_out");
            spawnPt = World.Obj("spawn_pt_01");
            spawnPt.transform.position = new Vector3(10, 0, 0);
            bossCheck = Check("chk_pt_01", 30);
            var bossObj = World.Obj("NeonHeart", "enemy_chaser");
            bossObj.transform.position = spawnPt.transform.position;
            bossObj.Add<Rigidbody2D>().isKinematic = true;
            bossObj.Anim("roaring:roaring", "stalk:stalk", "take_down_player:take_down_player");
            boss = bossObj.Add<BossChaseType>();
            boss.stalk_speed = 3;
            boss.attachBone = World.Obj("attachBone", parent: bossObj);
            boss.attachBone.transform.localPosition = new Vector3(-1, 5, 0);
            barrier = World.Obj("BarrierFront", parent: bossObj);
            barrier.Add<BarrierFront>().Parent = boss;
            takeDown = World.Obj("EnemyTakeDown", parent: bossObj);
            takeDown.Add<EnemyTakeDown>().Set("ParentObj", bossObj).Set("TAG_1", "player").Set("TAG_2", "player_area")
                .Set("ENEMY_ANIM_STATE", "take_down_player");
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
        Assert.InRange(boss.transform.position.x, 6.9f, 7.1f);

        barrier.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(s.body.velocity.x < 0);

        takeDown.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("take_down_player", boss.anim.State());
        Assert.Equal("Huru_death_by_Neon", s.anim.State());
        Assert.False(Player.PLAYER_ALIVE);
        Host.Frame();
        // pinned 2 below the bone in the physics step, then moved by its own velocity in that step
        Vector3 bone = boss.attachBone.transform.position, p = s.playerObj.transform.position;
        Assert.True(Mathf.Abs(p.x - bone.x) < 0.5f && Mathf.Abs(p.y - (bone.y - 2)) < 0.5f);
        Assert.True(s.player.facingRight);

        Assert.True(Host.RunUntil(() => GlobalVars.RESPAWN_ENEMIES, 15f));
        Host.Frame();
        Assert.Equal(10f, boss.transform.position.x, 3);
        Assert.False(boss.ATTACH_PLAYER_TO_GRAPPLE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BossRoom_CheckpointReached_RespawnPutsTheBossThere()
    {
        BuildBossRoom();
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
        Assert.True(s.body.velocity.x > 0);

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
            GameManager.SAVE_LOCATION_CYBER_LAB_A_01 = saved;
            labEnemy01 = Enemy("enemy_01");
            labEnemy02 = Enemy("enemy_02");
            labEnemy03 = Enemy("enemy_03", active: false);
            door02 = Door("DOOR_02");
            labWall = Wall();
            var deskObj = World.Obj("desktop");
            deskObj.Anim("popup_idle:popup_idle", "popup_mr_botbot_YES", "popup_standby");
            desktop = deskObj.Add<Popups>();
            desktop.POPUP_DESKTOP = true;
            desktop.Set("Vid", World.Obj("Vid", parent: deskObj, active: false)).Set("childObj", World.Obj("child", parent: deskObj))
                .Set("channel_00", World.Channel(deskObj, "pop_00"));
            pad = World.Obj("DataPad").Add<DataPad>();
            labCheck00 = Check("check_point_00", 20);
            labCheck01 = Check("check_point_01", 40);
            labCutscene = World.Obj("cutscene");
            var note = World.Obj("noteWorthy");
            note.transform.position = new Vector3(500, 500, 0);
            lab = World.Obj("Sable_Cyber_Labs_A").Add<Sable_Cyber_Labs_A>();
            lab.Set("player", st.player).Set("enemy_01", labEnemy01).Set("enemy_02", labEnemy02).Set("enemy_03", labEnemy03)
                .Set("enemy_OBJ_01", labEnemy01.gameObject).Set("enemy_OBJ_03", labEnemy03.gameObject).Set("fireWall", labWall)
                .Set("DOOR_02", door02).Set("SPIRIT_DEKTOP_DEVICE_01", desktop).Set("DATA_PAD_01", pad)
                .Set("check_point_00", labCheck00).Set("check_point_01", labCheck01).Set("cutscene", labCutscene)
                .Set("noteWorthy", note).Set("globalAudio", st.audio);
            emoteArea = World.Obj("emote_area", "emote_area", st.playerObj);
        });
        Host.Frame();
    }

    [Fact]
    public void CyberLab_EnemyDownOpensTheDoor_DesktopVideoGivesDataPadSaveAndClue()
    {
        BuildLab();
        labEnemy02.EnemyKO();
        Host.Frame();
        Assert.False(door02.LOCKED);
        Assert.Equal("Door_open", door02.doorAnim.State());
        Assert.True(labEnemy03.gameObject.activeSelf);
        Assert.Equal("evade", labEnemy03.enemyAnim.State());

        desktop.anim.Play("popup_idle");
        GlobalVars.EMOTE_RESPECT = true;
        desktop.gameObject.Touch(emoteArea, "OnTriggerStay2D");
        Host.Seconds(0.2f);
        Assert.Equal("popup_mr_botbot_YES", desktop.anim.State());
        desktop.Call("ShowVideo");
        Host.Frame();
        Assert.True(pad.ACTIVE);
        Assert.True(GameManager.SAVE_LOCATION_CYBER_LAB_A_01);
        var clue = Clone("noteWorthy");
        Assert.NotNull(clue);
        Assert.Equal(s.playerObj.transform.position.x - 8, clue.transform.position.x, 1);
        Assert.Equal(s.audio.ac_event_clue, s.audio.sn_channel_04.clip);
        Assert.True(s.audio.sn_channel_04.isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CyberLab_ReturnWithTheSaveFlag_RestoresTheDataPadAndGivesNoSecondClue()
    {
        BuildLab(saved: true);
        Assert.True(pad.ACTIVE);
        desktop.Call("ShowVideo");
        Host.Frame();
        Assert.Null(Clone("noteWorthy"));
    }

    [Fact]
    public void CyberLab_RespawnAtTheFirstCheckpoint_MovesThePlayer_ThenSwitchesTheFireWallOff()
    {
        BuildLab();
        labCheck00.CHECK_POINT_REACHED = true;
        labEnemy03.gameObject.SetActive(true);
        Respawn(0.1f);
        Assert.Equal(20f, s.playerObj.transform.position.x, 3);
        Assert.True(pad.ACTIVE);
        Assert.True(GameManager.SAVE_LOCATION_CYBER_LAB_A_01);
        Assert.False(labEnemy03.gameObject.activeSelf);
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
        s.body.isKinematic = true;
        Respawn(0.1f);
        Assert.Equal(5f, s.playerObj.transform.position.x, 3);
        GlobalVars.RESPAWN_ENEMIES = false;
        labCheck01.CHECK_POINT_REACHED = true;
        Respawn(0.1f);
        Assert.Equal(40f, s.playerObj.transform.position.x, 3);
    }
}
