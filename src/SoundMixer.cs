/*
 * Plays and fades music through request flags. Other scripts set the public static flags, and
 * Update performs the matching action each frame and clears most of them when done. Track requests
 * load clips onto GlobalAudio's AudioSources, with channels 00 to 03 carrying layered music and 04
 * carrying ambience, then call a GlobalAudio play method. Levels are decibel values written to
 * exposed AudioMixer parameters named like "bgm_00", and fades step them per frame between -80 and
 * the -10 default. StartBGM and StartAmbience stop their channels and restart them two seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class SoundMixer : MonoBehaviour
{
    [Header("REFERNECES")]
    [SerializeField] public GlobalAudio globalAudio;

    [Header("AUDIO MIXER CHANNELS")]
    public AudioMixer masterMixer;

    [Header("AUDIO FLAGS")]
    public static bool PLAY_TRACK_INTRO = false;
    public static bool PLAY_TRACK_TITLE = false;
    public static bool STOP_TRACK_TITLE = false;
    public static bool PLAY_TRACK_DREAMING_CITY = false;
    public static bool PLAY_TRACK_PROTOGRAM = false;
    public static bool PLAY_TRACK_BATTLE_ONE = false;
    public static bool STOP_TRACK_BATTLE_ONE = false;
    public static bool PLAY_TRACK_BOSS_ONE = false;
    public static bool PLAY_TRACK_GOOD_COMPANY = false;
    public static bool PLAY_TRACK_AMBIENCE_ONE = false;
    public static bool PLAY_TRACK_AMBIENCE_HEART_BEAT = false;

    [Header("MUSIC FX FLAGS")]
    public static bool FADE_OUT_MUSIC_TRACK = false;
    public static bool FADE_IN_MUSIC_TRACK = false;
    public static bool START_MUSIC_TRACK = false;
    public static bool START_AMBIENCE_TRACK = false;
    public static bool FADE_OUT_CHANNEL_00 = false;
    public static bool FADE_OUT_CHANNEL_01 = false;
    public static bool FADE_OUT_CHANNEL_02 = false;
    public static bool FADE_OUT_CHANNEL_03 = false;
    public static bool FADE_OUT_CHANNEL_04 = false;

    /// <summary>
    /// Static initializers run in textual order, so BGMvolume and every VOLUME_CHANNEL field start
    /// at this -10.
    /// </summary>
    [HideInInspector] public static float BGMvolumeDefault = -10;
    public static float BGMvolume = BGMvolumeDefault;

    public static float VOLUME_CHANNEL_00 = BGMvolumeDefault;
    public static float VOLUME_CHANNEL_01 = BGMvolumeDefault;
    public static float VOLUME_CHANNEL_02 = BGMvolumeDefault;
    public static float VOLUME_CHANNEL_03 = BGMvolumeDefault;
    public static float VOLUME_CHANNEL_04 = BGMvolumeDefault;

    void Start()
    {
        // Applies the current shared BGMvolume, normally the -10 default, to bgm_00 through
        // bgm_03.
        BGMVolumeLevel("bgm", BGMvolume);
    }

    void Update()
    {
        if (PLAY_TRACK_INTRO == true)
        {
            globalAudio.IntroTrack();
            // These calls reset only the mixer levels; the VOLUME_CHANNEL fields keep their
            // values. A per-channel fade flag that is still set pulls its channel back to its
            // field value later in the same Update.
            BGMChannels("bgm_00", BGMvolumeDefault);
            BGMChannels("bgm_01", BGMvolumeDefault);
            BGMChannels("bgm_02", BGMvolumeDefault);
            BGMChannels("bgm_03", BGMvolumeDefault);

            PLAY_TRACK_INTRO = false;
        }

        if (PLAY_TRACK_TITLE == true)
        {
            globalAudio.TitleThemeTrack();
            BGMChannels("bgm_00", BGMvolumeDefault);
            BGMChannels("bgm_01", BGMvolumeDefault);
            BGMChannels("bgm_02", BGMvolumeDefault);
            BGMChannels("bgm_03", BGMvolumeDefault);

            Debug.Log("TRACK - TITLE  PLAYING");
            PLAY_TRACK_TITLE = false;
        }

        // The battle track is three layered clips on channels 00 to 02. Channel 03 keeps its
        // previous clip.
        if (PLAY_TRACK_BATTLE_ONE == true)
        {
            globalAudio.sn_bgm_channel_00.clip = globalAudio.ac_battle_one_lead;
            globalAudio.sn_bgm_channel_01.clip = globalAudio.ac_battle_one_lead_2;
            globalAudio.sn_bgm_channel_02.clip = globalAudio.ac_battle_one_lead_3;

            globalAudio.BattleTrackOne();
            PLAY_TRACK_BATTLE_ONE = false;
        }

        if (PLAY_TRACK_AMBIENCE_ONE == true) // AMBIENCE SOUND SET UP
        {

            // Values 0 to 3 each choose a clip for channel 04, and any value of 0 or more then
            // plays it, so a value above 3 replays the clip already assigned. A value of -1 stops
            // the channel. Any other negative value matches neither branch, which leaves the flag
            // set and re-checked every frame.
            if (GlobalVars.STAGE_AREA_MUSIC == 0)
            {
                globalAudio.sn_bgm_channel_04.clip = globalAudio.ac_ambience;
            }

            if (GlobalVars.STAGE_AREA_MUSIC == 1)
            {
                globalAudio.sn_bgm_channel_04.clip = globalAudio.ac_ambience_cyber_lab;
            }

            if (GlobalVars.STAGE_AREA_MUSIC == 2)
            {
                globalAudio.sn_bgm_channel_04.clip = globalAudio.ac_ambience_underground_lab;
                Debug.Log("AMBIENCE MUSIC_3 LOOP:" + globalAudio.sn_bgm_channel_04.loop);
            }

            if (GlobalVars.STAGE_AREA_MUSIC == 3)
            {
                globalAudio.sn_bgm_channel_04.clip = globalAudio.ac_ambience_heart_beat;
                Debug.Log("AMBIENCE MUSIC_4 - 'Heart Beat' LOOP:" + globalAudio.sn_bgm_channel_04.loop);
            }

            if (GlobalVars.STAGE_AREA_MUSIC >= 0)
            {
                globalAudio.AmbienceOne();
                PLAY_TRACK_AMBIENCE_ONE = false;
            }

            // play no music if value of ambience music is -1
            else if (GlobalVars.STAGE_AREA_MUSIC == -1)
            {
                globalAudio.sn_bgm_channel_04.Stop();
                Debug.Log("AMBIENCE MUSIC NONE:" + globalAudio.sn_bgm_channel_04.loop);
                PLAY_TRACK_AMBIENCE_ONE = false;
            }
        }

        if (PLAY_TRACK_BOSS_ONE == true)
        {
            Debug.Log("START BATTLE TRACK ONE");
            globalAudio.sn_bgm_channel_00.clip = globalAudio.ac_boss_battle_one;
            globalAudio.BossBattleOne();
            PLAY_TRACK_BOSS_ONE = false;
        }

        if (PLAY_TRACK_GOOD_COMPANY == true)
        {
            Debug.Log("START GOOD COMPANY");
            globalAudio.sn_bgm_channel_00.clip = globalAudio.ac_good_company;
            globalAudio.GoodCompanySonata();
            PLAY_TRACK_GOOD_COMPANY = false;
        }

        if (PLAY_TRACK_PROTOGRAM == true)
        {
            Debug.Log("START PROTOGRAM");
            globalAudio.sn_bgm_channel_00.clip = globalAudio.ac_protogram;
            globalAudio.Protogram();
            PLAY_TRACK_PROTOGRAM = false;
        }

        if (PLAY_TRACK_DREAMING_CITY == true)
        {
            Debug.Log("START DREAMING CITY");
            globalAudio.sn_bgm_channel_00.clip = globalAudio.ac_dreaming_city;
            globalAudio.DreamingCity();
            PLAY_TRACK_DREAMING_CITY = false;
        }

        if (FADE_IN_MUSIC_TRACK == true)
        {
            Debug.Log("START FADE_IN");
            // The level rises in steps of 0.8 per frame. From -80 it takes about 88 frames, with
            // the last step reaching about -9.6 before the else branch writes exactly -10 and
            // clears the flag, so the duration depends on frame rate. If both fades are set while
            // the level is below the default, this block runs first and cancels the fade out.
            if (SoundMixer.BGMvolume < SoundMixer.BGMvolumeDefault)
            {
                FADE_OUT_MUSIC_TRACK = false;
                SoundMixer.BGMvolume += 0.8f;
                BGMChannels("bgm_00", BGMvolume);
                BGMChannels("bgm_01", BGMvolume);
                BGMChannels("bgm_02", BGMvolume);
                BGMChannels("bgm_03", BGMvolume);
            }
            else
            {
                BGMChannels("bgm_00", SoundMixer.BGMvolumeDefault);
                BGMChannels("bgm_01", SoundMixer.BGMvolumeDefault);
                BGMChannels("bgm_02", SoundMixer.BGMvolumeDefault);
                BGMChannels("bgm_03", SoundMixer.BGMvolumeDefault);

                FADE_IN_MUSIC_TRACK = false;
            }
        }

        if (FADE_OUT_MUSIC_TRACK == true)
        {
            // The level falls in steps of 0.5 per frame through BGMVolumeLevel. From -10 it
            // reaches -80, the mixer's quietest setting, after 140 frames.
            if (BGMvolume > -80)
            {
                FADE_IN_MUSIC_TRACK = false;
                BGMvolume -= 0.5f;
                BGMVolumeLevel("bgm", BGMvolume);
            }
            else
            {
                Debug.Log("BGM FADE OUT FINISHED");
                FADE_OUT_MUSIC_TRACK = false;
            }
        }

        if (START_MUSIC_TRACK == true)
        {
            StartBGM();
            START_MUSIC_TRACK = false;
        }

        if (START_AMBIENCE_TRACK == true)
        {
            StartAmbience();
            START_AMBIENCE_TRACK = false;
        }

        // AMBIENCE CHANNEL 04
        if (FADE_OUT_CHANNEL_04 == true)
        {
            // Unlike channels 00 to 03, this flag is not cleared here. At -80 the else branch
            // rewrites the level each frame until another script clears the flag, after which the
            // branch below raises channel 04 by 0.8 per frame.
            if (VOLUME_CHANNEL_04 > -80)
            {
                VOLUME_CHANNEL_04 -= 0.5f;
                BGMChannels("bgm_04", VOLUME_CHANNEL_04);
            }
            else
            {
                BGMChannels("bgm_04", BGMvolume);
                BGMChannels("bgm_04", VOLUME_CHANNEL_04);
                Debug.Log("Fade out BGM Channel 04 - complete");
            }
        }
        else if (FADE_OUT_CHANNEL_04 == false && VOLUME_CHANNEL_04 < BGMvolumeDefault)
        {
            VOLUME_CHANNEL_04 += 0.8f;
            BGMChannels("bgm_04", VOLUME_CHANNEL_04);
        }

        // This check runs after the start requests, so a start and a stop in the same frame still
        // leave the delayed playItTrack or playItAmbience pending. Playback then resumes two
        // seconds later.
        if (STOP_TRACK_TITLE == true)
        {
            StopBGM();
            StopAmbience();
            STOP_TRACK_TITLE = false;
        }

        // BGM CHANNEL 00
        if (FADE_OUT_CHANNEL_00 == true)
        {
            // Each per-channel fade moves only its own field and clears its flag at -80. The field
            // stays there until StopBGM resets it, so a repeated fade finishes on its first frame.
            if (VOLUME_CHANNEL_00 > -80f)
            {
                VOLUME_CHANNEL_00 -= 0.5f;
                BGMChannels("bgm_00", VOLUME_CHANNEL_00);
            }
            else
            {
                BGMChannels("bgm_00", VOLUME_CHANNEL_00);
                Debug.Log("Fade out BGM Channel 00 - complete");
                FADE_OUT_CHANNEL_00 = false;
            }
        }

        // BGM CHANNEL 01
        if (FADE_OUT_CHANNEL_01 == true)
        {
            if (VOLUME_CHANNEL_01 > -80f)
            {
                VOLUME_CHANNEL_01 -= 0.5f;
                BGMChannels("bgm_01", VOLUME_CHANNEL_01);
            }
            else
            {
                BGMChannels("bgm_01", VOLUME_CHANNEL_01);
                Debug.Log("Fade out BGM Channel 01 - complete");
                FADE_OUT_CHANNEL_01 = false;
            }
        }

        // BGM CHANNEL 02
        if (FADE_OUT_CHANNEL_02 == true)
        {
            if (VOLUME_CHANNEL_02 > -80f)
            {
                VOLUME_CHANNEL_02 -= 0.5f;
                BGMChannels("bgm_02", VOLUME_CHANNEL_02);
            }
            else
            {
                BGMChannels("bgm_02", VOLUME_CHANNEL_02);
                Debug.Log("Fade out BGM Channel 02 - complete");
                FADE_OUT_CHANNEL_02 = false;
            }
        }

        // BGM CHANNEL 03
        if (FADE_OUT_CHANNEL_03 == true)
        {
            if (VOLUME_CHANNEL_03 > -80f)
            {
                VOLUME_CHANNEL_03 -= 0.5f;
                BGMChannels("bgm_03", VOLUME_CHANNEL_03);
            }
            else
            {
                BGMChannels("bgm_03", VOLUME_CHANNEL_03);
                Debug.Log("Fade out BGM Channel 03 - complete");
                FADE_OUT_CHANNEL_03 = false;
            }
        }

    }

    /// <summary>
    /// Writes the shared BGMvolume to the four parameters formed by appending _00 to _03 to the
    /// prefix, so "bgm" reaches bgm_00 through bgm_03.
    /// </summary>
    public void BGMVolumeLevel(string channels, float value)
    {
        masterMixer.SetFloat(channels + "_00", BGMvolume);
        masterMixer.SetFloat(channels + "_01", BGMvolume);
        masterMixer.SetFloat(channels + "_02", BGMvolume);
        masterMixer.SetFloat(channels + "_03", BGMvolume);
    }

    public void StopBGM()
    {
        globalAudio.sn_bgm_channel_00.Stop();
        globalAudio.sn_bgm_channel_01.Stop();
        globalAudio.sn_bgm_channel_02.Stop();
        globalAudio.sn_bgm_channel_03.Stop();

        globalAudio.sn_bgm_channel_00.loop = false;
        globalAudio.sn_bgm_channel_01.loop = false;
        globalAudio.sn_bgm_channel_02.loop = false;
        globalAudio.sn_bgm_channel_03.loop = false;

        // These resets change only the fields. The mixer keeps its current levels until something
        // writes them, as StartBGM does right after.
        VOLUME_CHANNEL_00 = BGMvolumeDefault;
        VOLUME_CHANNEL_01 = BGMvolumeDefault;
        VOLUME_CHANNEL_02 = BGMvolumeDefault;
        VOLUME_CHANNEL_03 = BGMvolumeDefault;

        Debug.Log("BGM STOP SOUND");
    }

    public void StartBGM()
    {
        StopBGM();

        BGMvolume = BGMvolumeDefault;
        BGMVolumeLevel("bgm", BGMvolume);
        // playItTrack is invoked by name, so renaming it breaks the call without a compile error.
        // The two-second wait starts after the stop and the level reset.
        this.Invoke("playItTrack", 2f);

    }

    public void StopAmbience()
    {
        globalAudio.sn_bgm_channel_04.Stop();

        globalAudio.sn_bgm_channel_04.loop = false;

        VOLUME_CHANNEL_04 = BGMvolumeDefault;

        Debug.Log("AMBIENCE STOP SOUND");
    }

    void playItTrack()
    {
        // Channel 00 stands for the group. If it is already playing, none of the four restart;
        // otherwise all four are looped and started in the same frame.
        if (globalAudio.sn_bgm_channel_00.isPlaying == false)
        {
            globalAudio.sn_bgm_channel_00.loop = true;
            globalAudio.sn_bgm_channel_01.loop = true;
            globalAudio.sn_bgm_channel_02.loop = true;
            globalAudio.sn_bgm_channel_03.loop = true;

            globalAudio.sn_bgm_channel_00.Play();
            globalAudio.sn_bgm_channel_01.Play();
            globalAudio.sn_bgm_channel_02.Play();
            globalAudio.sn_bgm_channel_03.Play();
        }
    }

    public void StartAmbience()
    {
        StopAmbience();

        VOLUME_CHANNEL_04 = BGMvolumeDefault;

        this.Invoke("playItAmbience", 2f);

    }

    void playItAmbience()
    {
        // Loops channel 04 with whatever clip the last ambience request assigned.
        globalAudio.sn_bgm_channel_04.loop = true;

        globalAudio.sn_bgm_channel_04.Play();
    }

    public void BGMChannels(string channels, float value)
    {
        // The name must match an exposed mixer parameter. SetFloat's boolean result is ignored, so
        // an unknown name changes nothing and raises no error.
        masterMixer.SetFloat(channels, value);
    }

    public void PlayAmbience()
    {
        // The clip choice and playback follow on the next Update, based on
        // GlobalVars.STAGE_AREA_MUSIC.
        PLAY_TRACK_AMBIENCE_ONE = true;
    }
}
