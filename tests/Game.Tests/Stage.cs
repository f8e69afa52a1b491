// The objects every stage scene holds, built as the scenes hold them: the main camera (Camera,
// CamFollowPlayer, GlobalAudio, GlobalVars, SoundMixer, its audio channels) and the player (tag
// "player": Rigidbody2D, BoxCollider2D, Animator, SkeletonAnimator, MeshRenderer, Player, PlayerAudio).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;

public class Stage
{
    public GameObject camObj, playerObj, feet;
    public Player player;
    public Animator anim;
    public Rigidbody2D body;
    public GlobalAudio audio;
    public GlobalVars vars;
    public SoundMixer mixer;
    public PlayerAudio playerAudio;

    /// <summary>States Player plays by name alone that its controller holds on other layers than the base one, the first of each layer its default
    /// (4 stance, 5 brain, 7 dynasty, 8 carrying, 9 cape), so that they don't replace the base state; a pick-up
    /// moves on to holding and a put-down to empty hands, as the controller's transitions do.</summary>
    public static readonly string[] SideLayerStates =
    {
        "tendril_default@4", "brain_state_default@5", "brain_confirmed@5", "brain_exit@5", "brain_fatigued@5",
        "dynasty_upper_cut@7", "dynasty_attack_right@7", "dynasty_attack_left@7",
        "hands_free@8", "pick_up@8:carrying:0.6:pick_up_idle", "pick_up_crawl@8:carrying:0.6:pick_up_crawl_idle", "pick_up_idle@8:carrying",
        "pick_up_crawl_idle@8:carrying", "put_down@8::0.6:hands_free", "put_down_crawl@8::0.6:hands_free",
        "cape_idle@9", "cape_run@9", "cape_fall@9", "cape_hang@9", "cape_crawl@9", "cape_hidden@9",
    };

    /// <summary>Resets the world and builds a stage; the player's animator lists the given states (see World.Anim).
    /// `more` adds the test's own objects inside the same load, so their fields are set before any Awake.
    /// Without `reset`, the stage is a scene that the game itself loads, and the game's statics stay.</summary>
    public static Stage Build(string[] playerStates, Action<Stage> more = null, bool reset = true)
    {
        if (reset) World.Reset();
        var s = new Stage();
        World.Scene(() =>
        {
            s.playerObj = World.Obj("Player", "player");
            s.body = s.playerObj.Add<Rigidbody2D>();
            s.playerObj.Add<BoxCollider2D>().size = new Vector2(1, 2);
            s.feet = World.Obj("Feet", "player_feet_area", s.playerObj);
            s.anim = s.playerObj.Anim(playerStates.Concat(SideLayerStates).ToArray());
            s.playerObj.Add<Spine.Unity.SkeletonAnimator>();
            s.playerObj.Add<MeshRenderer>();
            s.player = s.playerObj.Add<Player>();
            var channels = new AudioSource[6];
            for (int i = 0; i < 6; i++) channels[i] = World.Channel(s.playerObj, "p_channel_0" + i);
            s.playerAudio = s.playerObj.Add<PlayerAudio>();
            s.playerAudio.SoundChannels = channels;
            s.player.playerAudio = s.playerAudio;

            s.camObj = World.Obj("Main Camera", "MainCamera");
            s.camObj.transform.position = new Vector3(0, 0, -8);
            s.camObj.Add<Camera>();
            s.camObj.Add<CamFollowPlayer>();
            s.audio = s.camObj.Add<GlobalAudio>();
            foreach (var f in typeof(GlobalAudio).GetFields())
                if (f.FieldType == typeof(AudioSource)) f.SetValue(s.audio, World.Channel(s.camObj, f.Name));
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(s.audio, new AudioClip(f.Name));
            s.vars = s.camObj.Add<GlobalVars>();
            s.mixer = s.camObj.Add<SoundMixer>();
            s.mixer.globalAudio = s.audio;
            s.mixer.masterMixer = new AudioMixer();
            more?.Invoke(s);
        });
        return s;
    }

    /// <summary>A ground the player's feet stay on, every fixed step, until the contact is destroyed.</summary>
    public Contact Stand(string groundTag = "platform_ground")
    {
        var ground = World.Obj("Ground", groundTag);
        ground.Add<Ground>();
        return Contact.Keep(ground, feet);
    }
}
