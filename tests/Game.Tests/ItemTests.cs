// Investigate spots, crystals, upgrades and health (Item_ivestigate, Item, ItemUpgrade,
// ItemHitArea(Upgrade), GlassImpact, ItemHealthAbsorb, ItemUG*Absorb, ItemUpgrade*Absorb), on the
// dialogue scene of DialogueTests.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
    static readonly string[] CrystalStates = { "item_normal", "item_break:broken:0.5:item_opened", "item_opened:opened", "item_collected", "item_shatter@1", "item_shatter_2@1" };

    /// <summary>
    /// Builds a crystal at (3, 2, 0) with the crystal states and a kinematic body, then adds T and
    /// fills T's public fields by type: each AudioSource field gets a channel named after the
    /// field, and each AudioClip field gets a clip with the field's name. For example, a clip field
    /// ac_item_revealed_00 yields a clip named "ac_item_revealed_00", so the assertions can tell
    /// which clip a channel holds by its name.
    /// </summary>
    static T Crystal<T>(string name) where T : MonoBehaviour, new()
    {
        var o = World.Obj(name, "ITEM_" + name);
        o.transform.position = new Vector3(3, 2, 0);
        o.Anim(CrystalStates);
        // A kinematic body is not pulled by gravity, so the crystal holds its place unless the
        // code under test moves it.
        o.Add<Rigidbody2D>().isKinematic = true;
        var item = o.Add<T>();
        // GetFields() with no arguments returns public fields only, so non-public sound fields on
        // T stay unset.
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(AudioSource)) f.SetValue(item, World.Channel(o, f.Name));
            else if (f.FieldType == typeof(AudioClip)) f.SetValue(item, new AudioClip(f.Name));
        return item;
    }

    /// <summary>
    /// Builds the dialogue scene from Talk.Build and adds the found-item, absorb and investigate
    /// states to the player's animator. It also adds an item target one unit above the player.
    /// `more` runs inside the build, so a test's objects exist before the player is stood up and
    /// the first frame runs.
    /// </summary>
    static Talk Scene(Action<Talk> more)
    {
        var t = Talk.Build(t =>
        {
            // found_item_ease_in lasts 0.3 s and then loops, so a wait longer than 0.3 s puts the
            // player in found_item_loop. The ease-out also lasts 0.3 s and returns to idle. The
            // absorb state sits on layer 1.
            t.s.anim.runtimeAnimatorController.Add("found_item_ease_in", "", 0.3f, "found_item_loop").Add("found_item_loop")
                .Add("found_item_ease_out", "", 0.3f, "idle").Add("huru_absorb_item", layer: 1).Add("investigate_01", "can_attack");
            // This tendril_item_area point is the reason the first test compares the opened
            // crystal with the player's position plus (0, 1, 0).
            World.Obj("ItemTarget", "tendril_item_area", t.s.playerObj).transform.localPosition = new Vector3(0, 1, 0);
            more(t);
        });
        // The player is stood up and one frame runs, so the components have started before the
        // test's first input.
        t.s.Stand();
        Host.Frame();
        return t;
    }

    /// <summary>
    /// Each call adds a fresh player_damage_01 hitbox under the player and touches the area with
    /// it, then runs a frame. Four calls therefore leave four hitbox objects in the scene.
    /// </summary>
    static void Hit(GameObject area, Player player)
    {
        var hitbox = World.Obj("Hitbox", "player_damage_01", player.gameObject);
        area.Touch(hitbox);
        Host.Frame();
    }

    [Fact]
    public void HitsCrackACrystalTillItBreaksAndItsUpgradeIsLearnedOnceItsTextCloses()
    {
        // These are assigned inside the Scene callback, so they are null until Scene has returned.
        ItemUpgrade crystal = null; GameObject hitArea = null, absorb = null, shard = null;
        var t = Scene(t =>
        {
            t.box.text_ug_fatty = Talk.Text("Fatty Cut learned.", "Hold Tendril and Up.");
            crystal = Crystal<ItemUpgrade>("Fatty");
            // The shard is registered as a prefab and handed to the hit area as its glassFx. Its
            // GlassImpact points parentObj at the shard itself.
            shard = Host.Prefab(World.Obj("GlassShard"));
            shard.Add<Rigidbody2D>();
            shard.Add<GlassImpact>().Set("parentObj", shard);
            hitArea = World.Obj("HitArea", parent: crystal.gameObject);
            hitArea.Add<ItemHitAreaUpgrade>().Set("item", crystal).Set("glassFx", shard);
            absorb = World.Obj("Absorb", parent: crystal.gameObject);
            absorb.Add<ItemUpgradeFattyAbsorb>().Set("parentObj", crystal);
        });
        // The first hit plays a shatter on layer 1 and leaves one GlassImpact in the scene.
        Hit(hitArea, t.s.player);
        Host.Frame();
        Assert.Equal("item_shatter", crystal.itemAnim.State(1));
        var shards = UnityEngine.Object.FindObjectsOfType<GlassImpact>();
        Assert.Single(shards);
        // A second frame lets the spawned shard's body take on a velocity before the test checks
        // it is non-zero.
        Host.Frame();
        Assert.NotEqual(Vector2.zero, shards[0].glassRB.velocity);
        // Three more hits make four in all. The base layer should then be in item_break, playing
        // the reveal clip on the second channel.
        for (int i = 0; i < 3; i++) Hit(hitArea, t.s.player);
        Host.Frame();
        Assert.Equal("item_break", crystal.itemAnim.State());
        Assert.Equal("ac_item_revealed_00", crystal.sn_channel_02.clip.name);
        // 0.6 s outlasts item_break's 0.5 s length, so the animator has moved on to item_opened.
        Host.Seconds(0.6f);
        Assert.Equal("item_opened", crystal.itemAnim.State());
        Host.Seconds(1f); // the opened crystal floats to the player's item point
        // A tolerance of 0.5 units allows for the float still being slightly short of the item
        // point.
        Assert.True((crystal.transform.position - t.s.playerObj.transform.position - new Vector3(0, 1, 0)).magnitude < 0.5f);

        absorb.Touch(t.s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        Assert.Equal("Fatty Cut", t.title.text);
        Assert.Equal("found_item_ease_in", t.s.anim.State());
        // Two Next calls close both lines of the Fatty Cut text.
        t.Next(); t.Next();
        // 0.4 s outlasts found_item_ease_in's 0.3 s, so the player is in found_item_loop before
        // the absorb area is touched a second time.
        Host.Seconds(0.4f);
        Assert.Equal(0, GlobalVars.PLAYER_FATTY_CUT); // not before the player reaches the loop
        absorb.Touch(t.s.playerObj, "OnTriggerStay2D");
        Host.Frame();
        // Only this second touch, made during the loop, raises the counter from 0 to 1 and sends
        // the player into found_item_ease_out.
        Assert.Equal(1, GlobalVars.PLAYER_FATTY_CUT);
        Assert.Equal("item_collected", crystal.itemAnim.State());
        Assert.Equal("found_item_ease_out", t.s.anim.State());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HitsBreakAHealthCrystalIntoShardsAndItsRevealSoundIsNotRestarted()
    {
        Item crystal = null; GameObject hitArea = null;
        var t = Scene(t =>
        {
            crystal = Crystal<Item>("Health");
            hitArea = World.Obj("HitArea", parent: crystal.gameObject);
            hitArea.Add<ItemHitArea>().Set("item", crystal).Set("glassFx", Host.Prefab(World.Obj("GlassShard")));
        });
        // The hit area should spawn one shard per hit. Unity names instantiated copies with a
        // "(Clone)" suffix, so four hits are expected to give four GlassShard(Clone) objects.
        for (int i = 0; i < 4; i++) Hit(hitArea, t.s.player);
        Host.Frame();
        Assert.Equal(4, Host.AllObjects.Count(o => o.name == "GlassShard(Clone)"));
        Assert.Equal("item_break", crystal.itemAnim.State());
        Assert.True(crystal.sn_channel_02.isPlaying);
        // Playing the clip again would reset the channel's time to 0. Because the time is set to
        // 0.1 and still reads 0.1 after a frame, the crystal in item_break did not restart its
        // reveal sound.
        crystal.sn_channel_02.time = 0.1f;
        Host.Frame();
        Assert.Equal(0.1f, crystal.sn_channel_02.time);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EachUpgradeShowsItsTextAndSetsItsCounter()
    {
        // Each case holds the absorb component's type, the name of the dialogue-box text field it
        // reads, the expected title, and a reader for its counter. Mind Time counts as learned
        // when MIND_BOND_INTRUDE is 20, so its reader maps 20 to 1 and any other value to 0.
        var cases = new (Type absorb, string key, string title, Func<int> counter)[]
        {
            (typeof(ItemUGSeduceAbsorb), "text_ug_seduce", "Mind Seduce", () => GlobalVars.PLAYER_MIND_BOND_SEDUCE),
            (typeof(ItemUGMtimeAbsorb), "text_ug_mind_time", "Mind Time", () => GlobalVars.MIND_BOND_INTRUDE == 20 ? 1 : 0),
            (typeof(ItemUpgradeMindCageAbsorb), "text_ug_cage", "Mind Cage", () => GlobalVars.PLAYER_MIND_BOND_CAGE),
            (typeof(ItemUpgradeDDutchAbsorb), "text_ug_dutch", "Double Dutch", () => GlobalVars.PLAYER_DOUBLE_DUTCH),
            (typeof(ItemUpgradeSkippingAbsorb), "text_ug_skipping", "Skipping Rope", () => GlobalVars.PLAYER_SKIPPING_ROPE),
            (typeof(ItemUpgradeMantisAbsorb), "text_ug_mantis", "Triple Mantis", () => GlobalVars.PLAYER_TRIPLE_MANTIS),
        };
        // Each case builds its own scene, so one case's crystal and absorb area do not carry into
        // the next.
        foreach (var c in cases)
        {
            GameObject absorb = null;
            var t = Scene(t =>
            {
                // The text is set by field name, so c.key must match a field on the dialogue box.
                t.box.Set(c.key, Talk.Text("Learned."));
                // Spaces are removed from the title for the crystal's name; for example, "Mind
                // Seduce" gives an object named MindSeduce with the tag ITEM_MindSeduce.
                var crystal = Crystal<ItemUpgrade>(c.title.Replace(" ", ""));
                absorb = World.Obj("Absorb", parent: crystal.gameObject);
                // The non-generic AddComponent is used because the absorb type comes from the case
                // tuple.
                absorb.AddComponent(c.absorb).Set("parentObj", crystal);
            });
            absorb.Touch(t.s.playerObj, "OnTriggerStay2D");
            Host.Frame();
            Assert.Equal(c.title, t.title.text);
            Assert.Equal(0, c.counter());
            // The case's text has one line, so a single Next closes it.
            t.Next();
            Assert.True(Host.RunUntil(() => t.s.anim.State() == "found_item_loop", 1f));
            absorb.Touch(t.s.playerObj, "OnTriggerStay2D");
            // No frame runs between the touch and this check, so the counter must be set while the
            // touch itself is handled.
            Assert.Equal(1, c.counter());
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void AnInvestigatedSpotShowsItsTextAndIsConsumedOnceItCloses()
    {
        GameObject spot = null, thing = null;
        var t = Scene(t =>
        {
            thing = World.Obj("Thing");
            // The spot is a child of the thing. Consuming the spot is checked through the thing
            // being deactivated.
            spot = World.Obj("Spot", "INVESTIGATE", thing);
            spot.transform.position = new Vector3(4, 0, 0);
            spot.Add<Item_ivestigate>().Set("transform", spot.transform).Set("parentItem", thing).Set("ACTIVE", true)
                .Set("SHOULD_CONSUME", true).Set("PLAYER_ANIMATED_STATE", "investigate_01").Set("DIALOGUE_STRINGS", "investigate")
                .Set("text_asset", Talk.Text("A note.", "It smells of ink."));
        });
        Input.Tap("Reject");
        Host.Frame();
        // The investigate spot is touched through the dialogue scene's playerArea rather than the
        // player object.
        spot.Touch(t.playerArea, "OnTriggerStay2D");
        Host.Frame();
        // While investigating, the player loses control, is moved to the spot's x of 4 and plays
        // the PLAYER_ANIMATED_STATE given above.
        Assert.False(GlobalVars.PLAYER_CONTROLLER);
        Assert.Equal(4f, t.s.playerObj.transform.position.x);
        Assert.Equal("investigate_01", t.s.anim.State());
        Assert.True(Host.RunUntil(() => t.line.text == "A note.", 2f));
        // Two Next calls close the two-line note. Because SHOULD_CONSUME is true, the next touch
        // deactivates the parent thing with no frame in between.
        t.Next(); t.Next();
        spot.Touch(t.playerArea, "OnTriggerStay2D");
        Assert.False(thing.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HealthCrystalHealsUpToTheMaximumOnly()
    {
        Item crystal = null; GameObject absorb = null;
        var t = Scene(t =>
        {
            crystal = Crystal<Item>("Health");
            absorb = World.Obj("Absorb", parent: crystal.gameObject);
            absorb.Add<ItemHealthAbsorb>().Set("parentObj", crystal);
        });
        // Starting one point below the maximum shows that the first heal stops at the maximum. The
        // second touch then shows that health does not go past it.
        Player.player_health = t.s.player.player_max_health - 1;
        absorb.Touch(t.s.playerObj);
        Assert.Equal(t.s.player.player_max_health, Player.player_health);
        absorb.Touch(t.s.playerObj);
        Assert.Equal(t.s.player.player_max_health, Player.player_health);
        Host.Frame();
        Assert.Equal("item_collected", crystal.itemAnim.State());
        // The absorb animation plays on layer 1, where Scene placed huru_absorb_item.
        Assert.Equal("huru_absorb_item", t.s.anim.State(1));
    }
}
