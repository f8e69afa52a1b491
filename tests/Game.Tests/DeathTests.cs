// Damage, death and respawn (Player, GlobalVars, FadeToBlack, HurtPlayer, NeonHurtPlayer, SparkBall,
// Pit, CheckPoint); traps and hazards (Laser, KilledByLaser, FireWall, FireWall_collider_A,
// BreakablePlatform).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathTests
{
    static readonly string[] PlayerStates = { "idle:can_attack", "crawl_idle:crawling", "hit_medium", "death", "death_land",
        "death_hit_air", "death_fall", "evade_2", "warp", "fall" };
    Stage s;
    GameObject playerArea, screen;
    SentientEnemy enemy;

    /// <summary>A stage with the death black screen, the player's hit area and one hostile enemy; `more` adds the test's objects.</summary>
    void Build(Action<Stage> more = null, string playerState = "idle")
    {
        s = Stage.Build(PlayerStates, st =>
        {
            // The hit areas sit below the object that holds PlayerAudio, which HurtPlayer looks up in their parents.
            playerArea = World.Obj("PlayerArea", "player_area", st.playerAudio.gameObject);
            playerArea.Add<BoxCollider2D>();
            st.player.Set("explodePreFab", World.Obj("Explosion", active: false));

            screen = World.Obj("BlackScreen");
            var fade = st.camObj.Add<FadeToBlack>();
            fade.screen = screen;
            fade.screenAnim = screen.Anim("black_screen_fade_in", "black_screen_fade_out");

            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            var e = World.Obj("Enemy", "enemy");
            e.transform.position = new Vector3(20, 0, 0);
            e.Add<Rigidbody2D>().gravityScale = 0;
            e.Add<BoxCollider2D>();
            e.Add<MeshRenderer>();
            e.Anim("idle:can_attack", "idle_hostile", "open_door", "fall");
            enemy = e.Add<SentientEnemy>();
            enemy.Set("soulProbedDadta", World.Obj("SoulData", parent: e));
            enemy.enemy_run = World.Obj("Run", parent: e).Add<EnemyRun>();
            enemy.MIND_STATE_HOSTILE = true;
            enemy.START_ENEMY_FACING_LEFT = true;
            more?.Invoke(st);
        });
        // The states the player's other layers hold.
        s.anim.runtimeAnimatorController.Add("hurt_minor", layer: 1).Add("tendril_default", layer: 4).Add("brain_state_default", layer: 5);
        s.body.bodyType = RigidbodyType2D.Kinematic;
        s.anim.Play(playerState);
        Host.Frame();
    }

    static GameObject At(string name, float x, float y, string tag = "Untagged")
    {
        var go = World.Obj(name, tag);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>Runs until the player is back after a death (the enemies and the room reset 0.3 s before).</summary>
    static void Respawn() => Assert.True(Host.RunUntil(() => Player.PLAYER_ALIVE, 12f));

    [Fact]
    public void KilledByAnEnemyRespawnsAtTheCheckpointWithTheRoomReset()
    {
        HurtPlayer hit = null;
        CheckPoint checkPoint = null;
        Build(st =>
        {
            hit = World.Obj("AttackZone", parent: enemy.gameObject).Add<HurtPlayer>();
            hit.enemy = enemy;
            hit.DEDUCT_HEALTH_OF_PLAYER = true;
            hit.DAMAGE_AMOUNT = 3;
            hit.HIT_BACK_FORCE = 5;
            hit.PLAYER_ANIM_STATE = "hit_medium";
            checkPoint = At("CheckPoint", 10, 5).Add<CheckPoint>();
            checkPoint.ACTIVE = true;
        }, "fall");
        // Hit in the air, the player dies thrown by the hit (a standing player dies in "death").
        s.player.SKIN_HUNTER = GlobalVars.GLOBAL_SKIN = 2;    // in Noir, kept for the next scene
        checkPoint.gameObject.Touch(s.playerObj);
        enemy.transform.position = new Vector3(30, 0, 0);
        hit.gameObject.Touch(playerArea);
        Assert.Equal(-5, s.player.KNOCK_BACK);
        Host.Frame();
        Assert.Equal("death_hit_air", s.anim.State());
        Assert.False(Player.PLAYER_ALIVE);

        // GlobalVars waits the death's 3 s, then FadeToBlack blacks out.
        float died = Time.time;
        Assert.True(Host.RunUntil(() => screen.activeSelf, 4f));
        Assert.InRange(Time.time - died, 2.9f, 3.1f);
        Assert.Equal("black_screen_fade_in", screen.GetComponent<Animator>().State());
        Respawn();
        Assert.Equal(new Vector2(10, 5), (Vector2)s.playerObj.transform.position);
        Assert.Equal(3, Player.player_health);
        Assert.Equal((0, 0), (s.player.SKIN_HUNTER, GlobalVars.GLOBAL_SKIN));    // back in the standard skin
        Assert.Equal(new Vector3(20, 0, 0), enemy.transform.position);
        Host.Frame();
        Assert.Equal("black_screen_fade_out", screen.GetComponent<Animator>().State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyAnActiveCheckPointIsReachedAndTheBossRoomRespawnsThere()
    {
        CheckPoint checkPoint = null;
        GameObject boss = null, pit = null;
        Build(st =>
        {
            checkPoint = At("CheckPoint", 10, 5).Add<CheckPoint>();
            pit = At("Pit", 0, -20);
            pit.Add<Pit>();
            boss = At("NeonHeart", 50, 0);
            boss.SetActive(false);
            World.Obj("BossRoom").Add<Sable_Avenue_Boss_room>().Set("chk_pt_01", checkPoint)
                .Set("spawn_pt_01", At("SpawnPoint", 40, 0)).Set("BOSS_CHASE_NEON", boss.Add<BossChaseType>());
        });
        // The harmless mistake: an inactive checkpoint moves nothing.
        checkPoint.gameObject.Touch(s.playerObj);
        pit.Touch(s.playerObj, "OnCollisionStay2D");
        Host.Frame();
        Assert.Equal("death_fall", s.anim.State());
        Respawn();
        Assert.False(checkPoint.CHECK_POINT_REACHED);
        Assert.Equal(Vector2.zero, (Vector2)s.playerObj.transform.position);
        Assert.Equal(new Vector3(40, 0, 0), boss.transform.position);

        checkPoint.ACTIVE = true;
        checkPoint.gameObject.Touch(s.playerObj);
        pit.Touch(s.playerObj, "OnCollisionStay2D");
        Respawn();
        Assert.True(checkPoint.CHECK_POINT_REACHED);
        Assert.Equal(new Vector2(10, 5), (Vector2)s.playerObj.transform.position);
        Assert.Equal(new Vector3(10, 5, 0), boss.transform.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLastHitPicksTheDeathStateByWhatThePlayerWasDoing()
    {
        // A spark ball takes the last health of a standing player: the hurt shows on layer 1, the body dies standing.
        GameObject ball = null;
        Build(st =>
        {
            ball = World.Obj("SparkBall");
            ball.Add<Rigidbody2D>();
            ball.Add<BoxCollider2D>();
            var spark = ball.Add<SparkBall>();
            spark.BULLET_TYPE = "FIREBALL";
            spark.Set("projectilePreFab", World.Obj("SparkFX", active: false));
            spark.initialized(Vector2.left, "B");
        });
        Player.player_health = 1;
        ball.Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal("hurt_minor", s.anim.State(1));
        Host.Frame();
        Assert.Equal("death", s.anim.State());

        // A neon heart hits a crawling player: hurt_minor over the crawl, knocked back the way the boss faces, dies crawling.
        NeonHurtPlayer neon = null;
        Build(st =>
        {
            var boss = World.Obj("NeonHeart", active: false);
            neon = World.Obj("NeonArm").Add<NeonHurtPlayer>();
            neon.parentObj = boss.Add<BossChaseType>();
            neon.DEDUCT_HEALTH_OF_PLAYER = true;
            neon.DAMAGE_AMOUNT = 5;
            neon.HIT_BACK_FORCE = 300;
            neon.PLAYER_ANIM_STATE = "hit_medium";
            st.player.PLAYER_CROUCH = true; // as a tunnel sets it
        }, "crawl_idle");
        neon.gameObject.Touch(playerArea);
        Assert.Equal(-300, s.player.KNOCK_BACK);
        Assert.Equal("hurt_minor", s.anim.State(1));
        Assert.Equal(-2, Player.player_health);
        Host.Frame();
        Assert.Equal("death_land", s.anim.State());
        // A dead player takes no further hits.
        s.player.KNOCK_BACK = 0;
        neon.gameObject.Touch(playerArea);
        Assert.Equal(0, s.player.KNOCK_BACK);
        Assert.Empty(Host.Errors);
    }

    GameObject laser, killArea, platform;
    Laser laserTrap;

    /// <summary>A laser between y 0 and 3 with its kill area, and a platform that the player breaks.</summary>
    void BuildTraps(bool blink)
    {
        Build(st =>
        {
            laser = World.Obj("Laser");
            laser.Anim("laser_active", "laser_inactive");
            killArea = World.Obj("KillArea", parent: laser);
            killArea.Add<KilledByLaser>();
            laserTrap = laser.Add<Laser>().Set("childObj_01", World.Obj("Beam", parent: laser)).Set("childObj_02", World.Obj("Emitter", parent: laser))
                .Set("laser_KILL_Area", killArea).Set("topObj", At("Top", 0, 3)).Set("bottomObj", At("Bottom", 0, 0))
                .Set("ACTIVE", true).Set("MOVE_SPEED", 0.5f).Set("SWITCH_TIMER_TOTAL", 5).Set("BLINK_MODE", blink).Set("LASER_ON", true);
            laserTrap.Sound_channel = World.Channel(laser, "laser_channel");
            laserTrap.some_laser_sound_01 = new AudioClip("laser_hum");
            enemy.Set("explodePreFab", World.Obj("Blast", active: false));
            enemy.enemyAudio = enemy.gameObject.Add<EnemyAudio>();
            enemy.enemyAudio.SoundChannels = Enumerable.Range(0, 4).Select(i => World.Channel(enemy.gameObject, "e_channel_0" + i)).ToArray();

            platform = World.Obj("Platform");
            platform.Add<BreakablePlatform>().Set("TRIGGERED_BY_OBJECT", "player").Set("TRIGGERED_BY_OBJECT_2", "KEY")
                .Set("anim", platform.Anim("platform_idle", "platform_break", "platform_respawn"))
                .Set("play_state", "platform_break").Set("respawn_state", "platform_respawn");
        });
    }

    [Fact]
    public void ALaserSweepsAndKillsAndTheTrapsComeBackOnRespawn()
    {
        BuildTraps(blink: false);
        Host.Frame();
        Assert.True(laserTrap.Sound_channel.isPlaying);
        Assert.Equal("laser_active", laser.GetComponent<Animator>().State());
        // It waits 5 steps at the bottom, rises to the top, waits, and comes down.
        Assert.True(Host.RunUntil(() => laser.transform.position.y > 3f, 2f));
        Assert.True(Host.RunUntil(() => !laserTrap.UP && laser.transform.position.y < 2.5f, 2f));

        // The platform stays in its default idle for an enemy and breaks for the player (the state shows at the next update).
        platform.Touch(enemy.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("platform_idle", platform.GetComponent<Animator>().State());
        platform.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("platform_break", platform.GetComponent<Animator>().State());

        killArea.Touch(playerArea, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("warp", s.anim.State());
        Assert.False(s.playerObj.GetComponent<MeshRenderer>().enabled);
        Assert.Contains(Host.AllObjects, o => o.name == "Explosion(Clone)");
        Assert.False(Player.PLAYER_ALIVE);

        Respawn();
        Assert.True(s.playerObj.GetComponent<MeshRenderer>().enabled);
        Assert.Equal("platform_respawn", platform.GetComponent<Animator>().State());
        Assert.True(laserTrap.UP);
        Assert.True(laser.transform.position.y < 0.5f);
        enemy.GetComponent<Animator>().SetLayerWeight(3, 1);     // an enemy with its gun up
        killArea.Touch(World.Obj("EnemyBody", "enemy_body", enemy.gameObject), "OnTriggerStay2D");
        Assert.True(enemy.ENEMY_DEAD);
        Assert.Equal(0f, enemy.GetComponent<Animator>().GetLayerWeight(3));  // the gun layer drops with it
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ABlinkingLaserSwitchesItsKillAreaAndHumInTurn()
    {
        BuildTraps(blink: true);
        var laserAnim = laser.GetComponent<Animator>();
        Assert.True(Host.RunUntil(() => !killArea.activeSelf, 0.5f));
        Assert.False(laserTrap.Sound_channel.isPlaying);
        Assert.Equal("laser_inactive", laserAnim.State());
        float off = Time.time;
        Assert.True(Host.RunUntil(() => killArea.activeSelf, 0.5f));
        Assert.InRange(Time.time - off, 0.09f, 0.12f);
        Assert.True(laserTrap.Sound_channel.isPlaying);
        Assert.Equal("laser_active", laserAnim.State());
        Assert.Equal(0f, laser.transform.position.y);
        laserTrap.ACTIVE = false;
        Host.Frames(2);
        Assert.False(killArea.activeSelf);                        // an inactive laser kills no one
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnEvadingPlayerOnlyDodgesTheLaser()
    {
        BuildTraps(blink: false);
        var evadeArea = World.Obj("EvadeArea", "player_evade_area", s.playerAudio.gameObject);
        killArea.Touch(evadeArea, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("evade_2", s.anim.State());
        Host.Seconds(1f);
        Assert.True(Player.PLAYER_ALIVE);
        Assert.Equal(3, Player.player_health);
        Assert.True(s.playerObj.GetComponent<MeshRenderer>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheFireWallWarnsThenAssaultsCoolsOffAndAnAllySwitchesItOffUntilRespawn()
    {
        FireWall wall = null;
        GameObject inner = null, pit = null;
        Build(st =>
        {
            var w = World.Obj("FireWall");
            w.Anim("fire_wall_neutral_idle:neutral", "fire_wall_FX_idle:neutral", "fire_wall_FX_warning:warning", "fire_wall_FX_pass");
            wall = w.Add<FireWall>();
            wall.FIRE_WALL_ACTIVE = true;
            wall.TIMER_COOL_OFF = 10;
            wall.barrier = World.Obj("Barrier", parent: w);
            wall.fatalArea = World.Obj("FatalArea", parent: w);
            wall.channel_01 = World.Channel(w, "fire_01");
            wall.channel_02 = World.Channel(w, "fire_02");
            wall.warning_sound = new AudioClip("warning");
            wall.pass_sound = new AudioClip("pass");
            inner = World.Obj("ColliderA", parent: w);
            inner.Add<FireWall_collider_A>().Set("Parent", wall);
            pit = World.Obj("Pit");
            pit.Add<Pit>();
            // The ally is alive (at no health an enemy goes KO every step) and stands on ground (an airborne one plays its fall every update).
            enemy.enemy_health_total = 10;
            var ground = World.Obj("Ground", "platform_ground");
            ground.Add<Ground>();
            Contact.Keep(ground, enemy.gameObject, "OnCollisionStay2D");
        });
        wall.anim.Play("fire_wall_neutral_idle");
        // Inside before any warning: no assault.
        inner.Touch(playerArea, "OnTriggerStay2D");
        Assert.False(wall.anim.GetTrigger("do_assault"));

        wall.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(wall.anim.GetTrigger("do_warning"));
        Assert.Equal("warning", wall.channel_01.clip.name);
        Assert.True(wall.channel_01.isPlaying && wall.channel_01.loop);
        Host.Frame();
        Assert.Equal("fire_wall_FX_warning", wall.anim.State());
        inner.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(wall.anim.GetTrigger("do_assault"));
        // The player gone, the warning cools off after TIMER_COOL_OFF steps.
        Assert.True(Host.RunUntil(() => wall.anim.GetTrigger("do_neutral"), 0.3f));
        Assert.Equal("fire_wall_FX_idle", wall.anim.State());
        Assert.False(wall.channel_01.isPlaying);

        // A team A ally standing hostile at it uses the device and the wall lets pass.
        var body = World.Obj("Body", "enemy_body", enemy.gameObject);
        enemy.TEAM = "A";
        enemy.FRIENDLY_ATTACK = true;
        enemy.enemyAnim.Play("idle_hostile");
        Host.Frame();
        inner.Touch(body, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("open_door", enemy.enemyAnim.State());
        Assert.True(wall.DEACTIVATED);
        Assert.Equal("pass", wall.channel_01.clip.name);
        Host.Frames(2);
        Assert.False(wall.barrier.activeSelf || wall.fatalArea.activeSelf);
        Assert.Equal("fire_wall_FX_pass", wall.anim.State());

        pit.Touch(s.playerObj, "OnCollisionStay2D");
        Respawn();
        Assert.False(wall.DEACTIVATED);
        Assert.True(wall.barrier.activeSelf && wall.fatalArea.activeSelf);
        Assert.Equal("fire_wall_neutral_idle", wall.anim.State());
        Assert.Empty(Host.Errors);
    }
}
