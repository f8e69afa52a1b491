/*
 * Plays the game's sound and music cues through AudioSource channels assigned in the inspector:
 * short effects go to channel 01 or channel 04, and music and ambience go to the bgm channels.
 * Each public method loads one clip onto its channel and plays it, so a new call on a channel cuts
 * off whatever that channel was playing. The effect methods always restart their channel. Most
 * music methods first check isPlaying, so a track that is already running is left alone. Other
 * scripts call these methods directly, and the black-screen jingle also raises SoundMixer's static
 * fade flags.
 */
using UnityEngine;

/* AUDIO CHANNELS
 * ch-01: SFX
 * ch-04: (user input) SFX
 * 
 * ch-bgm: (music track)
 */

public class GlobalAudio : MonoBehaviour {

	public AudioSource sn_channel_00;
	public AudioSource sn_channel_01;
	public AudioSource sn_channel_02;
	public AudioSource sn_channel_03;
	public AudioSource sn_channel_04;
	public AudioSource sn_bgm_channel_00;
    public AudioSource sn_bgm_channel_01;
    public AudioSource sn_bgm_channel_02;
    public AudioSource sn_bgm_channel_03;
    public AudioSource sn_bgm_channel_04;

    /// <summary>
    /// Scratch value for the random clip pick; only BulletImpactSound and FleshImpactSound write
    /// it, and each reads it back within the same call.
    /// </summary>
    private int audio_random;

    #region SOUND EFFECTS
    [SerializeField]public AudioClip ac_jingle_blackScreen;
    public AudioClip ac_good_move;
    public AudioClip ac_bad_move;
    public AudioClip ac_trust_up;
    public AudioClip ac_spark_ball;
    public AudioClip ac_menu_select;
    public AudioClip ac_menu_confirm;
    public AudioClip ac_pause;
    public AudioClip ac_track_intro;
    public AudioClip ac_track_title_song;
    public AudioClip ac_ambience;
    public AudioClip ac_ambience_cyber_lab;
    public AudioClip ac_ambience_underground_lab;
    public AudioClip ac_ambience_heart_beat;

    /// BATTLE THEMES
    public AudioClip ac_battle_one_lead;
    public AudioClip ac_battle_one_lead_2;
    public AudioClip ac_battle_one_lead_3;
    public AudioClip ac_boss_battle_one;
    public AudioClip ac_good_company;
    public AudioClip ac_dreaming_city;
    public AudioClip ac_protogram;
    /// END BATTLE THEMES

    /// PUNCH FX
    public AudioClip ac_bullet_hit_wall_00;
    public AudioClip ac_bullet_hit_wall_01;
    public AudioClip ac_bullet_hit_wall_02;
    public AudioClip ac_bullet_hit_wall_03;
    public AudioClip ac_hitFlesh_00;
    public AudioClip ac_hitFlesh_01;
    public AudioClip ac_hitFlesh_02;
    public AudioClip ac_hitFlesh_03;
    public AudioClip ac_hitFlesh_04;
    public AudioClip ac_locker_open;
    public AudioClip ac_locker_closed;
    public AudioClip ac_door_00;

    #endregion SOUND EFFECTS

    #region SFX

    #region SFX_EVENTS
    [Header("Event - chimes")]
    public AudioClip ac_event_clue;
    #endregion

