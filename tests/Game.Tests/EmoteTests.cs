// Emotes (the wheel, the emote, and how enemies, the crowd and pop-ups take it) and the mind bond
// (probe, seduce, nightmare, cage, and the soul the cage gives), through Player, EmoteScreen(Class),
// Btn_*, AnalogueStick, BodyCollision, SentientEnemy, Emote_indicator, Populous, PopulousState, AnimState,
// Popups, PopupShell, Stink, MindZone, MindBondScreen(Class), MindBondStick, MindBondBtn_*, MindBond_Cage_btn,
// GridScreen(Class), Nightmare, SoulCageParticle, SoulSpew and MindParticles.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scene both classes use: a grounded player, one neutral enemy beside it, the emote wheel,
/// the bond screen, the grid screen and the prefabs the player and the enemy spawn.</summary>
public class EmoteScene
{
    static readonly string[] PlayerStates = {
        "idle:can_attack", "fall:falling:1", "emote_fight:emoting:1:idle", "emote_stop:emoting:1:idle",
        "emote_respect:emoting:1:idle", "emote_respect_2:emoting:1:idle", "emote_respect_3:emoting:1:idle", "emote_respect_4:emoting:1:idle",
        "emote_disrespect:emoting:1:idle", "emote_disrespect_2:emoting:1:idle", "emote_disrespect_3:emoting:1:idle", "emote_disrespect_4:emoting:1:idle",
        "mind_bond_enter:mind_bonding:0.3:mind_bond_loop", "mind_bond_loop:mind_bonding", "mind_bond_exit::0.5:idle",
        "reject:rejecting:1", "reject_complete::0.5:idle", "turn::0.3:idle", "run_turn::0.3:idle", "run:running", "jog", "walk" };

    static readonly string[] EnemyStates = {
        "idle:can_attack", "idle_hostile:can_attack", "emote_disrespect::1:idle_hostile", "emote_respect::1:idle_hostile",
        "emote_respect_2::1:idle_hostile", "emote_wait::1:idle_hostile", "hurt_nightmare:nightmare:3:idle_hostile", "KO_mind_cage:KO" };

    static readonly string[] StickStates = {
        "analogue_default", "analogue_up", "analogue_down", "analogue_left", "analogue_right",
        "analogue_up_left", "analogue_up_right", "analogue_down_left", "analogue_right_down" };

    public Stage s;
    public SentientEnemy enemy;
    public Animator enemyAnim, indicator, wheelAnim, bondAnim, gridAnim, soulAnim;
    public GameObject ground, body, emoteArea, wheel, bond, grid, stick, bondStick, soulData, mistPrefab, soulPrefab;
    public Animator[] emoteBtns, bondBtns;

