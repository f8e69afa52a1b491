// Enemy patrol, sight and chase, and enemy attacks, projectiles and allies: SentientEnemy with its
// trigger zones, SightOfField, SparkBall, SpreadShot, HurtPlayer and AttackCollisions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The physics' part: each fixed step, Enter/Stay/Exit messages to both objects of watched pairs whose
/// boxes overlap, and friction for bodies in a collision contact (the stand-in has no contact response).</summary>
public class Contacts : MonoBehaviour
{
    readonly List<(Func<IEnumerable<GameObject>> targets, GameObject other, string kind, HashSet<GameObject> inside)> pairs = new();
    public void Watch(GameObject target, GameObject other, string kind = "Trigger") => Watch(() => new[] { target }, other, kind);
    public void Watch(Func<IEnumerable<GameObject>> targets, GameObject other, string kind = "Trigger") => pairs.Add((targets, other, kind, new HashSet<GameObject>()));

    static (Vector2 lo, Vector2 hi) Box(GameObject g)
    {
        var b = g.GetComponent<BoxCollider2D>();
        Vector2 c = (Vector2)g.transform.position + b.offset, half = new Vector2(b.size.x * Math.Abs(g.transform.lossyScale.x), b.size.y * Math.Abs(g.transform.lossyScale.y)) / 2;
        return (c - half, c + half);
    }
    static bool Overlap(GameObject a, GameObject b)
    {
        var (p, q) = (Box(a), Box(b));
        return p.lo.x <= q.hi.x && q.lo.x <= p.hi.x && p.lo.y <= q.hi.y && q.lo.y <= p.hi.y;
    }

    void FixedUpdate()
    {
        foreach (var (targets, other, kind, inside) in pairs.ToList())
            foreach (var t in targets().ToList())
            {
                if (t == null || other == null || !t.activeInHierarchy || !other.activeInHierarchy) continue;
                bool overlap = Overlap(t, other);
                string phase = overlap ? (inside.Add(t) ? "Enter2D" : "Stay2D") : inside.Remove(t) ? "Exit2D" : null;
                if (phase == null) continue;
                t.Touch(other, "On" + kind + phase); // both sides hear of it, as in Unity
                other.Touch(t, "On" + kind + phase);
                var rb = t.GetComponent<Rigidbody2D>();
                if (overlap && kind == "Collision" && rb != null) // ground friction slows what nothing drives
                    rb.velocity = new Vector2(Math.Sign(rb.velocity.x) * Math.Max(0, Math.Abs(rb.velocity.x) - 10 * Time.fixedDeltaTime), rb.velocity.y);
            }
    }
}

/// <summary>The enemy's Animator Controller asset: the parameter transitions the game's scripts rely on.</summary>
public class EnemyController : MonoBehaviour
{
    void LateUpdate()
    {
        var a = GetComponent<Animator>();
        string s = a.State();
        if ((s == "idle" || s == "walk") && a.GetTrigger("do_hostile")) { a.ResetTrigger("do_hostile"); a.Play("idle_hostile"); }
        else if (s == "idle" && a.GetBool("do_walk")) a.Play("walk");
        else if (s == "walk" && !a.GetBool("do_walk")) a.Play("idle");
        else if (s == "idle_hostile" && a.GetBool("do_stalk")) a.Play("stalk");
        else if (s == "stalk" && !a.GetBool("do_stalk")) a.Play("idle_hostile");
    }
}

/// <summary>An enemy as the stages hold one: body, AI, audio, animator states, and its trigger zones as children.</summary>
public class Foe
{
    public GameObject obj, hitBody;
    public SentientEnemy ai;
    public Animator anim;
    public Rigidbody2D body;
    public EnemyAudio audio;
    public static GameObject prefabs;

