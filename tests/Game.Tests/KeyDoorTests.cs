// Keys, conduits and doors (KeyObject, KeyObjectArea, Conduit, ConduitArea, LockedDoor,
// DoorReopen, DoorGhostArea).
using UnityEngine;
using Xunit;

public class KeyDoorTests
{
    /// <summary>
    /// xUnit creates a new instance of the test class for each test, so these fields hold only the
    /// objects built by that test's Build call.
    /// </summary>
    Stage s;
    KeyObject key;
    Conduit conduit;
    LockedDoor door;
    GameObject keyArea, conduitArea;

    /// <summary>
    /// Builds a locked door with its open and close channels and clips. The object name joins the
    /// type and behaviour, for example Door_ATIMED.
    /// </summary>
    static LockedDoor Door(string type, string behaviour)
    {
        var go = World.Obj("Door_" + type + behaviour, "DOOR");
        go.Anim("Door_closed:closed", "Door_open:opened", "Door_timed_open:opened", "Door_slam_shut:closed", "Door_closing");
        var d = go.Add<LockedDoor>();
        d.DOOR_TYPE = type; d.DOOR_BEHAVIOUR = behaviour; d.LOCKED = true;
        d.channel_01 = World.Channel(go, "open"); d.channel_02 = World.Channel(go, "close");
        d.ac_door_open = new AudioClip("door_open"); d.ac_door_closed = new AudioClip("door_closed");
        // DOOR_RESPAWN is set by name through Set, while the fields above are assigned directly.
        d.Set("DOOR_RESPAWN", true);
        return d;
    }

    /// <summary>
    /// Builds the player and a key of keyType at (2, 0, 0). It adds a type A conduit whose area
    /// sits at (6, 0, 0), and a type A door with the chosen behaviour. A keyType other than "A"
    /// therefore matches neither the conduit nor the door.
    /// </summary>
    void Build(string keyType = "A", string doorBehaviour = "NORMAL")
    {
        s = Stage.Build(new[] { "idle:can_attack", "run", "mind_bond_exit:mind_bonding:0.2:idle", "door_open",
            "crawl_ease_in:crawling:0.2:crawl_idle", "crawl_idle:crawling", "crawl_ease_out::0.3:idle" }, st =>
        {
            // The hold area one unit above the player is where a carried key is expected, which is
            // why the first test checks the key's y against the player's y plus 1.
            World.Obj("HoldArea", "tendril_hold_area", st.playerObj).transform.localPosition = new Vector3(0, 1, 0);
            var keyObj = World.Obj("Key", "KEY");
            keyObj.transform.position = new Vector3(2, 0, 0);
            keyObj.Anim("key_inactive:off", "key_active", "particles_on@1", "particles_off@1");
            // With zero gravity the key stays at (2, 0, 0) unless it is carried or moved. The
            // respawn test relies on this when it expects the key back at that point.
            keyObj.Add<Rigidbody2D>().gravityScale = 0;
            keyObj.Add<MeshRenderer>();
            key = keyObj.Add<KeyObject>();
            key.KEY_TYPE = keyType;
            key.Channel_01 = World.Channel(keyObj, "k1"); key.Channel_02 = World.Channel(keyObj, "k2");
            keyArea = World.Obj("KeyArea", parent: keyObj);
            keyArea.Add<KeyObjectArea>().Set("keyParentClass", key);

            var conduitObj = World.Obj("Conduit");
            conduitObj.Anim("Conduit_idle_loop", "Conduit_idle_engaged");
            conduit = conduitObj.Add<Conduit>();
            conduit.CONDUIT_TYPE = "A";
            conduit.channel_01 = World.Channel(conduitObj, "c1"); conduit.channel_02 = World.Channel(conduitObj, "c2");
            conduit.power_active = new AudioClip("power_active");
            conduitArea = World.Obj("ConduitArea", parent: conduitObj);
            // The conduit area sits at (6, 0, 0), and an inserted key is expected to snap to that
            // position.
            conduitArea.transform.position = new Vector3(6, 0, 0);
            conduitArea.Add<ConduitArea>().Set("conduitParent", conduit);
            door = Door("A", doorBehaviour);
        });
        GlobalVars.FIRST_TIME_PICK_UP_OBJECT = false; // the pick-up hint was shown before
        s.Stand();
        // The player starts in idle, and three frames let every component start before the test's
        // input.
        s.anim.Play("idle");
        Host.Frames(3);
    }

    /// <summary>
    /// The Tendril tap is seen in a frame before the area is touched, so the press is already
    /// registered when the touch is handled.
    /// </summary>
    void TapTendrilIn(GameObject area)
    {
        Input.Tap("Tendril");
        Host.Frame();
        area.Touch(s.playerObj, "OnTriggerStay2D");
    }