    public static EmoteScene Build(System.Action<EmoteScene> more = null)
    {
        var e = new EmoteScene();
        e.s = Stage.Build(PlayerStates, st =>
        {
            World.Obj("CamPit", "CAM_PIT").Add<BoxCollider2D>();
            e.emoteArea = World.Obj("EmoteArea", "emote_area", st.playerObj);
            var ground = e.ground = World.Obj("Ground", "platform_ground");
            ground.Add<Ground>();

            // The enemy (its prefabs first), with its mood indicator, its probed soul and a mind collider.
            e.mistPrefab = Host.Prefab(World.Obj("Mist"));
            e.mistPrefab.Add<BoxCollider2D>(); e.mistPrefab.Add<Nightmare>();
            e.soulPrefab = Host.Prefab(World.Obj("Soul"));
            e.soulPrefab.Anim("soul_cage_idle", "soul_absorb_cage");
            e.soulPrefab.Add<BoxCollider2D>();
            var cage = e.soulPrefab.Add<SoulCageParticle>();
            cage.Set("mistPreFab", World.Obj("SoulMist", parent: e.soulPrefab));
            var dynasty = new AnimatorOverrideController { runtimeAnimatorController = st.anim.runtimeAnimatorController };
            cage.Set("DynastyHuru", dynasty).Set("NoirHuru", dynasty);
            cage.TYPE = "DYNASTY";
            e.enemy = Enemy("Enemy", 3, ground);
            var enemyObj = e.enemy.gameObject;
            e.enemyAnim = enemyObj.GetComponent<Animator>();
            e.soulData = enemyObj.transform.Find("SoulData").gameObject;
            e.soulAnim = e.soulData.GetComponent<Animator>();
            e.enemy.Set("soulAnim", e.soulAnim).Set("mistPreFab", e.mistPrefab).Set("soulPreFab", e.soulPrefab);
            e.enemy.TRUST_RATE = 70;
            var ind = World.Obj("Indicator", parent: enemyObj);
            e.indicator = ind.Anim("e_indi_default:inactive", "e_indi_fade_in_friendly:friendly", "e_fade_in_neutral:neutral",
                "e_fade_in_hostile:hostile", "inactive_trust@1:inactive_trust", "trust_up@1::0.5:inactive_trust");
            ind.Add<Emote_indicator>().Set("enemy", e.enemy);
            e.enemy.Set("emoteIndicator", ind.GetComponent<Emote_indicator>());
            e.body = World.Obj("Body", parent: enemyObj);
            e.body.Add<BodyCollision>().Set("enemy", e.enemy);
            Contact.Keep(e.body, e.emoteArea);
            var mind = World.Obj("Mind", "baddy_01", enemyObj);
            var zone = World.Obj("MindZone", parent: st.playerObj);
            zone.Add<MindZone>().Set("playerClass", st.player);
            Contact.Keep(zone, mind);

            // The emote wheel: EmoteScreen shows it, EmoteScreenClass animates it; four buttons and the stick.
            var wheelRoot = World.Obj("EmoteScreen");
            e.wheel = World.Obj("Wheel", parent: wheelRoot);
            wheelRoot.Add<EmoteScreen>().Set("screen", e.wheel).Set("player", st.player);
            e.wheelAnim = e.wheel.Anim("emo_enter::0.3:emo_loop", "emo_loop", "emo_exit::0.3");
            e.wheel.Add<EmoteScreenClass>().Set("screen", e.wheel).Set("player", st.player).Set("playerAudio", st.playerAudio);
            e.emoteBtns = new[] { typeof(Btn_Fight), typeof(Btn_Stop), typeof(Btn_Respect), typeof(Btn_Disrespect) }.Select(t =>
            {
                var b = World.Obj(t.Name, parent: e.wheel);
                var a = b.Anim("btn_loop:unlit", "btn_lit:lit", "btn_confirm:confirm");
                ((MonoBehaviour)b.AddComponent(t)).Set("btn", b).Set("player", st.player).Set("playerAudio", st.playerAudio);
                return a;
            }).ToArray();
            e.stick = World.Obj("Stick", parent: e.wheel);
            e.stick.Anim(StickStates);
            e.stick.Add<AnalogueStick>().Set("player", st.player);

            // The bond screen: MindBondScreen shows it, MindBondScreenClass animates it; four choices and the stick.
            var bondRoot = World.Obj("MindBondScreen");
            e.bond = World.Obj("Bond", parent: bondRoot);
            e.bondAnim = e.bond.Anim("MB_interface_anim_loop", "MB_interface_exit::0.3", "MB_interface_confirmed::0.3");
            e.bondStick = World.Obj("BondStick", parent: e.bond);
            e.bondStick.Anim(StickStates);
            e.bondStick.Add<MindBondStick>().Set("player", st.player);
            e.bondBtns = new[] { typeof(MindBondBtn_Probe), typeof(MindBondBtn_Seduce), typeof(MindBondBtn_Nightmare), typeof(MindBond_Cage_btn) }.Select(t =>
            {
                var b = World.Obj(t.Name, parent: e.bond);
                var a = b.Anim("btn_loop:unlit", "btn_lit:lit", "btn_activate:active");
                ((MonoBehaviour)b.AddComponent(t)).Set("btn", b).Set("player", st.player).Set("playerAudio", st.playerAudio);
                return a;
            }).ToArray();
            var screen = bondRoot.Add<MindBondScreen>();
            screen.screen = e.bond; screen.mindBondFX = World.Obj("MindBondFX", parent: bondRoot); screen.player = st.player;
            screen.btn_probe = e.bondBtns[0].gameObject; screen.btn_seduce = e.bondBtns[1].gameObject;
            screen.btn_nightmare = e.bondBtns[2].gameObject; screen.btn_mind_cage = e.bondBtns[3].gameObject;
            var bondClass = e.bond.Add<MindBondScreenClass>();
            bondClass.screen = e.bond; bondClass.bond_stick = e.bondStick; bondClass.player = st.player; bondClass.brainAnim = st.anim;
            bondClass.Set("playerAudio", st.playerAudio);

            // The probe's grid.
            var gridRoot = World.Obj("GridScreen");
            e.grid = World.Obj("Grid", parent: gridRoot);
            gridRoot.Add<GridScreen>().Set("screen", e.grid).Set("player", st.player);
            e.gridAnim = e.grid.Anim("grid_default:grd_inactive", "grid_enter::0.5:grid_loop", "grid_loop:grd_active", "grid_exit::0.5");
            e.grid.Add<GridScreenClass>().Set("screen", e.grid);

            // What the player spawns: mind particles, the rejected soul, the stink cloud.
            var particles = Host.Prefab(World.Obj("MindParticles"));
            particles.Add<MindParticles>().Set("particle", particles.Add<ParticleSystem>());
            st.player.mindParticles = particles;
            var spew = Host.Prefab(World.Obj("RejectedSoul"));
            spew.Add<SoulSpew>().SoundChannel = World.Channel(spew, "spew_channel");
            spew.GetComponent<SoulSpew>().Set("itemPreFab", World.Obj("Spew", parent: spew));
            st.player.rejectedSoul = spew;
            var stink = Host.Prefab(World.Obj("Stink"));
            stink.Add<BoxCollider2D>(); stink.Add<Stink>();
            st.player.stink_projectile_01 = stink;
            st.player.HuruController = st.anim.runtimeAnimatorController;
            more?.Invoke(e);
        });
        e.s.Stand();
        e.s.body.gravityScale = 0;
        e.s.anim.Play("idle");
        e.enemyAnim.Play("idle");
        e.indicator.Play("e_indi_default"); e.indicator.Play("inactive_trust");
        e.wheelAnim.Play("emo_enter");
        e.gridAnim.Play("grid_default");
        foreach (var b in e.emoteBtns.Concat(e.bondBtns)) b.Play("btn_loop");
        Host.Frame();
        return e;
    }

