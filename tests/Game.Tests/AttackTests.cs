// Player attacks that hurt enemies, and stealth takedowns and cover, through Player, BodyCollision,
// SentientEnemy, BloodEnemySplatter, StealthArea, StealthHurtArea, StealthKill*, and PlayerCover.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls Build first, so the fields below always refer to the objects of the latest
/// build.
/// </summary>
public class AttackTests
{
    /// <summary>The host's physics for a lasting contact: delivers a stay message from `other` to `target` every fixed step.</summary>
    public class Contact : MonoBehaviour
    {
        /// <summary>
        /// target receives the message, and other is passed in it as the touching object.
        /// </summary>
        public GameObject target, other;
        public string message;
        /// <summary>
        /// The contact holds only while target is active. The tests end a contact by deactivating
        /// the Contact's own object, as with playerGround.
        /// </summary>
        void FixedUpdate() { if (target.activeInHierarchy) target.Touch(other, message); }
    }

    static readonly string[] PlayerStates = {
        "idle:can_attack", "fall:falling:1", "evade:evaded:0.5:idle",
        "attack_close_one:linker:0.5:idle", "attack_close_three:linker:0.5:idle", "attack_close_two:linker:0.5:idle",
        "attack_close_four:linker:0.5:idle", "stance_attack_one:linker:0.5:idle", "fatter_cut:linker:0.5:idle",
        "fat_skipping_rope:linker:0.5:idle", "fat_triple_mantis:linker:0.5:idle", "fat_double_dutch:linker:0.5:idle",
        "take_down_1:take_down:9", "take_down_2:take_down:9", "take_down_air:take_down:9",
        "cover_type_wall_idle:cover", "cover_type_wall_out::0.3:idle" };

    static readonly string[] EnemyStates = {
        "idle:can_attack", "walk:can_attack", "idle_hostile:can_attack", "emote_disrespect::1:idle_hostile",
        "hurt_minor:hurt:0.4:idle_hostile", "hurt_heavy:heavy_hurt:0.4:hurt_heavy_fall_land",
        "hurt_heavy_fall_land:on_ground:2:idle_hostile", "KO_one:KO", "KO_two:KO", "TD:TD", "TD_air:TD",
        "cover_type_desk_in:cover", "cover_type_desk_out::0.5:idle_hostile" };

    Stage s;
    /// <summary>
    /// The enemy's child that holds BodyCollision. Player hits are delivered to it.
    /// </summary>
    SentientEnemy enemy;
    Animator enemyAnim;
    GameObject body, feet;
    /// <summary>
    /// Kept so a test can deactivate it and leave the player with no ground under its feet.
    /// </summary>
    Contact playerGround;