    public static readonly string[] States =
    {
        "idle:can_attack", "walk:can_attack", "turn::0.5:idle", "idle_wait_1:can_attack:1:idle", "idle_wait_2:can_attack:1:idle",
        "fall:falling", "land::0.3:idle", "fall_hostile:falling", "land_hostile::0.3:idle_hostile",
        "idle_hostile:can_attack", "stalk:can_attack", "turn_hostile::0.5:idle_hostile", "push_wall:can_attack:1:idle_hostile",
        "evade:dodge:0.6:idle_hostile", "back_peddle::0.8:idle_hostile", "back_peddle_slow::1:idle_hostile",
        "hoist:can_attack_air:1:fall_hostile", "jump:falling_hostile:1:fall_hostile", "attack_air:can_attack_air:1:fall_hostile",
        "attack_one:linker:0.8:idle_hostile", "attack_linker_1:linker:0.8:idle_hostile", "attack_projectile:projectile:1:idle_hostile",
        "gun_aim_and_shoot_forward@3:aiming:1:not_aiming", "gun_aim_and_shoot_high@3:aiming:1:not_aiming", "gun_aim_and_shoot_low@3:aiming:1:not_aiming",
        "hurt_minor:minor_hurt:0.5:idle_hostile", "hurt_heavy:heavy_hurt:0.8:idle_hostile", "hurt_medium:medium_hurt:0.6:idle_hostile",
        "KO_one:KO", "TD_1:killed_player:1:idle_hostile", "emote_disrespect:can_attack:1:idle_hostile", "emote_respect_2::1:idle_hostile",
        "not_aiming@3:not_aiming",
    };

    /// <summary>A prefab: an active object under an inactive holder, so only its clones run.</summary>
    public static GameObject Prefab(string name, Action<GameObject> add)
    {
        prefabs ??= World.Obj("Prefabs", active: false);
        var p = World.Obj(name, parent: prefabs);
        p.Add<Rigidbody2D>().gravityScale = 0;
        add(p);
        return p;
    }

    /// <summary>Builds an enemy (facing left) at x on the ground at y 0; call inside Stage.Build.</summary>
    public static Foe Make(Stage s, string name, float x, Action<Foe> more = null)
    {
        if (GameObject.FindGameObjectWithTag("CAM_PIT") == null) World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
        var f = new Foe { obj = World.Obj(name, "enemy") };
        f.obj.transform.position = new Vector3(x, 0, 0);
        f.body = f.obj.Add<Rigidbody2D>();
        f.body.isKinematic = true; // the ground holds it: the stand-in has no collision response
        f.obj.Add<BoxCollider2D>().size = new Vector2(1, 2);
        f.anim = f.obj.Anim(States);
        f.anim.Play("idle");
        f.anim.Play("not_aiming", 3);
        f.obj.Add<MeshRenderer>();
        f.obj.Add<EnemyController>();
        f.audio = f.obj.Add<EnemyAudio>();
        f.audio.SoundChannels = Enumerable.Range(0, 4).Select(i => World.Channel(f.obj, "e_channel_0" + i)).ToArray();
        foreach (var fld in typeof(EnemyAudio).GetFields().Where(fl => fl.FieldType == typeof(AudioClip))) fld.SetValue(f.audio, new AudioClip(fld.Name));
        f.ai = f.obj.Add<SentientEnemy>();
        f.ai.enemyAudio = f.audio;
        f.ai.enemy_health_total = 6;
        f.ai.walk_speed = 2; f.ai.stalk_speed = 4; f.ai.backPeddle_speed = 6;
        f.ai.ATTACK_RATE = 60; f.ai.EVADE_RATE = 100; f.ai.TRUST_RATE = 30; f.ai.IS_EVIL = 2;
        f.ai.ENEMY_PATROL_TOTAL = 1000;
        f.ai.MIND_STATE_NEUTRAL = true;
        f.ai.Set("soulProbedDadta", World.Obj("SoulData", parent: f.obj));
        f.ai.Bulletpos = World.Obj("BulletPos", parent: f.obj).transform;
        f.ai.Bulletpos.localPosition = new Vector3(-1, 1, 0);
        f.ai.Set("projectilePreFab", Prefab("SparkBall", p =>
        {
            p.Add<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            p.Add<SparkBall>().projectile_speed = 10;
            p.GetComponent<SparkBall>().Set("projectilePreFab", World.Obj("SparkFX", parent: prefabs));
        }));
        f.ai.bloodParticle = Prefab("BloodEnemy", p => { p.Add<BloodEnemy>(); p.Add<ParticleSystem>(); });
        f.ai.bloodSplatterParticle = Prefab("BloodEnemySplatter", p => { p.Add<BloodEnemySplatter>(); p.Add<ParticleSystem>(); });
        f.ai.bloodSplatterParticleSplurt = Prefab("BloodEnemySplurt", p => { p.Add<BloodEnemySplurt>(); p.Add<ParticleSystem>(); });
        f.hitBody = f.Zone<BodyCollision>("Body", 0, 0, 1, 2, "enemy_body");
        f.ai.enemy_run = f.Zone<EnemyRun>("RunArea", -6, 1, 12, 3).GetComponent<EnemyRun>();
        more?.Invoke(f);
        return f;
    }