    /// <summary>A neutral enemy (IS_EVIL 1, resistance 1) standing on the ground at x, facing left, with its audio and probed-soul object.</summary>
    public static SentientEnemy Enemy(string name, float x, GameObject ground)
    {
        var enemyObj = World.Obj(name, "enemy");
        enemyObj.transform.position = new Vector3(x, 0, 0);
        enemyObj.Add<Rigidbody2D>().gravityScale = 0;
        enemyObj.Add<BoxCollider2D>();
        enemyObj.Anim(EnemyStates);
        enemyObj.Add<MeshRenderer>();
        var voice = World.Obj("EnemyAudio", parent: enemyObj);
        var audio = voice.Add<EnemyAudio>();
        audio.SoundChannels = Enumerable.Range(0, 4).Select(i => World.Channel(voice, "e_channel_0" + i)).ToArray();
        var soulData = World.Obj("SoulData", parent: enemyObj);
        soulData.Anim("soul_friendly", "soul_neutral", "soul_hostile");
        var enemy = enemyObj.Add<SentientEnemy>();
        enemy.enemyAudio = audio;
        enemy.Set("soulProbedDadta", soulData);
        enemy.enemy_health_total = 5;
        enemy.MIND_STATE_NEUTRAL = true;
        enemy.ENEMY_PATROL_TOTAL = 100000;
        enemy.IS_EVIL = 1;
        enemy.MIND_RESISTANCE = 1;
        Contact.Keep(ground, enemyObj, "OnCollisionStay2D");
        return enemy;
    }

    /// <summary>Holds the Emote axis and a direction, then taps AttackOne when the button is lit.</summary>
    public void Emote(float x, float y, int button)
    {
        Input.SetAxis("Emote", 1);
        Input.SetAxis("Horizontal", x); Input.SetAxis("Vertical", y);
        Host.RunUntil(() => emoteBtns[button].State() == "btn_lit", 1);
        Confirm(() => emoteBtns[button].State() == "btn_confirm");
        Input.SetAxis("Emote", 0); Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 0);
    }

    /// <summary>Taps AttackOne until the confirm shows (a frame with no fixed step misses the tap, as in the game).</summary>
    public void Confirm(System.Func<bool> done)
    {
        for (int i = 0; i < 3 && !done(); i++) { Input.Tap("AttackOne"); Host.Frames(3); }
    }

    /// <summary>Holds MindBond beside the enemy: the player's controller enters the bond loop on do_mind_bond.</summary>
    public void EnterBond()
    {
        Input.Press("MindBond");
        Host.Frame();
        Assert.True(s.anim.GetBool("do_mind_bond"));
        s.anim.Play("mind_bond_enter");
        Host.RunUntil(() => enemy.MIND_STATE_INTERFACE, 3);
    }

    /// <summary>Holds a diagonal in the bond and confirms the lit choice.</summary>
    public void Choose(float x, float y, int button)
    {
        Input.SetAxis("Horizontal", x); Input.SetAxis("Vertical", y);
        Host.RunUntil(() => bondBtns[button].State() == "btn_lit", 1);
        Confirm(() => bondBtns[button].State() == "btn_activate");
    }
}