    /// <summary>A grounded player at x=0 and one neutral enemy at x=5 facing left (body collider, audio, blood prefab).</summary>
    void Build(System.Action<Stage> more = null)
    {
        s = Stage.Build(PlayerStates, st =>
        {
            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            feet = World.Obj("Feet", "player_feet_area", st.playerObj);
            var ground = World.Obj("Ground", "platform_ground");
            ground.Add<Ground>();
            // Ground gets a stay message from the player's feet every fixed step, and so stands in
            // for the player landing on it.
            playerGround = Touching(ground, feet);

            var enemyObj = World.Obj("Enemy", "enemy");
            enemyObj.transform.position = new Vector3(5, 0, 0);
            // Gravity is off because the stub physics has no collisions, so the ground would never
            // stop a falling enemy.
            enemyObj.Add<Rigidbody2D>().gravityScale = 0;
            enemyObj.Add<BoxCollider2D>();
            enemyObj.Add<MeshRenderer>();
            enemyAnim = enemyObj.Anim(EnemyStates);
            var voice = World.Obj("EnemyAudio", parent: enemyObj);
            var audio = voice.Add<EnemyAudio>();
            // Four channels, named e_channel_00 to e_channel_03.
            audio.SoundChannels = Enumerable.Range(0, 4).Select(i => World.Channel(voice, "e_channel_0" + i)).ToArray();
            // Kept inactive as the template. Clones counts the copies made of it.
            var blood = World.Obj("BloodSplatter", active: false);
            blood.Add<Rigidbody2D>(); blood.Add<BoxCollider2D>(); blood.Add<ParticleSystem>(); blood.Add<BloodEnemySplatter>();
            enemy = enemyObj.Add<SentientEnemy>();
            enemy.enemyAudio = audio;
            enemy.bloodSplatterParticle = blood;
            enemy.Set("soulProbedDadta", World.Obj("SoulData", parent: enemyObj));
            // enemy_health starts from this total, so the first light hit leaves 4.
            enemy.enemy_health_total = 5;
            enemy.MIND_STATE_NEUTRAL = true;
            enemy.ENEMY_PATROL_TOTAL = 100000;
            // Gives the enemy a collision stay from the ground every fixed step.
            Touching(ground, enemyObj, "OnCollisionStay2D");
            body = World.Obj("Body", parent: enemyObj);
            body.Add<BodyCollision>().Set("enemy", enemy);
            more?.Invoke(st);
        });
        // The player's gravity is off for the same reason as the enemy's.
        s.body.gravityScale = 0;
        s.anim.Play("idle");
        enemyAnim.Play("idle");
        // One frame runs so both idle states are current before a test acts.
        Host.Frame();
    }

    /// <summary>
    /// Each contact lives on an object of its own, so switching it off leaves target and other
    /// untouched.
    /// </summary>
    static Contact Touching(GameObject target, GameObject other, string message = "OnTriggerStay2D")
    {
        var c = World.Obj("Contact").Add<Contact>();
        c.target = target; c.other = other; c.message = message;
        return c;
    }

    /// <summary>Taps a button once the player's state is 40% through, then lets two frames run.</summary>
    void TapLate(string button)
    {
        // Waits at most 1 s. The tap comes even if 40% is never reached, and the state assertion
        // that follows then shows the miss.
        Host.RunUntil(() => s.anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f, 1);
        Input.Tap(button);
        Host.Frames(2);
    }

    /// <summary>
    /// Each call adds a new tagged HitBox under the player and delivers one trigger stay to the
    /// enemy's body, with no frame run.
    /// </summary>
    void Hit(string tag) => body.Touch(World.Obj("HitBox", tag, s.playerObj), "OnTriggerStay2D");

    /// <summary>
    /// Instantiated copies get the "(Clone)" suffix, so the inactive template itself is not
    /// counted.
    /// </summary>
    static int Clones(string name) => Host.AllObjects.Count(o => o.name == name + "(Clone)");

