// J26: music and sound: SoundMixer's flags on GlobalAudio's channels and the AudioMixer, and the
// player's and enemies' sound banks.
using UnityEngine;
using Xunit;

public class SoundTests
{
    static void Clips(object bank)
    {
        foreach (var f in bank.GetType().GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(bank, new AudioClip(f.Name));
    }

    float Mixer(Stage s, string name) { s.mixer.masterMixer.GetFloat(name, out float v); return v; }

    [Fact]
    public void FlagsStartTracksFadeTheMixerAndBanksPlayTheirClips()
    {
        EnemyAudio enemy = null;
        var s = Stage.Build(new[] { "idle" }, st =>
        {
            var e = World.Obj("EnemyAudio");
            enemy = e.Add<EnemyAudio>();
            enemy.SoundChannels = new[] { World.Channel(e, "e0"), World.Channel(e, "e1"), World.Channel(e, "e2"), World.Channel(e, "e3") };
        });
        Clips(s.playerAudio);
        Clips(enemy);
        Host.Frame();

        SoundMixer.PLAY_TRACK_BOSS_ONE = true;
        Host.Frame();
        Assert.Equal("ac_boss_battle_one", s.audio.sn_bgm_channel_00.clip.name);
        Assert.True(s.audio.sn_bgm_channel_00.isPlaying && s.audio.sn_bgm_channel_00.loop);

        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        Host.Frames(10);
        Assert.Equal(-15f, Mixer(s, "bgm_00"), 2);
        Host.Frames(140);
        Assert.Equal(-80f, Mixer(s, "bgm_03"), 2);
        Assert.False(SoundMixer.FADE_OUT_MUSIC_TRACK);
        SoundMixer.FADE_IN_MUSIC_TRACK = true;
        Host.Frames(100);
        Assert.Equal(-10f, Mixer(s, "bgm_00"), 2);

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
        Assert.StartsWith("ac_hitFlesh_0", enemy.SoundChannels[2].clip.name);
        Assert.True(enemy.SoundChannels[2].isPlaying);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartMusicRestartsTheBattleLayersTogetherAndNoAmbienceStopsChannelFour()
    {
        var s = Stage.Build(new[] { "idle" });
        Host.Frame();
        SoundMixer.PLAY_TRACK_BATTLE_ONE = true;
        Host.Frame();
        Assert.False(SoundMixer.PLAY_TRACK_BATTLE_ONE);
        SoundMixer.START_MUSIC_TRACK = true;
        Host.Frame();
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
}
