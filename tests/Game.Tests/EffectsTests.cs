// Effects spawned by game events: smoke, drips, blood, objects that follow the screen,
// scrolling textures and slime, each spawned, animated, moved and then destroyed.
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests
{
    /// <summary>
    /// Builds smoke, a dripper, a screen follower and a scrolling texture in one stage, then checks
    /// that each is destroyed only once its own timer has passed.
    /// </summary>
    [Fact]
    public void EffectsSpawnAnimateFollowAndAreDestroyedOnTheirTimers()
    {
        // Declared outside the build callback so the assertions after Stage.Build can reach what
        // the callback creates.
        Smoke smoke = null; GameObject puff = null, drip = null, follower = null, water = null;
        var s = Stage.Build(new[] { "idle" }, st =>
        {
            puff = Host.Prefab(World.Obj("Puff"));
            // The prefab is its own SmokeSeed parent, so the clones are told apart from it by
            // reference.
            puff.Add<SmokeSeed>().Set("ParentObj", puff);
            smoke = World.Obj("Smoke").Add<Smoke>().Set("SmokeObj", puff).Set("SMOKE_LOOP", true).Set("SEEDS_RATE_TOTAL", 5);
            smoke.transform.position = new Vector3(3, 1, 0);

            drip = World.Obj("Drip");
            var dripper = World.Obj("Dripper", parent: drip);
            dripper.Anim("drip:dripping");
            dripper.Add<Dripper>().Set("ANIM_STATE", "drip").Set("ParentObj", drip).Set("DestroyTime", 1);

            follower = World.Obj("Hint");
            follower.Add<FollowScreen>().Set("screenObj", follower).Set("DESTORY_OBJECT", true).Set("TIME_OF_DESRUCTION", 2f);
            water = World.Obj("Water");
            water.Add<MeshRenderer>();
            water.Add<ScrollingTexture>();
        });
        Host.Seconds(0.5f); // 25 fixed steps: a puff every 5
        // The prefab itself is excluded; five clones fit in the 25 steps, and the check asks for
        // at least four to allow for step timing.
        var puffs = Object.FindObjectsOfType<SmokeSeed>().Select(p => p.gameObject).Where(p => p != puff).ToList();
        Assert.True(puffs.Count >= 4);
        // Clones are expected at the Smoke object's x of 3, compared at zero decimal places.
        Assert.Equal(3f, puffs[0].transform.position.x, 0);
        puffs[0].GetComponent<SmokeSeed>().Call("SmokeUnload"); // animation event at the puff's end
        Assert.Equal("drip", drip.GetComponentInChildren<Animator>().State());
        // With the camera at (10, 5, -10), the follower is expected at (8, 3, -2), an offset of
        // (-2, -2, 8) from the camera.
        s.camObj.transform.position = new Vector3(10, 5, -10);
        Host.Frame();
        // A destroyed UnityEngine.Object is false through its bool operator but is not a null
        // reference, so the ternary gives Assert.Null a real null.
        Assert.Null(puffs[0] ? puffs[0] : null);
        Assert.Equal(new Vector3(8, 3, -2), follower.transform.position);
        // After about half a second the offset is past 0.2 on x, so the texture scrolls faster
        // than 0.4 per second.
        Assert.True(water.GetComponent<MeshRenderer>().material.mainTextureOffset.x > 0.2f);

        smoke.KillSmoke();
        // At 1.1 s in total the dripper's DestroyTime of 1 has passed, while the smoke must still
        // exist after KillSmoke.
        Host.Seconds(0.6f);
        Assert.False(drip); // its one second is up
        Assert.True(smoke);
        // At 2.6 s in total the follower's TIME_OF_DESRUCTION of 2 has also passed, and the smoke
        // is gone as well.
        Host.Seconds(1.5f);
        Assert.False(smoke);
        Assert.False(follower);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BloodPrefabsAreDestroyedWhenTheyLeaveTheView()
    {
        var s = Stage.Build(new[] { "idle" });
        var prefab = Host.Prefab(World.Obj("BloodPrefab"));
        prefab.Add<Rigidbody2D>();
        prefab.Add<BloodEnemy>();
        var blood = Object.Instantiate(prefab);
        // The blood is given its direction before its first frame runs.
        blood.GetComponent<BloodEnemy>().initialized(Vector2.left);
        Host.Frame();
        // SendMessage calls OnBecameInvisible directly, as the engine does when a renderer leaves
        // every camera view.
        blood.SendMessage("OnBecameInvisible");
        // Destroy takes effect at the end of a frame, so one more frame runs before the check.
        Host.Frame();
        Assert.False(blood);
    }

    [Fact]
    public void SlimeWaitsAtItsSpawnDripsOnItsTimerAndFallsWhenTheDripEnds()
    {
        SlimeParticles slime = null;
        Stage.Build(new[] { "idle" }, st =>
        {
            var go = World.Obj("Slime");
            go.transform.position = new Vector3(0, 5, 0);
            go.Anim("slime_idle:inactive", "saliva_drip_A:dripping:0.5");
            go.Add<Rigidbody2D>();
            // TIMER_TOTAL of 30 sets when the drip starts; 10 + 1 + 20 frames pass it before the
            // drip state is checked.
            slime = go.Add<SlimeParticles>().Set("perspawn_point", World.Obj("Spawn").transform).Set("ANIMATE", true).Set("TIMER_TOTAL", 30);
        });
        var anim = slime.GetComponent<Animator>();
        anim.Play("slime_idle");
        Host.Frames(10);
        // The slime is moved away while slime_idle plays, and one frame later it must be back at
        // its spawn.
        slime.transform.position = new Vector3(1, 1, 0);
        Host.Frame();
        Assert.Equal(new Vector3(0, 5, 0), slime.transform.position); // back at its spawn while idle
        // While it waits, gravity is off so it hangs in place.
        Assert.Equal(0f, slime.rBody.gravityScale);
        Host.Frames(20);
        Assert.Equal("saliva_drip_A", anim.State());
        Host.Seconds(0.6f);
        // Once the drip state has run its course, gravity is on.
        Assert.Equal(1f, slime.rBody.gravityScale);
        Host.Seconds(0.5f);
        // Half a second later it has fallen below its spawn height of 5.
        Assert.True(slime.transform.position.y < 5f);
    }

    [Fact]
    public void WeaponLeftClearsTheLeftPalmEachStep()
    {
        var s = Stage.Build(new[] { "idle" }, st => World.Obj("WeaponLeft").Add<WeaponLeft>().Set("pSkeleton", st.playerObj.GetComponent<Spine.Unity.SkeletonAnimator>()));
        var skeleton = s.playerObj.GetComponent<Spine.Unity.SkeletonAnimator>().skeleton;
        skeleton.SetAttachment("bone_huru_palm_L", "bone_huru_palm_L");
        // Two frames are enough for WeaponLeft to clear the palm attachment set just before.
        Host.Frames(2);
        Assert.Null(skeleton.Attachments["bone_huru_palm_L"]);
    }
}