    /// <summary>
    /// GlobalVars.DeathSequence calls this on death. Besides the jingle on channel 01, it sets
    /// SoundMixer's flags for fading the music track and channel 04.
    /// </summary>
    public void JingleBlackScreenSound()
    {
        sn_channel_01.clip = ac_jingle_blackScreen;
        sn_channel_01.Play();

        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.FADE_OUT_CHANNEL_04 = true;
    }
    /// <summary>
    /// GoodMove, BadMove, TrustUp, MenuConfirm, MenuPause and the jingle all share channel 01, so
    /// any of them interrupts the others.
    /// </summary>
    public void GoodMoveSound()
    {
        sn_channel_01.clip = ac_good_move;
        sn_channel_01.Play();
    }
    public void BadMoveSound()
    {
        sn_channel_01.clip = ac_bad_move;
        sn_channel_01.Play();
    }
    public void TrustUpSound()
    {
        sn_channel_01.clip = ac_trust_up;
        sn_channel_01.Play();
    }
    /// <summary>
    /// SparkBallFX, MenuSelect, the impacts, the clue chime and the locker sounds share channel 04,
    /// which is the channel JingleBlackScreenSound flags for fading.
    /// </summary>
    public void SparkBallFX()
    {
        sn_channel_04.clip = ac_spark_ball;
        sn_channel_04.Play();
    }
    public void MenuSelect()
    {
        sn_channel_04.clip = ac_menu_select;
        sn_channel_04.Play();
    }
    public void MenuConfirm()
    {
        sn_channel_01.clip = ac_menu_confirm;
        sn_channel_01.Play();
    }
    public void MenuPause()
    {
        sn_channel_01.clip = ac_pause;
        sn_channel_01.Play();
    }
    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so 0 to 3 picks one of the four
    /// wall clips with equal odds. Stop before Play starts the clip from its beginning even when
    /// the same clip is picked twice in a row.
    /// </summary>
    public void BulletImpactSound()
    {
        audio_random = Random.Range(0, 4);
        if (audio_random == 0)
        {
            sn_channel_04.clip = ac_bullet_hit_wall_00;
            sn_channel_04.Stop();
            sn_channel_04.Play();
        }
        if (audio_random == 1)
        {
            sn_channel_04.clip = ac_bullet_hit_wall_01;
            sn_channel_04.Stop();
            sn_channel_04.Play();
        }
        if (audio_random == 2)
        {
            sn_channel_04.clip = ac_bullet_hit_wall_02;
            sn_channel_04.Stop();
            sn_channel_04.Play();
        }
        if (audio_random == 3)
        {
            sn_channel_04.clip = ac_bullet_hit_wall_03;
            sn_channel_04.Stop();
            sn_channel_04.Play();
        }
    }
    public void FleshImpactSound()
    {
        // Range(0, 5) yields 0 to 4, one index for each of the five flesh clips.
        audio_random = Random.Range(0, 5);
        if (audio_random == 0)
        {
            sn_channel_04.clip = ac_hitFlesh_00;
            sn_channel_04.Stop();
            sn_channel_04.PlayDelayed(-10f);
        }
        if (audio_random == 1)
        {
            sn_channel_04.clip = ac_hitFlesh_01;
            sn_channel_04.Stop();
            sn_channel_04.PlayDelayed(-10f);
        }
        if (audio_random == 2)
        {
            sn_channel_04.clip = ac_hitFlesh_02;
            sn_channel_04.Stop();
            sn_channel_04.PlayDelayed(-10f);
        }
        if (audio_random == 3)
        {
            sn_channel_04.clip = ac_hitFlesh_03;
            sn_channel_04.Stop();
            sn_channel_04.PlayDelayed(-10f);
        }
        if (audio_random == 4)
        {
            sn_channel_04.clip = ac_hitFlesh_04;
            sn_channel_04.Stop();
            sn_channel_04.PlayDelayed(-10f);
        }
    }
    /// <summary>
    /// Starts the intro on bgm channel 00 without touching loop, so the channel keeps whatever loop
    /// setting it already had, for example true after TitleThemeTrack.
    /// </summary>
    public void IntroTrack()
    {
        sn_bgm_channel_00.clip = ac_track_intro;
        sn_bgm_channel_00.Play();
    }
    /// <summary>
    /// Chime that GlobalVars.UpdateQuest plays alongside the notice icon.
    /// </summary>
    public void Event_clue()
    {
        sn_channel_04.clip = ac_event_clue;
        sn_channel_04.Play();
    }
    public void LockerSoundOpen()
    {
        sn_channel_04.clip = ac_locker_open;
        sn_channel_04.Play();
    }
    public void LockerSoundClosed()
    {
        sn_channel_04.clip = ac_locker_closed;
        sn_channel_04.Play();
    }
    #endregion SFX

    #region MUSIC
    public void TitleThemeTrack()
    {
        // Because it stops and then plays, this is the one music call that always replaces
        // whatever bgm channel 00 is playing. Loop is set after Play and still applies to the
        // running clip.
        sn_bgm_channel_00.Stop();
        sn_bgm_channel_00.clip = ac_track_title_song;
        sn_bgm_channel_00.Play();
        sn_bgm_channel_00.loop = true;
    }
    public void AmbienceOne()
    {
        // No clip is assigned here, so this plays whatever clip bgm channel 04 already holds. It
        // only does so if the channel is idle, so repeated calls never restart it.
        if (!sn_bgm_channel_04.isPlaying)
        {
            sn_bgm_channel_04.Play();
            sn_bgm_channel_04.loop = true;
            Debug.Log("AMBIENCE MUSIC_1 LOOP:" + sn_bgm_channel_04.loop);
        }
    }
    public void BattleTrackOne()
    {
        // Starts three layers on bgm channels 00, 01 and 02, each only if its own channel is idle.
        // When all three are idle they start in the same call; a layer that is still playing keeps
        // running from where it is.
        if (!sn_bgm_channel_00.isPlaying)
        {
            sn_bgm_channel_00.clip = ac_battle_one_lead;
            sn_bgm_channel_00.Play();
            sn_bgm_channel_00.loop = true;
        }
        if (!sn_bgm_channel_01.isPlaying)
        {
            sn_bgm_channel_01.clip = ac_battle_one_lead_2;
            sn_bgm_channel_01.Play();
            sn_bgm_channel_01.loop = true;
        }
        if (!sn_bgm_channel_02.isPlaying)
        {
            sn_bgm_channel_02.clip = ac_battle_one_lead_3;
            sn_bgm_channel_02.Play();
            sn_bgm_channel_02.loop = true;
        }
    }
    public void BossBattleOne()
    {
        // Like the other guarded tracks, this does nothing while bgm channel 00 is busy. For
        // example, if the title theme is looping there, BossBattleOne leaves it playing, so that
        // channel has to be stopped first for the switch to happen.
        if (!sn_bgm_channel_00.isPlaying)
        {
            sn_bgm_channel_00.clip = ac_boss_battle_one;
            sn_bgm_channel_00.Play();
            sn_bgm_channel_00.loop = true;
        }
    }
    public void GoodCompanySonata()
    {
        if (!sn_bgm_channel_00.isPlaying)
        {
            sn_bgm_channel_00.clip = ac_good_company;
            sn_bgm_channel_00.Play();
            sn_bgm_channel_00.loop = true;
        }
    }
    public void Protogram()
    {
        if (!sn_bgm_channel_00.isPlaying)
        {
            sn_bgm_channel_00.clip = ac_protogram;
            sn_bgm_channel_00.Play();
            sn_bgm_channel_00.loop = true;
        }
    }
    public void DreamingCity()
    {
        if (!sn_bgm_channel_00.isPlaying)
        {
            sn_bgm_channel_00.clip = ac_dreaming_city;
            sn_bgm_channel_00.Play();
            sn_bgm_channel_00.loop = true;
        }
    }
    #endregion MUSIC
}