    [Fact]
    public void KeyCarriedToItsConduitPowersItAndOpensItsDoor()
    {
        Build();
        TapTendrilIn(keyArea);
        Assert.True(key.OBJECT_PICKED_UP);
        // OBJECTS_HELD is read through the type, so it counts held objects across all keys.
        Assert.Equal(1, KeyObject.OBJECTS_HELD);
        Host.Seconds(1f);
        Assert.Equal("pick_up_idle", s.anim.State(8));
        // xUnit's precision argument compares after rounding to one decimal place.
        Assert.Equal(s.playerObj.transform.position.y + 1, key.transform.position.y, 1);

        Input.Tap("Tendril"); // put it down
        Host.Seconds(1f);
        Assert.False(key.OBJECT_PICKED_UP);
        Assert.Equal(0, KeyObject.OBJECTS_HELD);

        // The tunnel stays in contact with a hand area on the player, so running into it should
        // put the player into crawl_idle, after crawl_ease_in's 0.2 s within the 0.3 s wait.
        var tunnel = Contact.Keep(World.Obj("Tunnel").Add<TunnelArea>().gameObject, World.Obj("Hand", "Player_hand_area", s.playerObj));
        s.anim.Play("run");
        Host.Seconds(0.3f);
        Assert.Equal("crawl_idle", s.anim.State());
        TapTendrilIn(keyArea);
        Host.Seconds(1f);
        Assert.Equal("pick_up_crawl_idle", s.anim.State(8));
        Input.Tap("Tendril"); // put it down crawling
        Host.Seconds(1f);
        Assert.False(key.OBJECT_PICKED_UP);
        // Destroying the tunnel ends the contact, and the player is expected to ease out of the
        // crawl back to idle within 1 s.
        UnityEngine.Object.Destroy(tunnel.gameObject);
        Assert.True(Host.RunUntil(() => s.anim.State() == "idle", 1)); // out of the tunnel, up again

        // The conduit area is touched by the key itself, not by the player. The key should snap to
        // the area's (6, 0, 0), power the conduit and unlock the door.
        conduitArea.Touch(key.gameObject, "OnTriggerStay2D");
        Host.Frame();
        Assert.True(conduit.KEY_INSERTED);
        Assert.Equal("key_active", key.keyAnim.State());
        Assert.Equal(new Vector3(6, 0, 0), key.transform.position);
        Assert.Equal("Conduit_idle_engaged", conduit.anim.State());
        Assert.Equal("power_active", conduit.channel_02.clip.name);
        Assert.True(conduit.channel_02.isPlaying);
        Assert.False(door.LOCKED);

        s.anim.Play("run");
        Host.Frame();
        // The door is opened by a collision message from the running player, and the player then
        // plays door_open.
        door.gameObject.Touch(s.playerObj, "OnCollisionStay2D");
        Host.Frame();
        Assert.Equal("Door_open", door.doorAnim.State());
        Assert.Equal("door_open", s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AKeyOfAnotherLetterLeavesTheConduitAndDoorsAsTheyAre()
    {
        Build(keyType: "B");
        // A type B key touching the type A conduit changes nothing at once, and the door stays
        // closed when the player runs into it.
        conduitArea.Touch(key.gameObject, "OnTriggerStay2D");
        Assert.False(conduit.KEY_INSERTED);
        Assert.True(door.LOCKED);
        s.anim.Play("run");
        Host.Frame();
        door.gameObject.Touch(s.playerObj, "OnCollisionStay2D");
        Host.Frame();
        Assert.Equal("Door_closed", door.doorAnim.State());
    }

    [Fact]
    public void TimedDoorLocksAgainAfterItsTimeAndRespawnRestoresKeyAndDoor()
    {
        Build(doorBehaviour: "TIMED");
        door.doorAnim.Play("Door_closed");
        key.keyAnim.Play("key_inactive");
        conduitArea.Touch(key.gameObject, "OnTriggerStay2D");
        Host.Frames(2);
        Assert.Equal("Door_timed_open", door.doorAnim.State());
        // The wait converts lock_timer_total to seconds at 0.02 s per step and adds a 0.2 s
        // margin. For example, a total of 100 waits 2.2 s.
        Host.Seconds(door.lock_timer_total * 0.02f + 0.2f);
        Assert.Equal("Door_slam_shut", door.doorAnim.State());
        Assert.True(door.LOCKED);

        // RESPAWN_ENEMIES is raised for a single frame, so the respawn is handled once. It should
        // empty the conduit and return the key to key_inactive at (2, 0, 0).
        GlobalVars.RESPAWN_ENEMIES = true;
        Host.Frame();
        GlobalVars.RESPAWN_ENEMIES = false;
        Assert.False(conduit.KEY_INSERTED);
        Assert.Equal("key_inactive", key.keyAnim.State());
        Assert.Equal(new Vector3(2, 0, 0), key.transform.position);
    }

    [Fact]
    public void GhostDoorSlamsBehindThePlayerAndAClosingDoorReopensForThem()
    {
        Build(doorBehaviour: "GHOST");
        var ghost = World.Obj("GhostArea").Add<DoorGhostArea>().Set("doorParent", door);
        var reopen = World.Obj("Reopen").Add<DoorReopen>().Set("doorParent", door);
        // The door is unlocked directly rather than with a key. An unlocked ghost door is expected
        // to be held in Door_timed_open.
        door.LOCKED = false;
        door.doorAnim.Play("Door_closed");
        Host.Frames(3);
        Assert.Equal("Door_timed_open", door.doorAnim.State()); // held open while unlocked
        // The player entering the ghost area slams the door and locks it again.
        ghost.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("Door_slam_shut", door.doorAnim.State());
        Assert.True(door.LOCKED);

        // Once the door is in Door_closing, a touch on the reopen area should set do_open_door and
        // play the door_open clip on the first channel.
        door.doorAnim.Play("Door_closing");
        Host.Frame();
        reopen.gameObject.Touch(s.playerObj, "OnTriggerStay2D");
        Assert.True(door.doorAnim.GetBool("do_open_door"));
        Assert.Equal("door_open", door.channel_01.clip.name);
    }
}
