// Music and sound: SoundMixer's flags on GlobalAudio's channels and the AudioMixer, and the
// player's and enemies' sound banks.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives SoundMixer by raising its static flags and stepping Host frames, then reads GlobalAudio's
/// channels and the named float parameters of the stage's master AudioMixer. Sound banks get one
/// clip per AudioClip field, each named after its field, so assertions can name the field that
/// played. Stage.Build supplies the camera with GlobalAudio and SoundMixer, and a test adds its own
/// banks through Build's callback before any frame runs. Rolls calls one bank method many times and
/// compares the set of clip names heard with the bank's matching field names.
/// </summary>
public class SoundTests
{
    /// <summary>
    /// Replaces every public AudioClip field of the bank with a new clip named after the field, so
    /// that a played clip's name identifies its field; fields of other types are left as they are.
    /// </summary>
    static void Clips(object bank)
    {
        foreach (var f in bank.GetType().GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(bank, new AudioClip(f.Name));
    }

    /// <summary>
    /// The bool that GetFloat returns is discarded, so the test relies on the asserted value alone.
    /// </summary>
    float Mixer(Stage s, string name) { s.mixer.masterMixer.GetFloat(name, out float v); return v; }

    [Fact]
    public void FlagsStartTracksFadeTheMixerAndBanksPlayTheirClips()
    {
        // Assigned inside the Build callback, which runs during the scene load, so it is set
        // before the test's first frame.
        EnemyAudio enemy = null;
        var s = Stage.Build(new[] { "idle" }, st =>
        {
            var e = World.Obj("EnemyAudio");
            enemy = e.Add<EnemyAudio>();
            // Four channels; the flesh-impact assertion below expects that sound on the channel at
            // index 2.
            enemy.SoundChannels = new[] { World.Channel(e, "e0"), World.Channel(e, "e1"), World.Channel(e, "e2"), World.Channel(e, "e3") };
        });
        Clips(s.playerAudio);
        Clips(enemy);
        // The first frame lets the components start before any flag is raised, so each flag is
        // handled on a later frame.
        Host.Frame();

        SoundMixer.PLAY_TRACK_BOSS_ONE = true;
        Host.Frame();
        Assert.Equal("ac_boss_battle_one", s.audio.sn_bgm_channel_00.clip.name);
        Assert.True(s.audio.sn_bgm_channel_00.isPlaying && s.audio.sn_bgm_channel_00.loop);

        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        Host.Frames(10);
        // The third argument is decimal precision: after 10 fade-out frames bgm_00 must read -15
        // to two places.
        Assert.Equal(-15f, Mixer(s, "bgm_00"), 2);
        Host.Frames(140);
        // By 150 frames the fade has reached bgm_03 at -80 and SoundMixer has cleared its own
        // fade-out flag.
        Assert.Equal(-80f, Mixer(s, "bgm_03"), 2);
        Assert.False(SoundMixer.FADE_OUT_MUSIC_TRACK);
        SoundMixer.FADE_IN_MUSIC_TRACK = true;
        Host.Frames(100);
        Assert.Equal(-10f, Mixer(s, "bgm_00"), 2);

        // STAGE_AREA_MUSIC picks the ambience clip: with 1 it is the cyber lab clip on channel
        // four, and the other test shows that -1 stops that channel instead.
        GlobalVars.STAGE_AREA_MUSIC = 1;
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
        Host.Frame();
        Assert.Equal("ac_ambience_cyber_lab", s.audio.sn_bgm_channel_04.clip.name);
        Assert.True(s.audio.sn_bgm_channel_04.isPlaying);

        s.audio.MenuSelect();
        Assert.Equal("ac_menu_select", s.audio.sn_channel_04.clip.name);
        s.playerAudio.DeathByLaserSound();
        Assert.Equal("ac_death_by_laser", s.playerAudio.SoundChannels[0].clip.name);
        Assert.True(s.playerAudio.SoundChannels[0].isPlaying);
        enemy.FleshImpactSound();
        // StartsWith, because the hit clip is one of several numbered fields and any of them may
        // be chosen.
        Assert.StartsWith("ac_hitFlesh_0", enemy.SoundChannels[2].clip.name);
        Assert.True(enemy.SoundChannels[2].isPlaying);
        // Host.Errors collects what was logged as an error during the frames, so the whole flow
        // must run without one.
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartMusicRestartsTheBattleLayersTogetherAndNoAmbienceStopsChannelFour()
    {
        var s = Stage.Build(new[] { "idle" });
        Host.Frame();
        SoundMixer.PLAY_TRACK_BATTLE_ONE = true;
        Host.Frame();
        // The battle flag is consumed within one frame, yet the music does not start from it
        // alone.
        Assert.False(SoundMixer.PLAY_TRACK_BATTLE_ONE);
        SoundMixer.START_MUSIC_TRACK = true;
        Host.Frame();
        // One frame after START_MUSIC_TRACK nothing plays yet; the three battle layers play and
        // loop only after about two seconds, and all three together.
        Assert.False(s.audio.sn_bgm_channel_00.isPlaying);
        Host.Seconds(2.05f);
        foreach (var ch in new[] { s.audio.sn_bgm_channel_00, s.audio.sn_bgm_channel_01, s.audio.sn_bgm_channel_02 })
            Assert.True(ch.isPlaying && ch.loop);

        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
        Host.Frame();
        Assert.True(s.audio.sn_bgm_channel_04.isPlaying);
        GlobalVars.STAGE_AREA_MUSIC = -1;
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
        Host.Frame();
        Assert.False(s.audio.sn_bgm_channel_04.isPlaying);
        Assert.False(SoundMixer.PLAY_TRACK_AMBIENCE_ONE);
    }

    /// <summary>Calls a sound method over many rolls, its bank's channels emptied before each: every clip named
    /// `clips` + number is heard, no other, and a roll is silent only where `silent`.</summary>
    static void Rolls(Component bank, string method, string clips, bool silent = false)
    {
        // GetComponentsInChildren includes the bank's own object, so channels added on that object
        // or below it are all read.
        var channels = bank.GetComponentsInChildren<AudioSource>();
        var heard = new HashSet<string>();
        // 300 rolls so that a method choosing at random is expected to reach each of its clips; a
        // silent roll is recorded as a null name.
        for (int i = 0; i < 300; i++)
        {
            // Emptied so that a clip left from an earlier roll is not counted as heard again.
            foreach (var ch in channels) ch.clip = null;
            bank.Call(method);
            // Takes the first channel, in component order, that now holds a clip; null when the
            // call played nothing.
            heard.Add(channels.Select(ch => ch.clip?.name).FirstOrDefault(n => n != null));
        }
        // `clips` is a regex prefix, so a caller can exclude a field with a lookahead such as
        // (?!02); the field name must end in digits only.
        var all = bank.GetType().GetFields().Select(f => f.Name).Where(n => Regex.IsMatch(n, "^" + clips + @"\d+$"));
        // Remove(null) reports whether any roll was silent, which must equal `silent`; the
        // remaining names must match the field set exactly, and the message lists what was heard.
        Assert.True(heard.Remove(null) == silent && heard.SetEquals(all), method + ": " + string.Join(" ", heard));
    }

    [Fact]
    public void EverySoundMethodCanPlayEachOfItsClips_SilentOnlyWhereItSaysSo()
    {
        Foe foe = null; BossChaseType boss = null;
        var s = Stage.Build(new[] { "idle" }, st =>
        {
            foe = Foe.Make(st, "Foe", 5);
            var b = World.Obj("Boss");
            b.Add<Rigidbody2D>();
            b.Anim("idle");
            boss = b.Add<BossChaseType>();
            boss.CHANNEL_01 = World.Channel(b, "b1"); boss.CHANNEL_02 = World.Channel(b, "b2");
            boss.CHANNEL_03 = World.Channel(b, "b3"); boss.CHANNEL_04 = World.Channel(b, "b4");
        });
        Clips(s.playerAudio);
        Clips(boss);
        Host.Frame();
        // These flags select the bare-feet set for the player's and the foe's FeetSound.
        s.player.PLAYER_FEET_BARE_FOOT = 1;
        foe.ai.ENEMY_FEET_SOUND = 1;
        // Each entry is "Method prefix", split on its single space.
        foreach (var c in new[] { "FeetSound audio_clip_bare_feet_", "ShuffleSound audio_clip_feet_shuffle_", "BodyBlowSound ac_blody_blow_",
            "SwishSound ac_swish_", "HitGroundSound ac_hitGround_", "FleshImpactSound ac_hitFlesh_", "BurpSound ac_emote_burp_", "ClothSound ac_cloth_sound_" })
            Rolls(s.playerAudio, c.Split(' ')[0], c.Split(' ')[1]);
        // MindBondingVoice may be silent and never plays ac_mb_02; PantJump may be silent and
        // never plays audio_clip_jump_04.
        Rolls(s.playerAudio, "MindBondingVoice", "ac_mb_(?!02)", silent: true);
        Rolls(s.playerAudio, "PantJump", "audio_clip_jump_(?!04)", silent: true);
        foreach (var c in new[] { "FeetSound audio_clip_bare_feet_", "ShuffleSound audio_clip_feet_shuffle_", "SwishSound ac_swish_",
            "HitGroundSound ac_hitGround_", "HostileSound ac_hostile_", "KOSound ac_KO_", "BodyBlowSound ac_blody_blow_", "FleshImpactSound ac_hitFlesh_",
            "AttackOneSound ac_atk_1_", "AttackTwoSound ac_atk_2_", "AttackProjectileSound ac_atk_3_", "SwordScrapeSound ac_swrd_scrape_",
            "SwordClashSound ac_swrd_clash_", "EnemyHurtSound ac_hurt_minor_", "EnemyHurtLowSound ac_hrt_lw_", "WaitSound ac_wait_", "BreakBoneSound ac_bones_crack_" })
            Rolls(foe.audio, c.Split(' ')[0], c.Split(' ')[1]);
        // PushSound is the only foe method allowed a silent roll.
        Rolls(foe.audio, "PushSound", "ac_push_", silent: true);
        foreach (var c in new[] { "SlideSound ac_slide_", "LickSound ac_lick_", "EatPlayerSound ac_chew_", "SwallowSound ac_swallow_", "FeetSound ac_feet_", "BonesCrackSound ac_bones_crushed_" })
            Rolls(boss, c.Split(' ')[0], c.Split(' ')[1]);
        Assert.Empty(Host.Errors);
    }
}
