// Run, jump, fall and the ground; ledges, vaults, crawl and swim; the camera.
using System;
using UnityEngine;
using Xunit;

/// <summary>The physics' part: while `when` holds, `target` gets Enter/Stay (then Exit) messages from `other`'s collider each fixed step.</summary>
public class Touching : MonoBehaviour
{
    /// <summary>
    /// target receives the messages, and other is the object sent as the touching collider.
    /// </summary>
    public GameObject target, other;
    public Func<bool> when;
    public string kind = "OnTrigger";
    /// <summary>
    /// inside holds the previous step's result, so Enter and Exit are sent only when when()
    /// changes.
    /// </summary>
    bool inside;

    /// <summary>
    /// When when() turns true, Enter and Stay are both sent in that step. While it stays true, only
    /// Stay is sent. When it turns false, only Exit is sent.
    /// </summary>
    void FixedUpdate()
    {
        bool now = when();
        if (now && !inside) target.Touch(other, kind + "Enter2D");
        if (now) target.Touch(other, kind + "Stay2D");
        if (!now && inside) target.Touch(other, kind + "Exit2D");
        inside = now;
    }
}

/// <summary>A solid floor: the body does not sink below `top`.</summary>
public class Floor : MonoBehaviour
{
    /// <summary>
    /// top is never set in these tests, so it stays at its default of 0 and the floor is at y 0.
    /// </summary>
    public Rigidbody2D body;
    public float top;

    /// <summary>
    /// If the body is at or below top, it is moved to top and only downward velocity is cleared.
    /// For example, y -0.1 moving at -3 becomes y 0 moving at 0, while an upward jump velocity is
    /// kept.
    /// </summary>
    void FixedUpdate()
    {
        Vector3 p = body.transform.position;
        if (p.y > top) return;
        body.transform.position = new Vector3(p.x, top, p.z);
        if (body.velocity.y < 0) body.velocity = new Vector2(body.velocity.x, 0);
    }
}

public class MovementTests
{
    // The player's states, tagged as the code reads them.
    static readonly string[] States = {
        "idle:can_attack", "run:can_attack", "run_turn:can_attack", "turn:can_attack", "push_wall:pushing",
        "jump_neutral:can_air_attack:0.4:fall", "jump_forward:can_air_attack:0.4:fall", "fall:falling",
        "land:just_landed", "land_fall:just_landed", "idle_hunter_ease:just_landed:0.3:idle", "slope:sliding",
        "wall_jump_on", "wall_jump_off_left::0.6:fall", "wall_jump_off_right::0.6:fall",
        "hang:hanging", "hang_2:hanging", "hang_climb_up::1:idle", "hang_climb_up_2::1:idle", "vault_up::0.6:fall",
        "evade:evaded:0.5:idle", "crawl_ease_in:crawling:0.2:crawl_idle", "crawl_idle:crawling", "crawl_walk:crawling",
        "crawl_roll:crawling:0.6:crawl_idle", "crawl_ease_out::0.3:idle",
        "swim_land::0.2:swim_idle", "swim_idle:swimming", "swim_forward:swimming", "swim_turn:swimming",
        "swim_jump:swimming_air:0.5:fall", "death_fall" };

    Stage s;
    GameObject feet, hand, grab, vault, wallArea;
    Touching onGround;
    /// <summary>
    /// Pos is the player's world position.
    /// </summary>
    Vector3 Pos => s.playerObj.transform.position;

    /// <summary>A stage with the player standing on a Ground at y 0, its trigger areas as children; `more` adds the test's objects.</summary>
    Stage Scene(bool facingRight = true, Action<Stage> more = null, float y = 0)
    {
        // Scene replaces s, so a test that calls Scene in a loop checks each new stage and leaves
        // the last one in s.
        s = Stage.Build(States, st =>
        {
            feet = st.feet;
            // The trigger areas are player children tagged as the game code looks them up, and
            // each is touched through a Touching driver.
            hand = Area(st, "Player_hand_area");
            grab = Area(st, "PLAYER_GRAB_A_HOLD");
            vault = Area(st, "player_vault_area");
            wallArea = Area(st, "wall_jmp_area");
            st.player.PLAYER_START_RIGHT = facingRight;
            st.body.mass = 3; // an inspector value: the jump's mid force about holds the player against gravity
            st.playerObj.transform.position = new Vector3(0, y, 0);
            var ground = World.Obj("Ground", "platform_ground");
            ground.Add<Ground>();
            var floor = ground.Add<Floor>();
            floor.body = st.body;
            // The feet count as on the ground while the player is within 0.05 of the floor. Tests
            // keep the returned driver so they can change its condition.
            onGround = On(ground, feet, () => Pos.y <= 0.05f);
            more?.Invoke(st);
        });
        s.anim.Play("idle");
        return s;
    }