    /// <summary>A trigger zone child at (x, y) in front-facing local space, holding T linked to this enemy.</summary>
    public GameObject Zone<T>(string name, float x, float y, float w, float h, string tag = "Untagged") where T : MonoBehaviour, new()
    {
        var z = World.Obj(name, tag, obj);
        z.transform.localPosition = new Vector3(x, y, 0);
        var box = z.Add<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = true;
        z.Add<T>().Set("enemy", ai);
        return z;
    }

    /// <summary>The sight line: from the eye toward a point `range` ahead, on a child SightOfField.</summary>
    public SightOfField Sight(float range)
    {
        var eye = World.Obj("TargetOrigin", parent: obj).transform;
        eye.localPosition = new Vector3(-0.6f, 0.5f, 0);
        var far = World.Obj("Target", parent: obj).transform;
        far.localPosition = new Vector3(-range, 0.5f, 0);
        RectTransform End(string n) { var r = World.Obj(n).Add<RectTransform>(); r.position = eye.position; return r; }
        var sight = World.Obj("Sight", parent: obj).Add<SightOfField>().Set("enemy", ai);
        sight.sightStart = End("SightStart");
        sight.sightEnd = End("SightEnd");
        sight.target = far;
        sight.targetOrigin = eye;
        return sight;
    }
}

public class EnemyTests
{
    internal Stage s;
    internal Contacts touch;
    internal GameObject playerArea;

    /// <summary>The stage with a player standing at x 0 (layer "Player", a player_area child, blood prefabs) and the test's enemies.</summary>
    internal Stage Build(Action<Stage> enemies)
    {
        Foe.prefabs = null;
        UnityEngine.Random.InitState(3); // the patrol and attack choices are random: one repeatable run
        s = Stage.Build(new[] { "idle:can_attack", "hurt_minor::0.5:idle", "hit_medium::0.5:idle", "death_assassin_claw:is_taken_down", "death", "stance_attack_one:linker:0.5:idle", "mind_bond_exit::0.5:idle" }, st =>
        {
            st.playerObj.layer = LayerMask.NameToLayer("Player");
            st.body.simulated = false; // stands on the ground: the stand-in has no collision response
            playerArea = World.Obj("PlayerArea", "player_area", st.playerObj);
            var box = playerArea.Add<BoxCollider2D>();
            box.size = new Vector2(1, 3); box.offset = new Vector2(0, 0.5f); box.isTrigger = true;
            st.player.bloodParticle = Foe.Prefab("BloodPlayerSmall", p => { p.Add<BloodPlayerSmall>(); p.Add<ParticleSystem>(); });
            st.player.bloodSplatterParticle = Foe.Prefab("BloodPlayer", p => { p.Add<BloodPlayer>(); p.Add<ParticleSystem>(); });
            st.player.bloodSplurtParticle = Foe.Prefab("BloodPlayerSplurt", p => { p.Add<BloodPlayerSplurt>(); p.Add<ParticleSystem>(); });
            var ground = World.Obj("Ground", "platform_ground");
            ground.transform.position = new Vector3(0, -1.5f, 0);
            ground.Add<BoxCollider2D>().size = new Vector2(200, 1);
            ground.Add<Ground>();
            touch = World.Obj("Physics").Add<Contacts>();
            touch.Watch(() => Host.AllObjects.Where(g => g.tag == "enemy" && g.activeInHierarchy), ground, "Collision");
            enemies(st);
        });
        s.anim.Play("idle");
        return s;
    }

    internal static int Clones(string name) => Host.AllObjects.Count(g => g.name == name + "(Clone)");