public class EmoteTests
{
    [Fact]
    public void RespectFromTheWheelWinsAnEnemyAsAnAlly()
    {
        var e = EmoteScene.Build();
        Input.SetAxis("Emote", 1);
        Host.Frames(3);
        Assert.True(e.wheel.activeSelf);
        Assert.Equal("emo_enter", e.wheelAnim.State());

        e.Emote(0, 1, 2);
        Assert.True(GlobalVars.BTN_CONFIRM);
        Assert.StartsWith("emote_respect", e.s.anim.State());
        Assert.True(Host.RunUntil(() => GlobalVars.EMOTE_RESPECT, 1));
        Assert.InRange(e.s.anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.8f, 0.9f);
        Host.Frames(2);

        // The neutral enemy turns hostile with more trust; a second respect wins it.
        Assert.True(e.enemy.MIND_STATE_HOSTILE);
        Assert.Equal(90, e.enemy.TRUST_RATE);
        Assert.Equal("trust_up", e.indicator.State(1));
        Assert.True(Host.RunUntil(() => !e.wheel.activeSelf, 4));
        e.Emote(0, 1, 2);
        Assert.True(Host.RunUntil(() => e.enemy.MIND_STATE_FRIENDLY, 1));
        Assert.Equal("A", e.enemy.TEAM);
        Assert.Equal("emote_respect", e.enemyAnim.State());
        Host.Frames(2);
        Assert.Equal("e_indi_fade_in_friendly", e.indicator.State());

        Assert.True(Host.RunUntil(() => !e.wheel.activeSelf, 4));
        Assert.Equal("idle", e.s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachDirectionPlaysItsEmoteWhoseFlagRisesAtItsPointAndTheEnemyReacts()
    {
        foreach (var (x, y, button, state, point, hostileTrust, enemyState) in new[] {
            (-1f, 0f, 0, "emote_fight", 0.8f, 60, "emote_disrespect"),
            (1f, 0f, 1, "emote_stop", 0.3f, 120, "emote_disrespect"),
            (0f, -1f, 3, "emote_disrespect", 0.8f, 0, "emote_disrespect") })
        {
            var e = EmoteScene.Build();
            e.Emote(x, y, button);
            Assert.StartsWith(state, e.s.anim.State());
            Assert.True(Host.RunUntil(() => GlobalVars.EMOTE_FIGHT || GlobalVars.EMOTE_STOP || GlobalVars.EMOTE_DISRESPECT, 1));
            Assert.InRange(e.s.anim.GetCurrentAnimatorStateInfo(0).normalizedTime, point, point + 0.1f);
            Host.Frames(2);
            Assert.Equal((true, false, "B", hostileTrust, enemyState),
                (e.enemy.MIND_STATE_HOSTILE, e.enemy.MIND_STATE_NEUTRAL, e.enemy.TEAM, e.enemy.TRUST_RATE, e.enemyAnim.State()));
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void OneConfirmHoldsTheWheelAndTheOtherButtonsUntilItClears()
    {
        var e = EmoteScene.Build();
        e.s.anim.Play("fall");
        Host.Frame();
        Input.SetAxis("Emote", 1);
        Host.Frames(3);
        Assert.False(e.wheel.activeSelf);

        e.s.anim.Play("idle");
        e.Emote(-1, 0, 0);
        Assert.Equal("emote_fight", e.s.anim.State());
        e.s.anim.Play("idle");
        Input.SetAxis("Emote", 1); Input.SetAxis("Horizontal", 1);
        Host.Frames(5);
        Input.Tap("AttackOne");
        Host.Frames(5);
        Assert.Equal("btn_confirm", e.emoteBtns[0].State());
        Assert.Equal("btn_loop", e.emoteBtns[1].State());
        Assert.Equal("idle", e.s.anim.State());
        Assert.True(e.wheel.activeSelf);

        Assert.True(Host.RunUntil(() => !GlobalVars.BTN_CONFIRM, 3));
        Host.Frames(3);
        Assert.Equal("btn_lit", e.emoteBtns[1].State());
    }

    [Fact]
    public void TheStickShowsDiagonalsCancelsOppositesAndRecentres()
    {
        var e = EmoteScene.Build();
        var stick = e.stick.GetComponent<Animator>();
        Input.SetAxis("Emote", 1);
        Host.Frames(2);
        Input.SetAxis("Horizontal", -1); Input.SetAxis("Vertical", -1);
        Host.Frames(3);
        Assert.Equal("analogue_down_left", stick.State());

        Input.SetAxis("Vertical", 0); Input.SetAxis("Horizontal", 1); Input.SetAxis("DpadX", -1);
        Host.Frames(3);
        Assert.False(e.s.player.btn_left_active || e.s.player.btn_right_active);

        Input.SetAxis("Horizontal", 0); Input.SetAxis("DpadX", 0);
        Host.Seconds(0.3f);
        Assert.NotEqual("analogue_default", stick.State());
        Host.Seconds(0.2f);
        Assert.Equal("analogue_default", stick.State());
    }

    [Fact]
    public void EnemyTakesOneEmoteInItsCooldownAndRespectWinsOnlyWhoCanBeWon()
    {
        var e = EmoteScene.Build();
        GlobalVars.EMOTE_STOP = true;
        Host.Frames(2);
        Assert.Equal(120, e.enemy.TRUST_RATE);
        GlobalVars.EMOTE_STOP = false;
        Host.Seconds(0.5f);
        GlobalVars.EMOTE_DISRESPECT = true;
        Host.Frames(2);
        Assert.Equal(120, e.enemy.TRUST_RATE);
        Host.Seconds(0.8f);
        Assert.False(GlobalVars.EMOTE_DISRESPECT);
        GlobalVars.EMOTE_DISRESPECT = true;
        Host.Frames(2);
        Assert.Equal(0, e.enemy.TRUST_RATE);

        // Respect: a hostile enemy of IS_EVIL 3 is never won; above the seduced tally's max no one is.
        foreach (var (evil, tally, friendly) in new[] { (3, 0, false), (1, 1, false), (1, 0, true) })
        {
            e = EmoteScene.Build();
            e.enemy.IS_EVIL = evil;
            e.enemy.Alerted();
            e.enemy.TRUST_RATE = 90;
            GlobalVars.ENEMIES_SEDUCED_TALLEY = tally;
            GlobalVars.EMOTE_RESPECT = true;
            Host.Frames(2);
            Assert.Equal((friendly, !friendly), (e.enemy.MIND_STATE_FRIENDLY, e.enemy.MIND_STATE_HOSTILE));
        }

        e.enemy.ENEMY_KO = true;
        GlobalVars.EMOTE_RESPECT = false;
        GlobalVars.EMOTE_DISRESPECT = true;
        Host.Seconds(1.5f);
        Assert.True(e.enemy.MIND_STATE_FRIENDLY);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheIndicatorShowsTheMoodByTrust()
    {
        foreach (var (friendly, probed, trust, shown) in new[] {
            (true, false, 51, "e_indi_fade_in_friendly"), (true, false, 50, "e_fade_in_neutral"),
            (false, true, 21, "e_fade_in_neutral"), (false, true, 20, "e_fade_in_hostile"), (false, false, 10, "e_indi_default") })
        {
            var e = EmoteScene.Build();
            e.enemy.Alerted();
            e.enemy.MIND_STATE_FRIENDLY = friendly;
            e.enemy.MIND_STATE_HOSTILE = !friendly;
            e.enemy.BEEN_PROBED = probed;
            e.enemy.TRUST_RATE = trust;
            Host.Frames(3);
            Assert.Equal(shown, e.indicator.State());
        }
    }

    /// <summary>A crowd member walking left at x, touched by the player's emote area.</summary>
    static Populous Denizen(EmoteScene e, float x, bool overlay = false)
    {
        var d = World.Obj("Denizen", "denizen");
        d.transform.position = new Vector3(x, 0, 0);
        d.Add<Rigidbody2D>().gravityScale = 0;
        d.Add<BoxCollider2D>();
        d.Anim("NPC_Populous_walk_male:walking", "NPC_Populous_walk_male_2:walking", "NPC_Populous_idle_male:can_do", "NPC_Populous_empty",
            "walk_arms@1", "wander@1:wonder", "populous_turn@2::0.3", "not_emoting@3:not_emoting",
            "populous_emote_good_1@3::1:not_emoting", "populous_emote_good_2@3::1:not_emoting", "populous_emote_good_3@3::1:not_emoting",
            "populous_emote_good_4@3::1:not_emoting", "Populous_emote_bad_1@3::1:not_emoting", "Populous_emote_bad_2@3::1:not_emoting",
            "Populous_emote_bad_3@3::1:not_emoting", "Populous_emote_smelt_bad@3::1:not_emoting").Play("not_emoting");
        var pop = d.Add<Populous>();
        pop.POSITION = World.Obj("Home").transform;
        pop.animState = World.Obj("AnimState", parent: d).Add<AnimState>();
        pop.walk_speed = 2;
        pop.reset_delay_total = 100000;
        pop.Set("OVERLAY", overlay);
        Contact.Keep(d, e.emoteArea);
        return pop;
    }

    [Fact]
    public void CrowdMembersAnswerRespectAndDisrespectUnlessOverlaid()
    {
        Populous pop = null, overlaid = null;
        var e = EmoteScene.Build(sc => { pop = Denizen(sc, 2); overlaid = Denizen(sc, 2.5f, true); });
        pop.anim.Play("NPC_Populous_walk_male"); overlaid.anim.Play("NPC_Populous_walk_male");
        Host.Frames(2);
        Assert.True(pop.rigid.velocity.x < 0);

        e.Emote(0, 1, 2);
        Assert.True(Host.RunUntil(() => pop.anim.State(3) != "not_emoting", 1));
        Assert.StartsWith("populous_emote_good_", pop.anim.State(3));
        Assert.Equal(1f, pop.anim.GetLayerWeight(3));
        Assert.Equal("not_emoting", overlaid.anim.State(3));

        Assert.True(Host.RunUntil(() => !GlobalVars.BTN_CONFIRM && pop.anim.State(3) == "not_emoting"
            && pop.anim.State() == "NPC_Populous_walk_male", 12));
        e.Emote(0, -1, 3);
        Assert.True(Host.RunUntil(() => pop.anim.State() == "NPC_Populous_idle_male", 1));
        Host.Frame();
        Assert.Equal(0f, pop.rigid.velocity.x);
        Assert.Equal("populous_turn", pop.anim.State(2));
        Assert.True(Host.RunUntil(() => pop.anim.State() == "NPC_Populous_walk_male", 11));
        Assert.Equal("NPC_Populous_walk_male", overlaid.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLastGoodAndBadReactionsCanBeDrawnAndEachResumesAfterItsOwnDelay()
    {
        Populous pop = null;
        var e = EmoteScene.Build(sc => pop = Denizen(sc, 2));
        foreach (var (emote, last) in new[] { ("emote_respect", "populous_emote_good_4"), ("emote_disrespect", "Populous_emote_bad_3") })
        {
            bool drawn = false; // the last of each draw also stops the walk
            for (int i = 0; i < 40 && !drawn; i++)
            {
                pop.CancelInvoke();
                pop.anim.Play("NPC_Populous_walk_male"); pop.anim.Play("not_emoting");
                e.s.anim.Play(emote, 0, 0.5f);
                Host.Frames(3);
                drawn = pop.anim.State(3) == last && pop.anim.State() == "NPC_Populous_idle_male";
            }
            Assert.True(drawn, last);
        }
        int delay = (int)pop.Get("random_reset"); // drawn for the last reaction, up to three frames back
        float stopped = Time.time - 0.05f;
        Assert.True(Host.RunUntil(() => pop.anim.State() == "NPC_Populous_walk_male", 10));
        Assert.InRange(Time.time - stopped, delay, delay + 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWalkZoneSwapsTheWalkOfDenizensFacingItsWayAndAResetHandsItBack()
    {
        Populous pop = null;
        PopulousState zone = null;
        EmoteScene.Build(sc =>
        {
            pop = Denizen(sc, 2);
            zone = World.Obj("WalkZone").Add<PopulousState>();
            zone.ANIM_STATE = "NPC_Populous_walk_male_2"; zone.ANIM_STATE_2 = "walk_arms"; zone.ANIM_STATE_3 = "wander";
            zone.LAYER = 1; zone.WEIGHT = 1;
        });
        pop.anim.Play("NPC_Populous_walk_male");
        zone.FACING_RIGHT = true;
        zone.gameObject.Touch(pop.gameObject);
        Host.Frame();
        Assert.Equal("NPC_Populous_walk_male", pop.anim.State());
        Assert.False(pop.animState.DISABLE);

        zone.FACING_RIGHT = false;
        zone.gameObject.Touch(pop.gameObject);
        Host.Frame();
        Assert.Equal(("NPC_Populous_walk_male_2", "wander", 1f), (pop.anim.State(), pop.anim.State(1), pop.anim.GetLayerWeight(1)));
        Assert.True(pop.animState.DISABLE);

        Host.Seconds(0.5f);
        Assert.True(pop.transform.position.x < 2);
        pop.OnBecameInvisible();
        Assert.Equal((2f, false, 0f), (pop.transform.position.x, pop.animState.DISABLE, pop.anim.GetLayerWeight(1)));
        Host.Frame();
        Assert.Equal("NPC_Populous_empty", pop.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StinkMakesWalkingDenizensRecoilThenGoes()
    {
        Populous pop = null;
        var e = EmoteScene.Build(sc => pop = Denizen(sc, -1));
        pop.anim.Play("NPC_Populous_walk_male");
        e.s.player.Call("StinkCloud");
        Host.Frame();
        var stink = Host.AllObjects.Single(o => o.name == "Stink(Clone)");
        Assert.Equal(("B", 12), (stink.GetComponent<Stink>().TEAM, stink.GetComponent<Stink>().STINK_DURATION));
        stink.Touch(pop.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal(("Populous_emote_smelt_bad", 1f), (pop.anim.State(3), pop.anim.GetLayerWeight(3)));

        pop.anim.Play("not_emoting");
        Host.Frame();
        stink.GetComponent<Stink>().TEAM = "A";
        stink.Touch(pop.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("not_emoting", pop.anim.State(3));
        Host.Seconds(12.1f);
        Assert.DoesNotContain(Host.AllObjects, o => o.name == "Stink(Clone)");
        Assert.Empty(Host.Errors);
    }

    /// <summary>A pop-up shell holding its pop-up (LEAVE_ME_BE, an advert, or DESKTOP, hidden till its shell shows it) and the pop-up's window.</summary>
    static Popups Popup(EmoteScene e, bool advert)
    {
        var shell = World.Obj("PopupShell").Add<PopupShell>();
        var child = World.Obj("Popup", parent: shell.gameObject, active: advert);
        shell.Set("childObj", child);
        child.Anim("popup_mr_botbot_POPUP::0.3:popup_idle_loop", "popup_idle_loop:popup_idle", "popup_standby:popup_idle",
            "popup_mr_botbot_YES::0.5:popup_idle_loop", "popup_mr_botbot_NO::0.5:popup_idle_loop", "popup_go_off::0.3:popup_off_loop", "popup_off_loop:popup_off");
        var pop = child.Add<Popups>();
        pop.POPUP_LEAVE_ME_BE = advert; pop.POPUP_DESKTOP = !advert;
        pop.Set("childObj", World.Obj("Window", parent: child)).Set("Vid", World.Obj("Vid", parent: child)).Set("channel_00", World.Channel(child, "popup_channel"))
           .Set("openSound", new AudioClip("open")).Set("closeSound", new AudioClip("close")).Set("advertSound", new AudioClip("advert"));
        return pop;
    }

    [Fact]
    public void PopupsOpenOnceForThePlayerAndAnswerEmotes()
    {
        Popups advert = null, desk = null;
        var e = EmoteScene.Build(sc => { advert = Popup(sc, true); desk = Popup(sc, false); });
        var channel = (AudioSource)advert.Get("channel_00");
        var area = World.Obj("PlayerArea", "player_area", e.s.playerObj);
        desk.transform.parent.gameObject.Touch(area, "OnTriggerStay2D");
        Host.Frame();
        desk.anim.Play("popup_standby");
        Host.Seconds(0.4f);
        advert.transform.parent.gameObject.Touch(area, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal(("popup_mr_botbot_POPUP", "open", true), (advert.anim.State(), channel.clip.name, channel.loop));
        Host.Seconds(0.4f);
        advert.transform.parent.gameObject.Touch(area, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("popup_idle_loop", advert.anim.State());

        foreach (var p in new[] { advert, desk }) Contact.Keep(p.gameObject, e.emoteArea);
        GlobalVars.EMOTE_STOP = true;
        Host.Seconds(0.6f);
        Assert.Equal(("popup_mr_botbot_NO", "close", "popup_off_loop"), (advert.anim.State(), channel.clip.name, desk.anim.State()));

        Host.Seconds(0.5f);
        GlobalVars.EMOTE_RESPECT = true;
        Host.Seconds(0.2f);
        Assert.Equal("popup_mr_botbot_POPUP", desk.anim.State());
        Host.Seconds(0.4f);
        Assert.Equal(("popup_mr_botbot_YES", "advert"), (advert.anim.State(), channel.clip.name));
        Assert.Empty(Host.Errors);
    }
}

public class MindBondTests
{
    [Fact]
    public void ProbeInTheBondShowsTheEnemysSoulOnTheGrid()
    {
        var e = EmoteScene.Build();
        e.EnterBond();
        Assert.Equal("mind_bond_loop", e.s.anim.State());
        Assert.Equal(1, GlobalVars.MIND_BOND_ACTIVE);
        Host.Frames(2);
        Assert.True(e.bond.activeSelf);
        Assert.True(e.bondStick.activeSelf);

        e.Choose(-1, 1, 0);
        Assert.True(GlobalVars.MIND_BOND_RROBE_CONFIRM);
        Assert.Equal("analogue_up_left", e.bondStick.GetComponent<Animator>().State());
        Host.Frame();
        Assert.True(e.enemy.BEEN_PROBED);

        Assert.True(Host.RunUntil(() => GridScreen.DO_SCREEN, 3));
        Host.Frames(2);
        Assert.True(e.grid.activeSelf);
        Assert.True(e.soulData.activeSelf);
        Assert.Equal("soul_friendly", e.soulAnim.State());
        Assert.Equal("grid_enter", e.gridAnim.State());
        Assert.False(e.bondStick.activeSelf);

        Assert.True(Host.RunUntil(() => e.s.anim.State() == "mind_bond_exit", 8));
        Assert.Equal(0, GlobalVars.MIND_BOND_ACTIVE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SeduceMakesAFriendOnlyWhenTheLevelMeetsTheResistance()
    {
        foreach (var (resistance, friend) in new[] { (2, false), (1, true) })
        {
            var e = EmoteScene.Build();
            GlobalVars.PLAYER_MIND_BOND_SEDUCE = 1;
            e.enemy.MIND_RESISTANCE = resistance;
            e.EnterBond();
            Host.Frames(2);
            Assert.True(e.bondBtns[1].gameObject.activeSelf);
            e.Choose(-1, -1, 1);
            Host.Frames(2);
            Assert.Equal((friend, !friend, friend ? 1 : 0), (e.enemy.MIND_STATE_FRIENDLY, e.enemy.MIND_STATE_INTERFACE, GlobalVars.ENEMIES_SEDUCED_TALLEY));
            if (!friend) Assert.False(GlobalVars.MIND_BOND_SEDUCE_CONFIRM);
        }
        Assert.Equal("A", Object.FindObjectOfType<SentientEnemy>().TEAM);
        Assert.Equal("brain_fatigued", Host.AllObjects.First(o => o.tag == "player").GetComponent<Animator>().State(5));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AChoiceWithoutItsUpgradeIsHiddenAndCannotBeConfirmed()
    {
        var e = EmoteScene.Build();
        e.EnterBond();
        Host.Frames(2);
        Assert.False(e.bondBtns[1].gameObject.activeSelf);
        e.Choose(-1, -1, 1);
        Host.Frames(2);
        Assert.False(GlobalVars.MIND_BOND_SEDUCE_CONFIRM);
        Assert.True(e.enemy.MIND_STATE_INTERFACE);
        Assert.False(e.enemy.MIND_STATE_FRIENDLY);
    }

    [Fact]
    public void BondParticlesStopEmittingThenGo()
    {
        var e = EmoteScene.Build();
        e.s.anim.Play("mind_bond_enter");
        e.s.player.Call("MindBondParticles");
        var fx = Host.AllObjects.Single(o => o.name == "MindParticles(Clone)");
        Assert.Equal((-2f, 2f), (fx.transform.position.x, fx.transform.position.y));
        Assert.True(fx.GetComponent<ParticleSystem>().isPlaying);
        Host.Seconds(0.7f);
        Assert.False(fx.GetComponent<ParticleSystem>().isPlaying);
        Host.Seconds(1f);
        Assert.DoesNotContain(Host.AllObjects, o => o.name == "MindParticles(Clone)");
    }

    [Fact]
    public void NightmareBreaksTheEnemyAndItsMistSpreadsToTheWeakerMinded()
    {
        SentientEnemy other = null;
        var e = EmoteScene.Build(sc => other = EmoteScene.Enemy("Other", 9, sc.ground));
        other.enemyAnim.Play("idle");
        GlobalVars.PLAYER_MIND_BOND_NIGHTMARE = 1;
        e.EnterBond();
        e.Choose(1, 1, 2);
        Host.Frames(2);
        Assert.Equal(("hurt_nightmare", 0, 1), (e.enemyAnim.State(), e.enemy.TRUST_RATE, GlobalVars.ENEMIES_SEDUCED_TALLEY));
        var mist = Host.AllObjects.Single(o => o.name == "Mist(Clone)");
        Assert.Equal(8f, mist.transform.position.x);

        other.IS_EVIL = 3;
        mist.Touch(other.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("idle", other.enemyAnim.State());
        other.IS_EVIL = 2;
        mist.Touch(other.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("hurt_nightmare", other.enemyAnim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CageTakesTheSoulWhichSkinsThePlayerUntilRejected()
    {
        var e = EmoteScene.Build();
        GlobalVars.PLAYER_MIND_BOND_CAGE = 1;
        e.EnterBond();
        e.Choose(1, -1, 3);
        Input.Release("MindBond");
        Input.SetAxis("Horizontal", 0); Input.SetAxis("Vertical", 0);
        Assert.True(Host.RunUntil(() => e.enemy.ENEMY_DEAD, 4.1f));
        Assert.Equal("KO_mind_cage", e.enemyAnim.State());
        var soul = Host.AllObjects.Single(o => o.name == "Soul(Clone)");
        Assert.Equal((3f, 3f), (soul.transform.position.x, soul.transform.position.y));

        Host.Seconds(5.5f);
        Assert.Equal(3f, soul.transform.position.x);
        Assert.True(Host.RunUntil(() => soul.transform.position.magnitude < 0.5f, 3));
        soul.Touch(e.s.playerObj);
        Host.Frame();
        Assert.Equal(("DynastySkin", 4, 1, "soul_absorb_cage"), (e.s.player.pSkeleton.skeleton.Skin, Player.player_health, e.s.player.SKIN_HUNTER, soul.GetComponent<Animator>().State()));
        Assert.NotSame(e.s.player.HuruController, e.s.anim.runtimeAnimatorController);
        Host.Seconds(6.1f);
        Assert.Null(soul.transform.Find("SoulMist"));

        GlobalVars.GLOBAL_SKIN = 1;    // the form kept for the next scene, as Player.DynastySkin keeps it
        Input.Tap("Reject");
        Host.Frame();
        Assert.True(e.s.anim.GetBool("do_reject"));
        e.s.anim.Play("reject");
        Host.Frame();
        Assert.True(e.s.anim.GetCurrentAnimatorStateInfo(0).IsName("reject"));
        e.s.player.Call("RejectSoulComplete");
        Assert.Equal(("Huru_hunter", 3, 0, 0), (e.s.player.pSkeleton.skeleton.Skin, Player.player_health, e.s.player.SKIN_HUNTER, GlobalVars.GLOBAL_SKIN));
        Assert.Same(e.s.player.HuruController, e.s.anim.runtimeAnimatorController);
        var spew = Host.AllObjects.Single(o => o.name == "RejectedSoul(Clone)");
        Assert.Equal(-3f, spew.transform.position.x);
        Host.Seconds(0.15f);
        Assert.Equal("reject_complete", e.s.anim.State());
        spew.GetComponent<SoulSpew>().Call("Unload");
        Host.Frame();
        Assert.Null(spew.transform.Find("Spew"));
        Assert.Empty(Host.Errors);
    }
}