    [Fact]
    public void AttackComboHurtsAndKnocksOutAnEnemy()
    {
        Build();
        // The first tap from idle starts the combo. Each later tap, made 40% into the current
        // move, chains the next move in the order one, three, two, four.
        Input.Tap("AttackOne");
        Host.Frame();
        Assert.Equal("attack_close_one", s.anim.State());
        foreach (var next in new[] { "attack_close_three", "attack_close_two", "attack_close_four" })
        {
            TapLate("AttackOne");
            Assert.Equal(next, s.anim.State());
        }

        // A light hit takes 1 of the 5 health points and turns the neutral enemy hostile.
        Hit("player_damage_01");
        Host.Frame();
        Assert.Equal("hurt_minor", enemyAnim.State());
        Assert.Equal(4, enemy.enemy_health);
        Assert.True(enemy.MIND_STATE_HOSTILE);
        Assert.False(enemy.MIND_STATE_NEUTRAL);

        Host.Frames(3);
        // A heavy hit takes 3 points: 4 becomes 1.
        Hit("player_damage_heavy");
        Host.Frame();
        Assert.Equal("hurt_heavy", enemyAnim.State());
        Assert.Equal(1, enemy.enemy_health);
        Host.RunUntil(() => enemyAnim.State() == "hurt_heavy_fall_land", 2);

        // The last point is taken with no frame run. Health is 0 and one blood copy exists at
        // once, and the KO state follows within 0.5 s.
        Hit("player_damage_01");
        Assert.Equal(0, enemy.enemy_health);
        Assert.Equal(1, Clones("BloodSplatter"));
        Host.Seconds(0.5f);
        Assert.Equal("KO_two", enemyAnim.State());
        Assert.True(enemy.ENEMY_KO);
        // A knocked-out enemy takes no further hurt state.
        Hit("player_damage_01");
        Host.Frame();
        Assert.Equal("KO_two", enemyAnim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EarlyInAnEvadeOrAComboThePlayerTurnsBack()
    {
        foreach (var state in new[] { "evade", "attack_close_one" })
        {
            // Each state gets a fresh build, with the player starting out facing right.
            Build(st => st.player.PLAYER_START_RIGHT = true);
            s.anim.Play(state);
            Host.Frame();
            // Pushing left during the first two frames of the move turns the player.
            Input.SetAxis("Horizontal", -1);
            Host.Frames(2);
            Assert.False(s.player.facingRight, state);
        }
    }

    /// <summary>Each learned move, by the taps that lead to it ("S": the stance held, "U": up pushed; each tap 40% into the state
    /// before), and the state the last tap gives without and with the move's upgrade.</summary>
    [Fact]
    public void LearnedFatterCutNeedsItsUpgrade()
    {
        // Each row holds the setter for the upgrade, the taps and the expected states. In the
        // skipping-rope row, the "" tap from idle gives attack_close_one. The held-stance tap then
        // gives attack_close_three with PLAYER_SKIPPING_ROPE at 0, or fat_skipping_rope with it at
        // 1.
        foreach (var (learn, taps, without, learned) in new (System.Action<int>, string[], string, string)[] {
            (n => GlobalVars.PLAYER_FATTY_CUT = n, new[] { "SU" }, "stance_attack_one", "fatter_cut"),
            (n => GlobalVars.PLAYER_FATTY_CUT = n, new[] { "S", "SU" }, "stance_attack_one", "fatter_cut"),
            (n => GlobalVars.PLAYER_SKIPPING_ROPE = n, new[] { "", "S" }, "attack_close_three", "fat_skipping_rope"),
            (n => { GlobalVars.PLAYER_SKIPPING_ROPE = 1; GlobalVars.PLAYER_TRIPLE_MANTIS = n; }, new[] { "", "S", "" }, "fat_skipping_rope", "fat_triple_mantis"),
            (n => GlobalVars.PLAYER_DOUBLE_DUTCH = n, new[] { "", "", "S" }, "attack_close_two", "fat_double_dutch") })
            for (int n = 0; n < 2; n++)
            {
                Build();
                // The upgrade is written to the GlobalVars static after Build.
                learn(n);
                foreach (var tap in taps)
                {
                    if (tap.Contains('S')) Input.Press("Tendril"); else Input.Release("Tendril");
                    Input.SetAxis("Vertical", tap.Contains('U') ? 1 : 0);
                    TapLate("AttackOne");
                }
                Assert.Equal(n == 0 ? without : learned, s.anim.State());
                // Released so the next round starts with no stance and no up axis.
                Input.Release("Tendril");
                Input.SetAxis("Vertical", 0);
            }
    }

    [Fact]
    public void EachHitTagDealsItsDamageOnlyToNeutralOrHostileEnemiesWhenUnpaused()
    {
        Build();
        // Each row holds a tag, the enemy state it gives and its damage. The dynamic hit gives
        // hurt_heavy but takes no health.
        foreach (var (tag, state, damage) in new[] { ("player_damage_mid", "hurt_minor_mid", 1), ("player_damage_medium", "hurt_medium", 2),
            ("player_dmg_upwards", "hurt_heavy", 1), ("player_dmg_dynamic", "hurt_heavy", 0) })
        {
            // Each round restarts at 5 health in hostile idle, from the start of the state, with a
            // frame to apply it.
            enemy.enemy_health = 5;
            enemyAnim.Play("idle_hostile", -1, 0);
            Host.Frame();
            Hit(tag);
            Host.Frame();
            Assert.True(enemyAnim.GetCurrentAnimatorStateInfo(0).IsName(state), tag);
            Assert.Equal(5 - damage, enemy.enemy_health);
            Assert.True(enemy.MIND_STATE_HOSTILE);
        }

        // A hard pause drops the first heavy hit, and a friendly enemy ignores the second. Health
        // was 5 after the dynamic round's 0 damage and stays 5, where one heavy hit would have
        // left 2.
        GlobalVars.PAUSE_HARD = true;
        Hit("player_damage_heavy");
        GlobalVars.PAUSE_HARD = false;
        enemy.MIND_STATE_HOSTILE = false;
        enemy.MIND_STATE_FRIENDLY = true;
        Hit("player_damage_heavy");
        Assert.Equal(5, enemy.enemy_health);
        Assert.True(enemy.MIND_STATE_FRIENDLY);
    }

    /// <summary>A stealth zone behind the enemy holding the given components, touched by the player's body and feet.</summary>
    GameObject StealthZone(Stage st, params System.Type[] parts)
    {
        var zone = World.Obj("StealthZone");
        // Each component gets this build's enemy through Set.
        foreach (var part in parts) ((MonoBehaviour)zone.AddComponent(part)).Set("enemy", enemy);
        // Both the player's body and its feet stay in the zone every fixed step.
        Touching(zone, st.playerObj);
        Touching(zone, feet);
        return zone;
    }

    [Fact]
    public void AttackBehindAnUnawareEnemyTakesItDown()
    {
        // The enemy faces left at x 5, so a player at x 7 stands behind it.
        Build(st => { StealthZone(st, typeof(StealthArea), typeof(StealthHurtArea)); st.playerObj.transform.position = new Vector3(7, 0, 0); });
        Host.Frames(3);
        // Three frames in the zone put the player's layer 3 at full weight and set do_stealth.
        Assert.Equal(1f, s.anim.GetLayerWeight(3));
        Assert.True(s.anim.GetBool("do_stealth"));

        // Four frames after one AttackOne tap, both sides are in their takedown states and the
        // stealth layer and flag are cleared.
        Input.Tap("AttackOne");
        Host.Frames(4);
        Assert.Equal("TD", enemyAnim.State());
        Assert.True(enemy.ENEMY_DEAD);
        Assert.Equal("take_down_1", s.anim.State());
        Assert.Equal(0f, s.anim.GetLayerWeight(3));
        Assert.False(s.anim.GetBool("do_stealth"));
        // The player is moved away, yet 2 s later it is back at x 7 to two decimals, so the
        // takedown keeps it where it started.
        s.playerObj.transform.position = new Vector3(0, 0, 0);
        Host.Seconds(2f);
        Assert.Equal(7f, s.playerObj.transform.position.x, 2);
        Assert.Equal("take_down_1", s.anim.State());

        // take_down_1 ends within 3.5 s of the tap and returns to idle.
        Host.Seconds(1.5f);
        Assert.Equal("idle", s.anim.State());
        Assert.False(s.anim.GetBool("do_stealth"));
        enemy.ENEMY_DEAD = false; // up again, unaware: a later AttackOne takes it down again
        enemyAnim.Play("idle");
        Input.Tap("AttackOne");
        Host.Frames(4);
        Assert.Equal("take_down_1", s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void RejectTakesDownOnTheGroundFromBehindAndFromAbove()
    {
        foreach (var (zone, playerState, enemyState, playerTD) in new[] {
            (typeof(StealthKillGround), "idle", "TD", "take_down_1"), (typeof(StealthKillBackCracker), "idle", "TD", "take_down_2"),
            (typeof(StealthKillAir), "fall", "TD_air", "take_down_air") })
        {
            Build(st => StealthZone(st, zone));
            // For the air takedown the ground contact is switched off, so the player is in the air
            // playing fall.
            playerGround.gameObject.SetActive(playerState == "idle");
            s.anim.Play(playerState);
            Input.Tap("Reject");
            Host.Frames(2);
            // The enemy state, the player's takedown state and the enemy's death are checked
            // together.
            Assert.Equal((enemyState, playerTD, true), (enemyAnim.State(), s.anim.State(), enemy.ENEMY_DEAD));
        }
        // Only the last build is left here, the air takedown, which puts the player 3 units above
        // the enemy.
        Assert.Equal(3f, s.playerObj.transform.position.y - enemy.transform.position.y, 2);
        Host.Seconds(3.1f);
        Assert.Equal("fall", s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TakedownOnAnAlertedEnemyDoesNothing()
    {
        Build(st => StealthZone(st, typeof(StealthHurtArea), typeof(StealthKillGround)));
        // The enemy's body sensing the player turns it hostile at once, and it taunts with
        // emote_disrespect.
        body.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.True(enemy.MIND_STATE_HOSTILE);
        Assert.Equal("emote_disrespect", enemyAnim.State());

        // Neither an attack nor a Reject takes down an alerted enemy, even inside zones with
        // StealthHurtArea and StealthKillGround.
        Input.Tap("AttackOne");
        Host.Frames(3);
        Input.Tap("Reject");
        Host.Frames(3);
        Assert.False(enemy.ENEMY_DEAD);
        Assert.NotEqual("TD", enemyAnim.State());
        Assert.NotEqual("take_down_1", s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EvadeAtCoverPutsThePlayerAndHostilesIntoCover()
    {
        PlayerCover cover = null;
        GameObject pos = null;
        Build(st =>
        {
            var spot = World.Obj("Cover");
            pos = World.Obj("POS", parent: spot);
            // The POS child at x 3 is where the cover places both the player and the enemy.
            pos.transform.position = new Vector3(3, 0, 0);
            cover = spot.Add<PlayerCover>();
            cover.IS_HUGGING = true;
            cover.Set("POS", pos);
            cover.PLAYER_ANIM_STATE_IN = "cover_type_wall_idle";
            cover.ENEMY_ANIM_STATE_IN = "cover_type_desk_in";
            cover.ENEMY_ANIM_STATE_OUT = "cover_type_desk_out";
            cover.ENEMY_FACING_LEFT = true;
            cover.cover_timer_total = 50;
            cover.cool_off_total = 100;
            // Both the player and the enemy stay inside the cover spot every fixed step.
            Touching(spot, st.playerObj);
            Touching(spot, enemy.gameObject);
            enemy.MIND_STATE_NEUTRAL = false;
            enemy.MIND_STATE_HOSTILE = true;
            enemy.ENEMY_CAN_TAKE_COVER = true;
        });
        // Holding Evade at the cover puts the player in wall cover near x 3 within three frames,
        // and the hostile enemy in desk cover at x 3.
        Input.Press("Evade");
        Host.Frames(3);
        Assert.Equal("cover_type_wall_idle", s.anim.State());
        Assert.InRange(s.playerObj.transform.position.x, 2.5f, 3.5f);
        Assert.Equal("cover_type_desk_in", enemyAnim.State());
        Assert.Equal(3f, enemy.transform.position.x, 2);

        // After 0.5 s both still hold cover, and the enemy comes out within a further 1 s.
        Host.Seconds(0.5f);
        Assert.Equal("cover_type_wall_idle", s.anim.State());
        Assert.Equal("cover_type_desk_in", enemyAnim.State());
        Assert.True(Host.RunUntil(() => enemyAnim.State() == "cover_type_desk_out", 1f));

        // Letting go of Evade takes the player out of cover within six frames.
        Input.Release("Evade");
        Host.Frames(6);
        Assert.Equal("cover_type_wall_out", s.anim.State());
        Assert.Empty(Host.Errors);
    }
}