    [Fact]
    public void NeutralEnemyPatrolsSeesThePlayerAndChasesHim()
    {
        Foe foe = null;
        Build(st => foe = Foe.Make(st, "Sabre", 9f, f =>
        {
            f.ai.ENEMY_PATROL_TOTAL = 0;
            f.Sight(12);
            f.Zone<EnemyStop>("StopArea", -1.5f, 0, 1, 2);
        }));
        touch.Watch(foe.ai.enemy_run.gameObject, playerArea);
        touch.Watch(foe.obj.transform.Find("StopArea").gameObject, s.playerObj);

        s.playerObj.transform.position = new Vector3(20, 0, 0);               // behind it, out of sight
        Assert.True(Host.RunUntil(() => foe.obj.transform.position.x < 8.9f, 10));   // patrols: walks on
        Assert.True(foe.ai.MIND_STATE_NEUTRAL);
        float px = foe.obj.transform.position.x - 7;
        s.playerObj.transform.position = new Vector3(px, 0, 0);               // steps in front of it

        Assert.True(Host.RunUntil(() => foe.ai.MIND_STATE_HOSTILE, 10));   // the sight line reaches the player
        Assert.False(foe.ai.MIND_STATE_NEUTRAL);
        Assert.Equal("B", foe.ai.TEAM);
        Assert.True(foe.audio.SoundChannels[0].isPlaying);                  // the hostile shout

        Assert.True(Host.RunUntil(() => foe.anim.State() == "stalk", 2));   // chases
        Host.Frames(2);
        Assert.Equal(-foe.ai.stalk_speed, foe.body.velocity.x);
        Assert.True(Host.RunUntil(() => foe.anim.State() == "idle_hostile", 5));  // stops in front of the player
        Assert.InRange(foe.obj.transform.position.x - px, 1f, 2.5f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HostileEnemyShootsASparkBallThatHurtsThePlayer()
    {
        Foe foe = null;
        Build(st => foe = Foe.Make(st, "Linker", 6f, f =>
        {
            f.ai.ALERTED_ENEMY = true;
            f.Zone<EnemyAttackFar>("FarAttack", -5, 1, 10, 3);
        }));
        touch.Watch(foe.obj.transform.Find("FarAttack").gameObject, playerArea);
        touch.Watch(() => Host.AllObjects.Where(g => g.GetComponent<SparkBall>() != null && g.activeInHierarchy), playerArea);

        Assert.True(Host.RunUntil(() => foe.anim.State() == "attack_projectile", 5));
        Assert.True(foe.ai.MIND_STATE_HOSTILE);
        foe.ai.Call("Projectile", "SPARK");                                 // the clip's projectile event
        var ball = UnityEngine.Object.FindObjectsOfType<SparkBall>().Single();
        Host.Frames(3);
        Assert.True(ball.transform.position.x < 6f);                         // flies toward the player

        Assert.True(Host.RunUntil(() => Player.player_health < 3, 2));
        Assert.Equal(2, Player.player_health);
        Assert.Equal("hurt_minor", s.anim.State());
        Assert.True(ball == null);                                           // spent
        Assert.Equal(1, Clones("SparkFX"));
        Assert.Equal(1, Clones("BloodPlayer"));
        Assert.Equal(1, Clones("BloodPlayerSplurt"));
        Assert.Empty(Host.Errors);
    }

    // ---- patrol, sight and chase rules ----

    Foe One(Action<Foe> more = null, float x = 3) { Foe f = null; Build(st => f = Foe.Make(st, "Foe", x, more)); return f; }

    static void Hostile(Foe f, string state = "idle_hostile")
    {
        f.ai.Alerted();
        f.anim.ResetTrigger("do_hostile");
        f.anim.SetBool("do_stalk", state == "stalk");
        f.anim.Play(state);
        Host.Frame();
    }

    /// <summary>The state a layer plays once the animator has taken the last Play (at its next update).</summary>
    static string Next(Animator a, int layer = 0) { Host.Frame(); return a.State(layer); }

    static T Spot<T>(string name, float x = 0) where T : MonoBehaviour, new()
    {
        var z = World.Obj(name);
        z.transform.position = new Vector3(x, 0, 0);
        z.Add<BoxCollider2D>().isTrigger = true;
        return z.Add<T>();
    }

    [Fact]
    public void AlertZonesAndTriggersAlertOnlyLivingNeutralEnemies()
    {
        Foe a = null, ko = null, c = null, watcher = null;
        Build(st =>
        {
            a = Foe.Make(st, "A", 3); ko = Foe.Make(st, "KO", 5); c = Foe.Make(st, "C", 7);
            watcher = Foe.Make(st, "Watcher", 9, f => f.Sight(5));
        });
        Host.Frame();
        ko.ai.ENEMY_KO = true;
        var zone = Spot<AlertAnEnemy>("AlertZone");
        zone.gameObject.Touch(a.obj);
        zone.gameObject.Touch(ko.obj);
        Assert.True(a.ai.MIND_STATE_HOSTILE);
        Assert.True(a.anim.GetTrigger("do_hostile"));
        Assert.True(ko.ai.MIND_STATE_NEUTRAL);                  // a knocked-out enemy is not alerted

        var trigger = Spot<TriggerEnemy>("AmbushTrigger").Set("enemy_01", c.ai).Set("MIND_STATE_HOSTILE", true);
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(c.ai.MIND_STATE_HOSTILE);
        c.ai.MIND_STATE_HOSTILE = false; c.ai.MIND_STATE_NEUTRAL = true;
        trigger.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(c.ai.MIND_STATE_NEUTRAL);                   // fires once until the enemies respawn

        watcher.obj.transform.Find("Sight").gameObject.Touch(ko.obj, "OnTriggerStay2D");
        Assert.True(watcher.ai.MIND_STATE_HOSTILE);             // a neutral enemy that finds a body is alerted
        Assert.Equal(0, watcher.ai.TRUST_RATE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RunStopAndTurnZonesMoveOnlyAnAlertedEnemy()
    {
        Foe foe = null, calm = null;
        Build(st =>
        {
            foe = Foe.Make(st, "Foe", 3, f => f.Zone<EnemyTurn>("TurnArea", 1.5f, 0, 2, 2));
            calm = Foe.Make(st, "Calm", 6, f => f.Zone<EnemyTurn>("TurnArea", 1.5f, 0, 2, 2));
        });
        Host.Frame();
        calm.ai.enemy_run.gameObject.Touch(playerArea, "OnTriggerStay2D");
        calm.obj.transform.Find("TurnArea").gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("idle", calm.anim.State());               // a neutral enemy neither runs nor turns

        Hostile(foe);
        foe.obj.transform.Find("TurnArea").gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("turn_hostile", Next(foe.anim));        // the player behind it: it turns

        Hostile(foe);
        foe.ai.enemy_run.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Host.Frames(2);
        Assert.Equal("stalk", foe.anim.State());
        foe.ai.enemy_run.gameObject.Touch(playerArea, "OnTriggerExit2D");
        Host.Frames(2);
        Assert.Equal("idle_hostile", foe.anim.State());        // the player gone: it stops
        Assert.Equal(Vector2.zero, foe.body.velocity);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JumpAndHoistZonesLiftAStalkingEnemyFacingThem()
    {
        Foe foe = One();
        Host.Frame();
        var jumpRight = Spot<EnemyJumpRight>("JumpRight");
        var jumpLeft = Spot<EnemyJumpLeft>("JumpLeft");
        Hostile(foe, "stalk");
        jumpRight.gameObject.Touch(foe.obj);
        Assert.Equal("stalk", Next(foe.anim));               // it faces the other way
        jumpLeft.gameObject.Touch(foe.obj);
        Assert.Equal("jump", Next(foe.anim));
        Host.Seconds(0.5f);
        Assert.Equal(new Vector2(-4, 6), foe.body.velocity);   // forward and up in the middle of the clip
        Host.Seconds(0.35f);
        Assert.Equal(Vector2.zero, foe.body.velocity);         // and stops near its end
        foe.anim.runtimeAnimatorController.Add("fall_hostile", "fall_hostile");   // the tag its fall movement keys on
        foe.body.isKinematic = false;
        Assert.True(Host.RunUntil(() => foe.anim.State() == "land_hostile", 2));   // then falls back to the ground
        foe.body.isKinematic = true; foe.body.velocity = Vector2.zero;

        var hoist = Spot<EnemyHoistRight>("HoistRight");
        Hostile(foe, "stalk");
        hoist.gameObject.Touch(foe.obj, "OnTriggerStay2D");
        Assert.Equal("push_wall", Next(foe.anim));           // one that cannot climb pushes
        foe.ai.ENEMY_CAN_HOIST = true;
        Hostile(foe, "stalk");
        hoist.gameObject.Touch(foe.obj, "OnTriggerStay2D");
        Assert.Equal("hoist", Next(foe.anim));
        Host.Seconds(0.5f);
        Assert.Equal(new Vector2(0, 6), foe.body.velocity);    // straight up, then over
        Host.Seconds(0.3f);
        Assert.Equal(new Vector2(-4, 6), foe.body.velocity);

        s.anim.Play("stance_attack_one");
        Host.Frame();
        hoist.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.Equal("mind_bond_exit", Next(s.anim));          // the player's early swing at the wall is cut
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RoofFormationAndBarrierZonesHoldEnemiesAndThePlayerApart()
    {
        Foe right = null, lead = null, other = null;
        Build(st =>
        {
            right = Foe.Make(st, "Right", 3, f => f.ai.START_ENEMY_FACING_LEFT = false);
            lead = Foe.Make(st, "Lead", 6, f =>
            {
                f.Zone<EnemyFormationRight>("Formation", -1, 0, 2, 2);
                f.Zone<EnemyBarrierLeft>("Barrier", -0.8f, 0, 0.5f, 2);
            });
            other = Foe.Make(st, "Other", 8);
        });
        Host.Frame();
        lead.obj.transform.Find("Barrier").gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal(new Vector2(-680, -15) * 0.02f, s.body.velocity);   // the body pushes the player back

        Hostile(right, "stalk");
        Spot<EnemyRoof>("Roof").gameObject.Touch(right.obj, "OnTriggerStay2D");
        Assert.Equal("idle_hostile", Next(right.anim));
        Assert.True(right.ai.FRIENDLY_WAIT && right.ai.ENEMY_RESTRICTED);
        Host.Seconds(1.5f);                                            // 70 steps later it may move again
        Assert.False(right.ai.FRIENDLY_WAIT || right.ai.ENEMY_RESTRICTED);
        Hostile(right, "hoist");
        Spot<EnemyRoofRight>("RoofRight").gameObject.Touch(right.obj, "OnTriggerStay2D");
        Assert.True(right.ai.FRIENDLY_WAIT && right.ai.ENEMY_RESTRICTED);   // the mirrored roof holds a hoisting one too

        Hostile(lead); Hostile(other);
        lead.obj.transform.Find("Formation").gameObject.Touch(other.obj, "OnTriggerStay2D");
        Assert.True(other.ai.FRIENDLY_WAIT);                           // the one behind waits
        Assert.Equal("evade", Next(lead.anim));                        // the one ahead dodges on
        Host.Frame();
        Assert.Equal(-12, lead.body.velocity.x);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BackOffZonesTurnEnemiesAway()
    {
        Foe foe = null, ally = null, pal = null;
        Build(st =>
        {
            foe = Foe.Make(st, "Foe", 3, f => f.Zone<EnemyBackPeddle>("BackOff", 1.5f, 0, 2, 2));
            ally = Foe.Make(st, "Ally", 8, f => { f.ai.MIND_STATE_NEUTRAL = false; f.ai.MIND_STATE_FRIENDLY = true; f.Zone<EnemyBackPeddleEnemy>("Crowd", -1, 0, 2, 2); });
            pal = Foe.Make(st, "Pal", 10, f => { f.ai.MIND_STATE_NEUTRAL = false; f.ai.MIND_STATE_FRIENDLY = true; f.ai.ENEMY_TRY_SOMETHING_NEW_TOTAL = 2; });
        });
        Host.Frame();
        Hostile(foe, "stalk");
        foe.obj.transform.Find("BackOff").gameObject.Touch(s.playerObj);    // the player comes up behind it
        Host.Frames(2);
        Assert.False(foe.ai.facingLeft);
        Assert.Equal("back_peddle", foe.anim.State());
        Assert.Equal(-6, foe.body.velocity.x);                              // faces the player, backs away

        pal.anim.Play("idle_hostile");
        Host.Frame();
        var crowd = ally.obj.transform.Find("Crowd").gameObject;
        crowd.Touch(pal.obj, "OnTriggerStay2D");
        Assert.Equal(1, pal.ai.ENEMY_TRY_SOMETHING_NEW);
        crowd.Touch(pal.obj, "OnTriggerStay2D");
        Assert.Equal(0, pal.ai.ENEMY_TRY_SOMETHING_NEW);                    // wraps at its total

        var spot = Spot<TurnSpotLeft>("TurnSpot");
        ally.ai.FlipEnemy();
        ally.anim.Play("back_peddle");
        Host.Frame();
        spot.gameObject.Touch(ally.obj, "OnTriggerStay2D");
        Assert.True(ally.ai.facingLeft);                                    // backing off, it turns and dodges
        Assert.Equal("evade", Next(ally.anim));
        Assert.Empty(Host.Errors);
    }

    // ---- attack, projectile and ally rules ----

    [Fact]
    public void AttacksWaitForAnOpenStateAndTheCoolOff()
    {
        Foe foe = One(f =>
        {
            f.Zone<EnemyAttackClose>("Close", -1, 1, 2, 3);
            f.Zone<EnemyAttackClose_01>("Close01", -1, 1, 2, 3);
            f.Zone<EnemyAimAndShoot>("Aim", -3, 1, 6, 3);
            f.Zone<EnemyAimAndShootHigh>("AimHigh", -3, 2, 6, 3);
            f.Zone<EnemyAimAndShootLow>("AimLow", -3, 0, 6, 3);
            f.Zone<EnemyAirAttack>("Air", 0, 2, 3, 3);
        });
        Host.Frame();
        GameObject Z(string n) => foe.obj.transform.Find(n).gameObject;
        Z("Close").Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal("idle", Next(foe.anim));                         // a neutral enemy does not attack

        Hostile(foe);
        Z("Close").Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal("attack_one", Next(foe.anim));
        Hostile(foe);
        Z("Close").Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal("idle_hostile", Next(foe.anim));                 // cooling off
        Host.Seconds(1.3f);                                             // ATTACK_RATE 60 steps
        Hostile(foe);
        Player.player_health = 0;
        Z("Close01").Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal(0, foe.ai.Get("ATTACK_COOL_OFF"));                // no linker at a player with no health left
        Player.player_health = 3;
        Z("Close01").Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal("attack_linker_1", Next(foe.anim));

        foreach (var (zone, state, shot, dy) in new[] { ("Aim", "gun_aim_and_shoot_forward", "ProjBullet", 0), ("AimHigh", "gun_aim_and_shoot_high", "ProjBulletHigh", 1), ("AimLow", "gun_aim_and_shoot_low", "ProjBulletLow", -1) })
        {
            Host.Seconds(1.3f);
            Hostile(foe);
            foe.anim.Play("not_aiming", 3);
            Host.Frame();
            Z(zone).Touch(playerArea, "OnTriggerStay2D");
            Assert.Equal(state, Next(foe.anim, 3));                   // on the gun layer
            foe.ai.Call(shot, "BULLET");                                // the clip's shot event
            Host.Frame();
            var bullet = UnityEngine.Object.FindObjectsOfType<SparkBall>().Single();
            Assert.Equal(new Vector2(-10, 10 * dy), bullet.GetComponent<Rigidbody2D>().velocity);
            UnityEngine.Object.Destroy(bullet.gameObject);
        }

        Host.Seconds(4.1f);                                             // the air attack's own 200-step cool-off
        Hostile(foe, "hoist");
        Assert.True(Host.RunUntil(() => { Z("Air").Touch(s.playerObj, "OnTriggerStay2D"); return foe.anim.State() == "attack_air"; }, 0.5f));
        Host.Frame();
        Assert.Equal(new Vector2(0, 6), foe.body.velocity);             // it springs up at the player
        Hostile(foe);                                                   // or, standing, it may turn at the wall
        Assert.True(Host.RunUntil(() => { Z("Air").Touch(s.playerObj, "OnTriggerStay2D"); return foe.anim.GetCurrentAnimatorStateInfo(0).IsName("wall_turn"); }, 0.5f));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HitZonesAndBodyBlowsHurtAndTakeDownThePlayer()
    {
        Foe foe = One(f =>
        {
            var hurt = f.Zone<HurtPlayer>("Claw", -1, 1, 1, 2).GetComponent<HurtPlayer>();
            hurt.DEDUCT_HEALTH_OF_PLAYER = true; hurt.DAMAGE_AMOUNT = 2; hurt.PLAYER_ANIM_STATE = "hit_medium"; hurt.HIT_BACK_FORCE = 5;
            hurt.DRAW_BLOOD = hurt.DRAW_BLOOD_SPLURT = true;
            f.Zone<AttackCollisions>("Grab", -1, 1, 1, 2);
        });
        Host.Frame();
        var claw = foe.obj.transform.Find("Claw").gameObject;
        claw.Touch(playerArea);
        Assert.Equal(1, Player.player_health);
        Assert.Equal("hit_medium", Next(s.anim));
        Assert.Equal(-5, s.player.KNOCK_BACK);                           // pushed the way the enemy faces
        Assert.Equal(1, Clones("BloodPlayerSmall"));
        Assert.Equal(1, Clones("BloodPlayerSplurt"));

        var grab = foe.obj.transform.Find("Grab").gameObject;
        grab.Touch(playerArea, "OnTriggerStay2D");
        Assert.True(Player.PLAYER_ALIVE);                                // a neutral enemy does not grab
        Hostile(foe);
        grab.Touch(playerArea, "OnTriggerStay2D");
        Assert.False(Player.PLAYER_ALIVE);
        Assert.Equal("TD_1", Next(foe.anim));
        Assert.Equal("death_assassin_claw", s.anim.State());
        Assert.Equal(foe.obj.transform.position.x - 2, s.playerObj.transform.position.x);   // pinned in front of it
        Assert.True(Host.RunUntil(() => s.anim.State() == "death", 2));  // the kill ends: the player dies
        Assert.Equal("hurt_medium", foe.anim.State());

        claw.Touch(playerArea);
        Assert.Equal(0, Player.player_health);                           // nothing more to take
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FriendlyAllyFightsHostileEnemies()
    {
        Foe ally = null, foe = null;
        Build(st =>
        {
            ally = Foe.Make(st, "Ally", 3, f =>
            {
                f.ai.MIND_STATE_NEUTRAL = false; f.ai.MIND_STATE_FRIENDLY = true; f.ai.TEAM = "A";
                f.Zone<EnemyAttackClose>("Close", -1, 1, 2, 3);
                f.Zone<AttackCollisions>("Grab", -1, 1, 1, 2);
                var hurt = f.Zone<HurtPlayer>("Claw", -1, 1, 1, 2).GetComponent<HurtPlayer>();
                hurt.DEDUCT_HEALTH_OF_ENEMIES = true; hurt.DAMAGE_AMOUNT = 1; hurt.ENEMY_ANIM_STATE = "hurt_minor";
            });
            foe = Foe.Make(st, "Foe", 1, f => { f.ai.ALERTED_ENEMY = true; f.ai.enemy_health_total = 20; });
        });
        GlobalVars.PLAYER_DEAL_HEAVY_DAMAGE = 3;
        Host.Frame();
        GlobalVars.EMOTE_FIGHT = true;                                   // the player's fight emote
        ally.hitBody.Touch(World.Obj("EmoteArea", "emote_area"), "OnTriggerStay2D");
        Assert.True(ally.ai.FRIENDLY_ATTACK);
        Assert.True(Host.RunUntil(() => ally.anim.State() == "idle_hostile", 2));
        GameObject Z(string n) => ally.obj.transform.Find(n).gameObject;
        foe.ai.ENEMY_KO = true;                                          // a knocked-out foe is not chased
        Z("RunArea").Touch(foe.obj, "OnTriggerStay2D");
        Host.Frames(2);
        Assert.Equal("idle_hostile", ally.anim.State());
        foe.ai.ENEMY_KO = false;
        Z("Close").Touch(foe.obj, "OnTriggerStay2D");
        Assert.Equal("attack_one", Next(ally.anim));

        Z("Grab").Touch(foe.hitBody, "OnTriggerStay2D");                // the blow lands
        Assert.Equal(17, foe.ai.enemy_health);
        Assert.True(foe.ai.MIND_STATE_ENEMY_VS_ENEMY);                   // and it fights back

        Host.Frame();                                                    // the claw takes the ally's team
        Z("Claw").Touch(foe.hitBody);
        Assert.Equal(16, foe.ai.enemy_health);
        Assert.Equal("hurt_minor", Next(foe.anim));

        ally.ai.Call("Projectile", "SPARK");                             // a shot on team A
        var ball = UnityEngine.Object.FindObjectsOfType<SparkBall>().Single();
        Host.Frame();
        ball.gameObject.Touch(playerArea, "OnTriggerStay2D");
        Assert.Equal(3, Player.player_health);                           // passes the player
        ball.gameObject.Touch(foe.obj, "OnTriggerStay2D");
        Assert.True(foe.ai.enemy_health < 16);
        Host.Frame();
        Assert.True(ball == null);

        int health = foe.ai.enemy_health;
        Assert.True(Host.RunUntil(() => Time.timeScale == 1, 5));      // the hit-stop of the hurts ends
        var pellet = Foe.Prefab("SpreadPellet", p =>
        {
            p.Add<BoxCollider2D>();
            var shot = p.Add<SpreadShot>();
            shot.projectile_speed = 10; shot.projectile_move_Y = 0.5f;
            shot.Set("projectilePreFab", World.Obj("SpreadFX", parent: Foe.prefabs));
        });
        var spread = UnityEngine.Object.Instantiate(pellet, new Vector3(3, 1, 0), Quaternion.identity).GetComponent<SpreadShot>();
        spread.initialized(new Vector2(-1, 0), "A");
        Host.Frames(3);
        Assert.Equal(new Vector2(-10, 5), spread.GetComponent<Rigidbody2D>().velocity);   // fans out
        spread.gameObject.Touch(foe.obj, "OnTriggerStay2D");
        Assert.True(foe.ai.enemy_health < health);
        Assert.Empty(Host.Errors);
    }
}