    /// <summary>
    /// The child is named and tagged after the tag and given a trigger box collider.
    /// </summary>
    static GameObject Area(Stage st, string tag)
    {
        var area = World.Obj(tag, tag, st.playerObj);
        area.Add<BoxCollider2D>().isTrigger = true;
        return area;
    }

    /// <summary>
    /// Returns the driver so a test can replace its condition later, for example to keep the feet
    /// grounded on stairs or lifted over water.
    /// </summary>
    static Touching On(GameObject target, GameObject other, Func<bool> when, string kind = "OnTrigger")
    {
        var c = World.Obj("Touching").Add<Touching>();
        c.target = target; c.other = other; c.when = when; c.kind = kind;
        return c;
    }

    /// <summary>
    /// The object is created at (x, y, 0) with component T added.
    /// </summary>
    static T Zone<T>(string name, float x, float y) where T : Component, new()
    {
        var obj = World.Obj(name);
        obj.transform.position = new Vector3(x, y, 0);
        return obj.Add<T>();
    }

    string State => s.anim.State();

    [Fact]
    public void RunTurnJumpAndLand()
    {
        Scene();
        Input.SetAxis("Horizontal", 1);
        Host.Frames(3);
        Assert.True(s.anim.GetBool("do_jog_l"));
        s.anim.Play("run"); // the controller's move on do_jog_l
        Host.Seconds(0.5f);
        // The run speed is 10, and 0.5 s at that speed covers about 5 units, hence the check that
        // x is past 4.
        Assert.Equal(10, s.body.velocity.x);
        Assert.True(Pos.x > 4);

        Input.SetAxis("Horizontal", 0);
        // With Horizontal released, DpadX at -1 turns the running player into run_turn at a speed
        // of -10.
        Input.SetAxis("DpadX", -1);
        Host.Frames(3);
        Assert.Equal("run_turn", State);
        Assert.Equal(-10, s.body.velocity.x);

        Input.Tap("Jump");
        Host.Frames(2);
        Assert.Equal("jump_neutral", State);
        Host.Seconds(0.3f);
        Assert.False(s.player.facingRight);
        Assert.True(Pos.y > 0.8f);

        // jump_neutral lasts 0.4 s and then falls; landing resets the fall timer and marks bare
        // feet.
        Assert.True(Host.RunUntil(() => State == "fall", 1));
        Input.SetAxis("DpadX", 0);
        Assert.True(Host.RunUntil(() => State == "land", 2));
        Assert.Equal(0, s.player.playerFallTimer);
        Assert.Equal(1, s.player.PLAYER_FEET_BARE_FOOT);
        Host.Seconds(0.5f);
        Assert.Equal("idle", State);
        Assert.True(Player.PLAYER_ALIVE);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AJumpWhileRunningGoesForward()
    {
        Scene();
        Input.SetAxis("Horizontal", 1);
        s.anim.Play("run");
        Host.Frame();
        Input.Tap("Jump"); // run matches both of PlayerJump's lists: its second Play, jump_forward, wins
        Host.Frame();
        Assert.Equal("jump_forward", State);
    }

    [Fact]
    public void LandingDependsOnTheStepsFallenAndAFallDeathShakesTheCamera()
    {
        // Each height builds a new stage. A start at 1 lands normally, 2.5 lands in land_fall, and
        // 5 dies in death_fall.
        foreach (var (height, landing) in new[] { (1f, "land"), (2.5f, "land_fall"), (5f, "death_fall") })
        {
            Scene(y: height);
            Host.Frames(6); // off the ground, the fall timer starts the fall
            Assert.Equal("fall", State);
            // RunUntil also stops on idle, so a wrong landing fails at the next check, with the
            // height and state in its message.
            Assert.True(Host.RunUntil(() => State == landing || State == "idle", 3), height + ": " + State);
            Assert.Equal(landing, State);
            Assert.Equal(landing != "death_fall", Player.PLAYER_ALIVE);
        }
        // the death by fall shakes the camera, which then comes back
        var rest = new Vector3(0, 0, -8);
        Assert.NotEqual(rest, s.camObj.transform.position);
        Host.Seconds(1);
        Assert.Equal(rest, s.camObj.transform.position);
    }

    [Fact]
    public void SlopesTurnThePlayerAndSlideIt()
    {
        // The player starts facing away from the slope's side. SlopeL should turn it to face right
        // and slide it right, and SlopeR should turn it to face left and slide it left.
        foreach (bool left in new[] { true, false })
        {
            Scene(facingRight: !left, more: st =>
            {
                var slope = left ? Zone<SlopeL>("SlopeL", 0, 0).gameObject : Zone<SlopeR>("SlopeR", 0, 0).gameObject;
                On(slope, feet, () => true);
            });
            Host.Seconds(0.5f);
            Assert.Equal("slope", State);
            Assert.Equal(left, s.player.facingRight);
            Assert.True(left ? Pos.x > 0.3f : Pos.x < -0.3f, "x " + Pos.x);
        }
    }

    [Fact]
    public void StairsLiftARunningOrEvadingPlayer()
    {
        Scene(more: st => On(Zone<Stairs_L>("Stairs_L", 0, 0).gameObject, feet, () => true));
        // The feet are kept grounded while the stairs lift the player above the 0.05 floor
        // tolerance.
        onGround.when = () => true;
        Input.SetAxis("Horizontal", 1);
        s.anim.Play("run");
        Host.Seconds(0.3f);
        // 0.3 s at run speed 10 covers about 3 units; a y above 0.2 shows the stairs lifted the
        // player.
        Assert.True(Pos.x > 3 && Pos.y > 0.2f, Pos.ToString());

        // Each case faces left: Stairs_R during an evade with no input, and both stair types
        // during a left run. All are expected to carry the player past x -2 and up.
        foreach (var (stairs, state) in new[] { (typeof(Stairs_R), "evade"), (typeof(Stairs_R), "run"), (typeof(Stairs_L), "run") })
        {
            Scene(facingRight: false, more: st => On(World.Obj("Stairs").AddComponent(stairs).gameObject, feet, () => true));
            onGround.when = () => true;
            Input.SetAxis("Horizontal", state == "run" ? -1 : 0);
            s.anim.Play(state);
            Host.Seconds(0.3f);
            Assert.True(Pos.x < -2 && Pos.y > 0.2f, stairs.Name + " " + state + " " + Pos);
        }
    }

    [Fact]
    public void PushingAWallHoldsThePlayerUntilReleased()
    {
        // The hand touches the wall once x reaches 2. The push should hold the player between 2
        // and 2.3, and releasing the input should return it to run after 0.15 s.
        Scene(more: st => On(World.Obj("Wall").Add<PushObj>().gameObject, hand, () => Pos.x >= 2));
        Input.SetAxis("Horizontal", 1);
        s.anim.Play("run");
        Host.Seconds(0.8f);
        Assert.Equal("push_wall", State);
        Assert.InRange(Pos.x, 2, 2.3f);
        Input.SetAxis("Horizontal", 0);
        Host.Seconds(0.15f);
        Assert.Equal("run", State);
    }

    [Fact]
    public void AJumpAtAWallClingsThenJumpsOffAway()
    {
        // The wall area is touched once x reaches 0.5. A jump while moving right should cling
        // first, and a second jump should leave to the left at speed -10.
        Scene(more: st => On(World.Obj("Wall").Add<Wall>().gameObject, wallArea, () => Pos.x >= 0.5f));
        Input.SetAxis("Horizontal", 1);
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "wall_jump_on", 0.5f), State);
        Host.Seconds(0.15f);
        Assert.Equal(0, s.body.velocity.x); // held on the wall at an upward 7 against gravity
        Assert.True(s.body.velocity.y > 0);
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "wall_jump_off_right", 0.2f), State);
        Host.Frames(3);
        Assert.Equal(-10, s.body.velocity.x);
        Assert.True(Pos.x < 0.5f);
    }

    [Fact]
    public void IgnorePlayerKeepsItsBodyAsleepAndOffThePlayer()
    {
        Scene(more: st => Zone<Rigidbody2D>("Particle", 3, 3).gameObject.Add<IgnorePlayer>());
        var particle = GameObject.Find("Particle");
        var body = particle.GetComponent<Rigidbody2D>();
        // The velocity is set by hand, but the body is expected to be asleep and still at (3, 3,
        // 0) 0.2 s later, with collisions against the player's collider ignored.
        body.velocity = new Vector2(5, 5);
        Host.Seconds(0.2f);
        Assert.True(body.IsSleeping());
        Assert.Equal(new Vector3(3, 3, 0), particle.transform.position);
        Assert.True(Physics2D.GetIgnoreCollision(particle.GetComponent<Collider2D>(), s.player.pCollider2D));
    }

    [Fact]
    public void InputWithTheControllerOffMovesNothing()
    {
        Scene();
        // The controller is turned off after Scene, so every later frame runs without control. The
        // player should stay idle at x 0 on the floor.
        GlobalVars.PLAYER_CONTROLLER = false;
        Input.SetAxis("Horizontal", 1);
        Input.Tap("Jump");
        Host.Seconds(0.5f);
        Assert.Equal("idle", State);
        Assert.False(s.anim.GetBool("do_jog_l"));
        Assert.Equal(0, Pos.x);
        Assert.True(Pos.y < 0.05f);
    }

    [Fact]
    public void AJumpAtALedgeHangsThenUpClimbs()
    {
        // The grab area meets the ledge only in the window a jump passes through: y between 0.3
        // and 1.5 with x below 1.
        Scene(more: st => On(Zone<LedgeLeft>("Ledge", 0.5f, 2.8f).gameObject, grab, () => Pos.y > 0.3f && Pos.y < 1.5f && Pos.x < 1));
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "hang", 1), State);
        Host.Seconds(0.5f);
        Assert.Equal("hang", State);
        Assert.Equal(0, s.body.gravityScale);
        // A hanging player is expected at the ledge's x and two units below its y, so a ledge at
        // (0.5, 2.8) gives (0.5, 0.8), with gravity switched off.
        Assert.Equal(new Vector3(0.5f, 0.8f, 0), Pos);

        Input.SetAxis("Vertical", 1);
        Assert.True(Host.RunUntil(() => State == "hang_climb_up", 0.2f), State);
        // Pressing up starts hang_climb_up and sets CLIMB_UP. After 0.8 s the player should be
        // above and past the ledge.
        Assert.True(GlobalVars.CLIMB_UP);
        Host.Seconds(0.8f);
        Assert.True(Pos.x > 1.5f && Pos.y > 2, Pos.ToString());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FromAHangDownDropsWithoutRegrabAndJumpClimbs()
    {
        // The grab always touches the ledge, so a fall from y 1 hangs within 0.5 s. Down lets go,
        // restores gravity and sets LET_GO.
        Scene(y: 1, more: st => On(Zone<LedgeLeft>("Ledge", 0, 3).gameObject, grab, () => true));
        s.anim.Play("fall");
        Host.Seconds(0.5f);
        Assert.Equal("hang", State);
        Input.SetAxis("DpadY", -1);
        Host.Frames(2);
        Assert.Equal("fall", State);
        Assert.True(GlobalVars.LET_GO);
        Assert.NotEqual(0, s.body.gravityScale);
        Input.SetAxis("DpadY", 0);
        Host.Frames(4);
        Assert.Equal("fall", State); // no regrab while LET_GO holds
        Assert.True(Host.RunUntil(() => State == "hang", 0.3f)); // GlobalVars clears it after 10 steps
        // A jump from the hang climbs up instead of dropping.
        Input.Tap("Jump");
        Host.Frames(3);
        Assert.Equal("hang_climb_up", State);
    }

    [Fact]
    public void EachLedgeGrabsAPlayerFacingIt()
    {
        // Each case gives the ledge type, the player's facing, the expected state and the expected
        // hang x. Facing left at a LedgeLeft gives no grab, so that case stays in fall.
        foreach (var (ledge, right, hang, x) in new[] { ("LedgeRight", false, "hang", 1f), ("LedgeLeftThin", true, "hang_2", 0f), ("LedgeRightThin", false, "hang_2", 1f), ("LedgeLeft", false, "fall", 0f) })
        {
            Scene(facingRight: right, y: 1, more: st =>
            {
                var obj = World.Obj(ledge);
                obj.transform.position = new Vector3(0, 3, 0);
                // The type is found by name in the Game assembly, so each ledge type must be a
                // top-level type with exactly that name.
                obj.AddComponent(Type.GetType(ledge + ", Game"));
                On(obj, grab, () => true);
            });
            s.anim.Play("fall");
            Host.Seconds(0.3f);
            Assert.True(State == hang, ledge + ": " + State);
            // The position is checked only when a grab happened. A ledge at y 3 gives a hang at y
            // 1, at x 0 or one unit right of the ledge's x.
            if (hang != "fall") Assert.Equal(new Vector3(x, 1, 0), Pos);
        }
    }

    [Fact]
    public void VaultsLiftAPlayerJumpingTowardThem()
    {
        // The vault is always touched. A jump toward a VaultUpLeft at (1, 1), from push_wall,
        // should vault at a speed of 8 and rise above y 1.
        Scene(more: st => On(Zone<VaultUpLeft>("Vault", 1, 1).gameObject, vault, () => true));
        Input.SetAxis("Horizontal", 1);
        s.anim.Play("push_wall");
        Host.Frame(); // the state starts at the animator's update
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "vault_up", 0.2f), State);
        Host.Seconds(0.2f);
        Assert.True(s.body.velocity.x == 8 && Pos.y > 1, Pos.ToString());

        // The mirrored case faces left at a VaultUpRight at (-1, 1), so the vault speed is -8.
        Scene(facingRight: false, more: st => On(Zone<VaultUpRight>("Vault", -1, 1).gameObject, vault, () => true));
        Input.SetAxis("DpadX", -1);
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "vault_up", 0.2f), State);
        Host.Seconds(0.2f);
        Assert.True(s.body.velocity.x == -8 && Pos.y > 1, Pos.ToString());
    }

    [Fact]
    public void ATunnelForcesTheCrawlAndEvadeRolls()
    {
        // The hand touches the tunnel from x 1. Running in should ease into the crawl, crawl
        // forward at 3 with a collider 1.009262 high, and roll at 10 on Evade.
        Scene(more: st => On(World.Obj("Tunnel").Add<TunnelArea>().gameObject, hand, () => Pos.x >= 1));
        Input.SetAxis("Horizontal", 1);
        s.anim.Play("run");
        Assert.True(Host.RunUntil(() => State == "crawl_ease_in", 0.5f), State);
        Assert.True(Host.RunUntil(() => State == "crawl_idle", 0.5f), State);
        Host.Seconds(0.2f);
        Assert.True(s.player.PLAYER_CROUCH && s.anim.GetBool("do_crawl_walk"));
        Assert.Equal(3, s.body.velocity.x);
        Assert.Equal(1.009262f, s.player.playerCollider.size.y);
        Input.Tap("Evade");
        Assert.True(Host.RunUntil(() => State == "crawl_roll", 0.2f), State);
        Host.Seconds(0.2f);
        Assert.Equal(10, s.body.velocity.x);
    }

    [Fact]
    public void WaterPutsTheFallingPlayerIntoTheSwimStates()
    {
        SwimArea water = null;
        Scene(y: 1, more: st =>
        {
            water = Zone<SwimArea>("Water", 0, 0);
            water.Set("waterSplash", World.Obj("Splash"));
            // The water sends collision messages from the player once it reaches the floor. The
            // ground driver is turned off, so the water, not the ground, handles the landing.
            On(water.gameObject, st.playerObj, () => Pos.y <= 0.05f, "OnCollision");
        });
        onGround.when = () => false;
        Assert.True(Host.RunUntil(() => State == "swim_land", 1), State);
        // A splash copy, named with Unity's "(Clone)" suffix, shows the landing spawned
        // waterSplash.
        Assert.NotNull(GameObject.Find("Splash(Clone)"));
        Assert.True(Host.RunUntil(() => State == "swim_idle", 0.5f), State);
        Input.SetAxis("Horizontal", 1);
        Host.Frames(3);
        Assert.True(s.anim.GetBool("do_swim_forward"));
        // A jump from the water should leave the swim and rise above y 0.2.
        Input.Tap("Jump");
        Assert.True(Host.RunUntil(() => State == "swim_jump", 0.2f), State);
        Host.Seconds(0.3f);
        Assert.False(s.player.PLAYER_SWIM);
        Assert.True(Pos.y > 0.2f, Pos.ToString());
    }

    [Fact]
    public void TheCameraFollowsWithinItsBoundsAndAZoneCutsIt()
    {
        bool inZone = false;
        CamCut cut = null;
        Scene(more: st =>
        {
            var follow = st.camObj.GetComponent<CamFollowPlayer>();
            // The follow camera keeps x between -5 and 20 and y between -5 and 5.
            follow.minXAndY = new Vector2(-5, -5);
            follow.maxXAndY = new Vector2(20, 5);
            World.Obj("Shot", "cam_point_01").transform.position = new Vector3(30, 2, 0);
            cut = Zone<CamCut>("CamCut", 30, 0);
            // Inside the cut zone the camera should target the cam_point_01 shot at (30, 2) at
            // depth -12, with the wider x limit of 40, and start the battle music.
            cut.cam = st.camObj; cut.ACTIVE = true; cut.CAM_Y_VALUE = -12; cut.cam_target = "cam_point_01";
            cut.SHOULD_CAM_ADJUST = true; cut.X_MARGIN = 1; cut.Y_MARGIN = 1; cut.X_SMOOTH = 8; cut.Y_SMOOTH = 8;
            cut.MAX_X_AND_Y = new Vector2(40, 5); cut.MIN_X_AND_Y = new Vector2(-5, -5);
            cut.Set("CAM_SHOULD_TARGET", true).Set("TRK_BATTLE_ONE", true);
            On(cut.gameObject, st.playerObj, () => inZone);
        });
        var cam = s.camObj.transform;
        s.playerObj.transform.position = new Vector3(10, 0, 0);
        Host.Seconds(2);
        Assert.InRange(cam.position.x, 9, 10);
        // A player at x 60 is past the follow limit, so the camera is expected to rest at x 20.
        s.playerObj.transform.position = new Vector3(60, 0, 0);
        Host.Seconds(2);
        Assert.Equal(new Vector3(20, 0, -8), cam.position);

        inZone = true;
        Host.Seconds(2);
        Assert.InRange(cam.position.x, 29, 31);
        Assert.InRange(cam.position.y, 1, 2);
        Assert.Equal(-12, cam.position.z);
        Assert.True(s.audio.sn_bgm_channel_00.isPlaying);
        Assert.Equal(s.audio.ac_battle_one_lead, s.audio.sn_bgm_channel_00.clip);

        inZone = false;
        Host.Seconds(2);
        // After leaving the zone the camera returns to the follow limit of x 20 and depth -8; its
        // y is not checked.
        Assert.Equal(new Vector3(20, cam.position.y, -8), cam.position);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SlowMotionHoldsWhileTheUnpausedPlayerIsInTheZone()
    {
        bool inZone = true;
        Scene(more: st => On(World.Obj("SlowMo").Add<CamSlowMo>().gameObject, st.playerObj, () => inZone));
        Host.Frames(3);
        // Inside the zone time runs at 0.4, and leaving restores 1.
        Assert.Equal(0.4f, Time.timeScale);
        inZone = false;
        Host.Frames(4);
        Assert.Equal(1f, Time.timeScale);
        // With PAUSE_HARD set, entering the zone again leaves the time scale at 1.
        GlobalVars.PAUSE_HARD = true;
        inZone = true;
        Host.Frames(4);
        Assert.Equal(1f, Time.timeScale);
    }
}
