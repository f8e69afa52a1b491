/*
 * Plays the player's sound effects on demand. Each public method picks one AudioClip, usually at
 * random from a numbered group of inspector-assigned fields, and starts it on one of six
 * AudioSource channels taken from SoundChannels. Start must run before any sound method, because
 * the channel fields stay null until it copies them. Most methods stop their channel before
 * playing, so a new sound cuts off the previous one on that channel, and the choice of channel
 * decides which sounds can overlap. The two random fields are shared scratch values: every method
 * writes one before reading it within the same call.
 */
using System;
using UnityEngine;

public class PlayerAudio :
  MonoBehaviour
{
  private double nextEventTime;
  /// <summary>
  /// Copied from SoundChannels[0] in Start. This is the voice channel: pant, land, stumble, jump,
  /// hoist, close and tendril attacks, hurt and death yelps, mind-bond lines, emotes and nightmares
  /// all play here, so any of them cuts off whichever of the others is playing.
  /// </summary>
  private AudioSource audio_channel_00;
  /// <summary>
  /// Copied from SoundChannels[1]. Carries footsteps, shuffles, tendril sounds, the slide and one
  /// swim variant, so a tendril or slide sound interrupts a footstep and the reverse.
  /// </summary>
  private AudioSource audio_channel_01;
  /// <summary>
  /// Copied from SoundChannels[2]. Carries body blows, flesh impacts, whips and the first mind-bond
  /// layer, so a flesh impact replaces a body blow still playing.
  /// </summary>
  private AudioSource audio_channel_02;
  /// <summary>
  /// Copied from SoundChannels[3]. Carries swishes, cloth, flips, one swim variant and the second
  /// mind-bond layer.
  /// </summary>
  private AudioSource audio_channel_03;
  /// <summary>
  /// Copied from SoundChannels[4]. Carries ground hits, farts, the uppercut, spew, dive, one swim
  /// variant and the third mind-bond layer.
  /// </summary>
  private AudioSource audio_channel_04;
  /// <summary>
  /// Copied from SoundChannels[5]. Carries the mind-bond enter, exit and select cues, the mind-cage
  /// lines, the death fall and one swim variant, all of which can overlap voice sounds on channel
  /// 0.
  /// </summary>
  private AudioSource audio_channel_05;
  /// <summary>
  /// Last roll from UnityEngine.Random.Range. It carries no meaning between calls, because each
  /// method that uses it overwrites it first.
  /// </summary>
  private int audio_random;
  /// <summary>
  /// Second scratch roll, used the same way as audio_random by a different set of methods. The two
  /// fields never depend on each other.
  /// </summary>
  private int audio_random_2;
  /// <summary>
  /// Clip fields are filled in the inspector. Each numbered group forms one pool, and one method
  /// draws from that pool by comparing a roll against each index.
  /// </summary>
  [SerializeField]
  public AudioClip audio_clip_pant_00;
  public AudioClip audio_clip_pant_01;
  public AudioClip audio_clip_pant_02;
  public AudioClip audio_clip_pant_03;
  public AudioClip audio_clip_pant_04;
  public AudioClip audio_clip_land_00;
  public AudioClip audio_clip_land_01;
  public AudioClip audio_clip_land_02;
  public AudioClip audio_clip_land_03;
  public AudioClip audio_clip_stumble_00;
  public AudioClip audio_clip_stumble_01;
  public AudioClip audio_clip_stumble_02;
  public AudioClip audio_clip_stumble_03;
  public AudioClip audio_clip_jump_00;
  public AudioClip audio_clip_jump_01;
  public AudioClip audio_clip_jump_02;
  public AudioClip audio_clip_jump_03;
  public AudioClip audio_clip_jump_04;
  public AudioClip audio_clip_bare_feet_00;
  public AudioClip audio_clip_bare_feet_01;
  public AudioClip audio_clip_bare_feet_02;
  public AudioClip audio_clip_bare_feet_03;
  public AudioClip audio_clip_bare_feet_04;
  public AudioClip ac_bare_feet_metal_00;
  public AudioClip ac_bare_feet_metal_01;
  public AudioClip ac_bare_feet_metal_02;
  public AudioClip ac_bare_feet_metal_03;
  public AudioClip ac_bare_feet_metal_04;
  public AudioClip ac_bare_feet_wood_00;
  public AudioClip ac_bare_feet_wood_01;
  public AudioClip ac_bare_feet_wood_02;
  public AudioClip ac_bare_feet_wood_03;
  public AudioClip ac_bare_feet_wood_04;
  public AudioClip ac_feet_grass_00;
  public AudioClip ac_feet_grass_01;
  public AudioClip ac_feet_grass_02;
  public AudioClip ac_feet_grass_03;
  public AudioClip ac_feet_grass_04;
  public AudioClip audio_clip_feet_shuffle_00;
  public AudioClip audio_clip_feet_shuffle_01;
  public AudioClip audio_clip_feet_shuffle_02;
  public AudioClip audio_clip_feet_hoist_00;
  public AudioClip audio_clip_feet_hoist_01;
  public AudioClip audio_clip_feet_hoist_02;
  public AudioClip audio_clip_feet_hoist_03;
  public AudioClip ac_death_fall;
  public AudioClip ac_death_by_laser;
  public AudioClip ac_blody_blow_00;
  public AudioClip ac_blody_blow_01;
  public AudioClip ac_blody_blow_02;
  public AudioClip ac_blody_blow_03;
  public AudioClip ac_swish_00;
  public AudioClip ac_swish_01;
  public AudioClip ac_swish_02;
  public AudioClip ac_hitGround_00;
  public AudioClip ac_hitGround_01;
  public AudioClip ac_hitGround_02;
  public AudioClip ac_hitFlesh_00;
  public AudioClip ac_hitFlesh_01;
  public AudioClip ac_hitFlesh_02;
  public AudioClip ac_hitFlesh_03;
  public AudioClip ac_hitFlesh_04;
  public AudioClip ac_tendril_00;
  public AudioClip ac_tendril_01;
  public AudioClip ac_tendril_02;
  public AudioClip ac_whip_00;
  public AudioClip ac_whip_01;
  public AudioClip ac_whip_02;
  public AudioClip ac_mind_Bonding;
  public AudioClip ac_close_atk_00;
  public AudioClip ac_close_atk_01;
  public AudioClip ac_close_atk_02;
  public AudioClip ac_close_atk_03;
  public AudioClip ac_tendril_atk_00;
  public AudioClip ac_tendril_atk_01;
  public AudioClip ac_tendril_atk_02;
  public AudioClip ac_tendril_atk_03;
  public AudioClip ac_minor_hrt_00;
  public AudioClip ac_minor_hrt_01;
  public AudioClip ac_minor_hrt_02;
  public AudioClip ac_death_hrt_00;
  public AudioClip ac_death_hrt_01;
  public AudioClip ac_death_hrt_02;
  public AudioClip ac_death_hrt_03;
  public AudioClip ac_death_hrt_04;
  public AudioClip ac_death_hrt_05;
  public AudioClip ac_death_01;
  public AudioClip ac_death_02;
  public AudioClip ac_death_03;
  public AudioClip ac_death_air_01;
  public AudioClip ac_death_land_00;
  public AudioClip ac_death_land_01;
  public AudioClip ac_death_land_02;
  public AudioClip ac_mb_00;
  public AudioClip ac_mb_01;
  public AudioClip ac_mb_02;
  public AudioClip ac_mb_03;
  public AudioClip ac_mb_04;
  public AudioClip ac_mb_05;
  public AudioClip ac_mb_06;
  public AudioClip ac_mb_07;
  public AudioClip ac_mb_08;
  public AudioClip ac_mb_09;
  public AudioClip ac_mb_10;
  public AudioClip ac_mb_11;
  public AudioClip ac_mb_12;
  public AudioClip ac_mb_enter;
  public AudioClip ac_mb_exit;
  public AudioClip ac_mb_seduce_00;
  public AudioClip ac_mb_seduce_01;
  public AudioClip ac_mb_seduce_02;
  public AudioClip ac_mb_seduce_03;
  public AudioClip ac_mb_select;
  public AudioClip ac_emote_talk_1_00;
  public AudioClip ac_emote_talk_1_01;
  public AudioClip ac_emote_talk_1_02;
  public AudioClip ac_emote_talk_2_00;
  public AudioClip ac_emote_talk_2_01;
  public AudioClip ac_emote_talk_3_00;
  public AudioClip ac_emote_talk_3_01;
  public AudioClip ac_emote_talk_3_02;
  public AudioClip ac_emote_burp_00;
  public AudioClip ac_emote_burp_01;
  public AudioClip ac_emote_burp_02;
  public AudioClip ac_emote_burp_03;
  public AudioClip ac_emote_fart_00;
  public AudioClip ac_emote_fart_01;
  public AudioClip ac_emote_fart_02;
  public AudioClip ac_emote_fart_03;
  public AudioClip ac_emote_fart_04;
  public AudioClip ac_emote_fart_05;
  public AudioClip ac_emote_fart_06;
  public AudioClip ac_nightmares_00;
  public AudioClip ac_nightmares_01;
  public AudioClip ac_nightmares_02;
  public AudioClip ac_mind_cage_got_you_00;
  public AudioClip ac_mind_cage_got_you_01;
  public AudioClip ac_mind_cage_got_you_02;
  public AudioClip ac_mind_cage_got_you_03;
  public AudioClip ac_mind_cage_got_you_04;
  public AudioClip ac_mind_cage_got_you_05;
  public AudioClip ac_mind_cage_got_you_06;
  public AudioClip ac_mind_cage_got_you_07;
  public AudioClip ac_mind_cage_got_you_08;
  public AudioClip ac_mind_cage_got_you_09;
  public AudioClip ac_d_fire_spirit;
  public AudioClip ac_slide;
  public AudioClip ac_flip_sound;
  public AudioClip ac_spew_sound;
  public AudioClip ac_cloth_sound_00;
  public AudioClip ac_cloth_sound_01;
  public AudioClip ac_cloth_sound_02;
  public AudioClip ac_swim_sound_00;
  public AudioClip ac_swim_sound_01;
  public AudioClip ac_swim_sound_02;
  public AudioClip ac_swim_sound_03;
  public AudioClip ac_swim_dive_sound;
  /// <summary>
  /// Must hold at least six AudioSources. Start reads indices 0 to 5, so a shorter array throws
  /// IndexOutOfRangeException, and any entries past index 5 are ignored.
  /// </summary>
  public AudioSource[] SoundChannels;
  private AudioSource playerAS;

  /// <summary>
  /// Runs once before the first frame update and caches the first six channels in named fields.
  /// Every sound method reads those fields, so calling one earlier dereferences a null channel.
  /// </summary>
  private void Start()
  {
    audio_channel_00 = SoundChannels[0];
    audio_channel_01 = SoundChannels[1];
    audio_channel_02 = SoundChannels[2];
    audio_channel_03 = SoundChannels[3];
    audio_channel_04 = SoundChannels[4];
    audio_channel_05 = SoundChannels[5];
  }

  private void Update()
  {
  }

  /// <summary>
  /// The integer overload of Random.Range excludes its upper bound, so the roll is 0 to 9. Only
  /// rolls 0 to 4 select a pant clip. Rolls 5 to 9 return without touching channel 0, so about half
  /// the calls stay silent and leave the current voice sound playing.
  /// </summary>
  public void PantSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 10);
    if (this.audio_random == 0)
    {
      // The steps are assign, Stop, then Play. Stop resets the channel so Play starts the new clip
      // from its beginning, cutting off whatever channel 0 held. The same three steps recur
      // throughout the class.
      this.audio_channel_00.clip = this.audio_clip_pant_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.audio_clip_pant_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.audio_clip_pant_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 3)
    {
      this.audio_channel_00.clip = this.audio_clip_pant_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else
    {
      // Reaching this line means the roll was 4 or more. A 4 plays the fifth clip, and 5 to 9 exit
      // here.
      if (this.audio_random != 4)
        return;
      this.audio_channel_00.clip = this.audio_clip_pant_04;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
  }

  /// <summary>
  /// The roll is 0 to 7 and only 0 to 3 map to the four land clips, so half the calls play nothing.
  /// For example, a roll of 2 plays audio_clip_land_02, and a roll of 6 returns at the final check.
  /// </summary>
  public void PantSoundLand()
  {
    this.audio_random = UnityEngine.Random.Range(0, 8);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.audio_clip_land_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.audio_clip_land_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.audio_clip_land_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else
    {
      if (this.audio_random != 3)
        return;
      this.audio_channel_00.clip = this.audio_clip_land_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
  }

  /// <summary>
  /// The roll is 0 to 5 against four stumble clips. Rolls 4 and 5 fall through to the final check
  /// and return, so two calls in six are silent.
  /// </summary>
  public void PantSoundStumble()
  {
    this.audio_random = UnityEngine.Random.Range(0, 6);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.audio_clip_stumble_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.audio_clip_stumble_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.audio_clip_stumble_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else
    {
      if (this.audio_random != 3)
        return;
      this.audio_channel_00.clip = this.audio_clip_stumble_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
  }

  /// <summary>
  /// The roll is 0 to 7 and only 0 to 3 play, matching the first four jump fields. A roll of 4 to 7
  /// leaves channel 0 as it was.
  /// </summary>
  public void PantJump()
  {
    this.audio_random = UnityEngine.Random.Range(0, 8);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.audio_clip_jump_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.audio_clip_jump_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.audio_clip_jump_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    else
    {
      if (this.audio_random != 3)
        return;
      this.audio_channel_00.clip = this.audio_clip_jump_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
  }

  /// <summary>
  /// Plays one footstep on channel 1, choosing the clip pool from the Player component's
  /// PLAYER_FEET_BARE_FOOT value. A value of 1 uses the audio_clip_bare_feet group, 2 uses
  /// ac_bare_feet_metal, 3 uses ac_bare_feet_wood and 4 uses ac_feet_grass. Any other value plays
  /// nothing.
  /// </summary>
  public void FeetSound()
  {
    // The roll is 0 to 4, and every pool has exactly five clips, so whenever the surface value
    // matches a pool, a clip always plays.
    this.audio_random_2 = UnityEngine.Random.Range(0, 5);
    // GetComponent looks up the Player on this GameObject on each check. If that component is
    // absent it returns null, and reading the field throws.
    if (this.GetComponent<Player>().PLAYER_FEET_BARE_FOOT == 1)
    {
      if (this.audio_random_2 == 0)
      {
        this.audio_channel_01.clip = this.audio_clip_bare_feet_00;
        this.audio_channel_01.Stop();
        // A delay of zero seconds starts the clip at once, just as Play would.
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 1)
      {
        this.audio_channel_01.clip = this.audio_clip_bare_feet_01;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 2)
      {
        this.audio_channel_01.clip = this.audio_clip_bare_feet_02;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 3)
      {
        this.audio_channel_01.clip = this.audio_clip_bare_feet_03;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 4)
      {
        this.audio_channel_01.clip = this.audio_clip_bare_feet_04;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
    }
    // This uses separate ifs, not else-if, but only one surface branch can match because each
    // compares the same value. Exactly one of the four blocks runs for values 1 to 4.
    if (this.GetComponent<Player>().PLAYER_FEET_BARE_FOOT == 2)
    {
      if (this.audio_random_2 == 0)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_metal_00;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 1)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_metal_01;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 2)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_metal_02;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 3)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_metal_03;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 4)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_metal_04;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
    }
    // This is the third surface. Its five branches mirror the earlier ones index for index, so
    // roll 3 plays ac_bare_feet_wood_03.
    if (this.GetComponent<Player>().PLAYER_FEET_BARE_FOOT == 3)
    {
      if (this.audio_random_2 == 0)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_wood_00;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 1)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_wood_01;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 2)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_wood_02;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 3)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_wood_03;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
      if (this.audio_random_2 == 4)
      {
        this.audio_channel_01.clip = this.ac_bare_feet_wood_04;
        this.audio_channel_01.Stop();
        this.audio_channel_01.PlayDelayed(0.0f);
      }
    }
    // Any surface value other than 1 to 4 has already passed every check, and this return makes
    // such a call a no-op. A value of 1, 2 or 3 also returns here after its own block has played.
    if (this.GetComponent<Player>().PLAYER_FEET_BARE_FOOT != 4)
      return;
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_01.clip = this.ac_feet_grass_00;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_01.clip = this.ac_feet_grass_01;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_01.clip = this.ac_feet_grass_02;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 == 3)
    {
      this.audio_channel_01.clip = this.ac_feet_grass_03;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(0.0f);
    }
    // Rolls 0 to 3 each play their grass clip in the ifs above and then exit here. Only roll 4
    // continues to ac_feet_grass_04.
    if (this.audio_random_2 != 4)
      return;
    this.audio_channel_01.clip = this.ac_feet_grass_04;
    this.audio_channel_01.Stop();
    this.audio_channel_01.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2, one value per shuffle clip, so every call plays. It shares channel 1 with
  /// footsteps, so a shuffle cuts off a step in progress.
  /// </summary>
  public void ShuffleSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 3);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_01.clip = this.audio_clip_feet_shuffle_00;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_01.clip = this.audio_clip_feet_shuffle_01;
      this.audio_channel_01.Stop();
      this.audio_channel_01.PlayDelayed(-10f);
    }
    if (this.audio_random_2 != 2)
      return;
    this.audio_channel_01.clip = this.audio_clip_feet_shuffle_02;
    this.audio_channel_01.Stop();
    this.audio_channel_01.PlayDelayed(-10f);
  }

  /// <summary>
  /// The roll is 0 to 5 against four hoist clips, so rolls 4 and 5 play nothing. This uses channel
  /// 0, not the feet channel, so a hoist interrupts pant, jump or other voice sounds.
  /// </summary>
  public void HoistSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 6);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_00.clip = this.audio_clip_feet_hoist_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_00.clip = this.audio_clip_feet_hoist_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_00.clip = this.audio_clip_feet_hoist_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(-10f);
    }
    if (this.audio_random_2 != 3)
      return;
    this.audio_channel_00.clip = this.audio_clip_feet_hoist_03;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(-10f);
  }

  /// <summary>
  /// Four rolls map to four clips on channel 2. A later flesh impact or whip on the same channel
  /// cuts this sound off.
  /// </summary>
  public void BodyBlowSound()
  {
    // Returns 0 to 3.
    this.audio_random_2 = UnityEngine.Random.Range(0, 4);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_02.clip = this.ac_blody_blow_00;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_02.clip = this.ac_blody_blow_01;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_02.clip = this.ac_blody_blow_02;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 != 3)
      return;
    this.audio_channel_02.clip = this.ac_blody_blow_03;
    this.audio_channel_02.Stop();
    this.audio_channel_02.PlayDelayed(-10f);
  }

  /// <summary>
  /// The roll is 0 to 2, one value per swish clip, on channel 3. It therefore shares its channel
  /// with cloth and flip sounds, not with hits.
  /// </summary>
  private void SwishSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_03.clip = this.ac_swish_00;
      this.audio_channel_03.Stop();
      this.audio_channel_03.PlayDelayed(-10f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_03.clip = this.ac_swish_01;
      this.audio_channel_03.Stop();
      this.audio_channel_03.PlayDelayed(-10f);
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_03.clip = this.ac_swish_02;
    this.audio_channel_03.Stop();
    this.audio_channel_03.PlayDelayed(-10f);
  }

  /// <summary>
  /// The roll is 0 to 2, one value per ground-hit clip, played on channel 4 alongside farts, spew
  /// and the uppercut.
  /// </summary>
  private void HitGroundSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 3);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_04.clip = this.ac_hitGround_00;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_04.clip = this.ac_hitGround_01;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(-10f);
    }
    if (this.audio_random_2 != 2)
      return;
    this.audio_channel_04.clip = this.ac_hitGround_02;
    this.audio_channel_04.Stop();
    this.audio_channel_04.PlayDelayed(-10f);
  }

  /// <summary>
  /// The roll is 0 to 4 and there are five flesh clips, so every call plays one. This stops
  /// whatever body blow or whip channel 2 is playing.
  /// </summary>
  public void FleshImpactSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 5);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_02.clip = this.ac_hitFlesh_00;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_02.clip = this.ac_hitFlesh_01;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_02.clip = this.ac_hitFlesh_02;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 == 3)
    {
      this.audio_channel_02.clip = this.ac_hitFlesh_03;
      this.audio_channel_02.Stop();
      this.audio_channel_02.PlayDelayed(-10f);
    }
    if (this.audio_random_2 != 4)
      return;
    this.audio_channel_02.clip = this.ac_hitFlesh_04;
    this.audio_channel_02.Stop();
    this.audio_channel_02.PlayDelayed(-10f);
  }

  /// <summary>
  /// The roll is 0 to 2 over three tendril clips on channel 1. Because footsteps share that
  /// channel, a tendril sound replaces any step still sounding.
  /// </summary>
  public void TendrilSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 3);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_01.clip = this.ac_tendril_00;
      this.audio_channel_01.Stop();
      this.audio_channel_01.Play();
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_01.clip = this.ac_tendril_01;
      this.audio_channel_01.Stop();
      this.audio_channel_01.Play();
    }
    if (this.audio_random_2 != 2)
      return;
    this.audio_channel_01.clip = this.ac_tendril_02;
    this.audio_channel_01.Stop();
    this.audio_channel_01.Play();
  }

  /// <summary>
  /// The roll is 0 to 2 over three whip clips on channel 2. This uses Play directly, which begins
  /// immediately after the Stop.
  /// </summary>
  public void WhipSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_02.clip = this.ac_whip_00;
      this.audio_channel_02.Stop();
      this.audio_channel_02.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_02.clip = this.ac_whip_01;
      this.audio_channel_02.Stop();
      this.audio_channel_02.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_02.clip = this.ac_whip_02;
    this.audio_channel_02.Stop();
    this.audio_channel_02.Play();
  }

  /// <summary>
  /// Layers the same mind-bond clip across channels 2, 3 and 4 without calling Stop. If channel 2
  /// is idle, the clip starts there. If channel 2 is still busy from an earlier call, channel 3
  /// starts instead. Channel 4 is started whenever channel 3 reports that it is playing.
  /// </summary>
  public void MindBondSound()
  {
    this.audio_channel_02.clip = this.ac_mind_Bonding;
    this.audio_channel_03.clip = this.ac_mind_Bonding;
    this.audio_channel_04.clip = this.ac_mind_Bonding;
    // This check decides which layer starts. For example, on a first call with all channels idle,
    // channel 2 plays and channel 3 stays quiet. A second call while channel 2 is still sounding
    // moves on to channel 3.
    if (this.audio_channel_02.isPlaying)
      this.audio_channel_03.Play();
    else
      this.audio_channel_02.Play();
    if (this.audio_channel_03.isPlaying)
      this.audio_channel_04.Play();
    if (!this.audio_channel_04.isPlaying)
      return;
  }

  /// <summary>
  /// This is a fixed clip with no roll, played on channel 5. It replaces an exit or select cue that
  /// is still sounding there but leaves voice lines on channel 0 untouched.
  /// </summary>
  public void MindBondEnterSound()
  {
    this.audio_channel_05.clip = this.ac_mb_enter;
    this.audio_channel_05.Stop();
    this.audio_channel_05.PlayDelayed(0.0f);
  }

  /// <summary>
  /// This uses the same channel and steps as the enter cue, so calling exit right after enter cuts
  /// the enter cue short.
  /// </summary>
  public void MindBondExitSound()
  {
    this.audio_channel_05.clip = this.ac_mb_exit;
    this.audio_channel_05.Stop();
    this.audio_channel_05.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 3 over four close-attack clips on channel 0. Any pant, hurt or death sound in
  /// progress is stopped.
  /// </summary>
  public void CloseAttackSound()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 4);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_00.clip = this.ac_close_atk_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_00.clip = this.ac_close_atk_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_00.clip = this.ac_close_atk_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random_2 != 3)
      return;
    this.audio_channel_00.clip = this.ac_close_atk_03;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2 and selects from the ac_tendril_atk_00 to ac_tendril_atk_02 fields, played
  /// on channel 0 with no delay.
  /// </summary>
  public void AttackTendrilSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_tendril_atk_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_tendril_atk_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_tendril_atk_02;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// The roll is 0 to 2, one value per minor-hurt clip. Because it shares channel 0, a hurt yelp
  /// silences a pant or jump already playing.
  /// </summary>
  public void MinorHurtYelpSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_minor_hrt_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_minor_hrt_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_minor_hrt_02;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// The roll is 0 to 5 and there are six death-hurt clips, so every call plays exactly one. Each
  /// branch is a separate if, but only the matching index runs.
  /// </summary>
  public void DeathYelpSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 6);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_death_hrt_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_death_hrt_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.ac_death_hrt_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 3)
    {
      this.audio_channel_00.clip = this.ac_death_hrt_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 4)
    {
      this.audio_channel_00.clip = this.ac_death_hrt_04;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random != 5)
      return;
    this.audio_channel_00.clip = this.ac_death_hrt_05;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// The roll is 0 to 2 over ac_death_01 to ac_death_03. The fields start at 01 while the rolls
  /// start at 0, so roll 0 plays ac_death_01.
  /// </summary>
  public void DeathSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_death_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_death_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_death_03;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// The roll is 0 to 2 over three death-land clips on channel 0.
  /// </summary>
  public void DeathLandYelpSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_death_land_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_death_land_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_death_land_02;
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// This is a single clip with no roll. It stops channel 0 and starts ac_death_air_01 immediately.
  /// </summary>
  public void DeathInAirSound()
  {
    this.audio_channel_00.clip = this.ac_death_air_01;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// This plays on channel 5 rather than channel 0, so the fall sound can overlap a death yelp on
  /// the voice channel instead of replacing it.
  /// </summary>
  public void DeathFallSound()
  {
    this.audio_channel_05.clip = this.ac_death_fall;
    this.audio_channel_05.Stop();
    this.audio_channel_05.Play();
  }

  /// <summary>
  /// This is a single clip on channel 0, so it cuts off any voice line or yelp already playing
  /// there.
  /// </summary>
  public void DeathByLaserSound()
  {
    this.audio_channel_00.clip = this.ac_death_by_laser;
    this.audio_channel_00.Stop();
    this.audio_channel_00.Play();
  }

  /// <summary>
  /// PlayDelayed takes seconds, so each chosen line starts one second after the call. Stop runs
  /// first, so the previous voice sound ends at once, and channel 0 stays quiet for that second.
  /// </summary>
  public void MindBondingVoice()
  {
    // Returns 0 to 12.
    this.audio_random_2 = UnityEngine.Random.Range(0, 13);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_00.clip = this.ac_mb_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_00.clip = this.ac_mb_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 3)
    {
      this.audio_channel_00.clip = this.ac_mb_03;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 4)
    {
      this.audio_channel_00.clip = this.ac_mb_04;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 5)
    {
      this.audio_channel_00.clip = this.ac_mb_05;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 6)
    {
      this.audio_channel_00.clip = this.ac_mb_06;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 7)
    {
      this.audio_channel_00.clip = this.ac_mb_07;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 8)
    {
      this.audio_channel_00.clip = this.ac_mb_08;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 9)
    {
      this.audio_channel_00.clip = this.ac_mb_09;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 10)
    {
      this.audio_channel_00.clip = this.ac_mb_10;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 11)
    {
      this.audio_channel_00.clip = this.ac_mb_11;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(1f);
    }
    if (this.audio_random_2 != 12)
      return;
    this.audio_channel_00.clip = this.ac_mb_12;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(1f);
  }

  /// <summary>
  /// The roll is 0 to 3 over four seduce clips. After Stop, the chosen clip starts three seconds
  /// later on channel 0, and another call within those three seconds replaces it before it is
  /// heard.
  /// </summary>
  public void MindBondSeduce()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 4);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_00.clip = this.ac_mb_seduce_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(3f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_00.clip = this.ac_mb_seduce_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(3f);
    }
    if (this.audio_random_2 == 2)
    {
      this.audio_channel_00.clip = this.ac_mb_seduce_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(3f);
    }
    if (this.audio_random_2 != 3)
      return;
    this.audio_channel_00.clip = this.ac_mb_seduce_03;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(3f);
  }

  /// <summary>
  /// This is a fixed clip on channel 5 with no delay. It shares that channel with the enter and
  /// exit cues, so a select cue interrupts them.
  /// </summary>
  public void MindSelect()
  {
    this.audio_channel_05.clip = this.ac_mb_select;
    this.audio_channel_05.Stop();
    this.audio_channel_05.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2 over the three ac_emote_talk_1 clips on channel 0. Every roll matches a
  /// clip.
  /// </summary>
  public void BoophiuuSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_emote_talk_1_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_emote_talk_1_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_emote_talk_1_02;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(0.0f);
  }

  /// <summary>
  /// Random.Range(0, 2) yields only 0 or 1, one value for each of the two ac_emote_talk_2 clips.
  /// </summary>
  public void LiphiyorhSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 2);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_emote_talk_2_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random != 1)
      return;
    this.audio_channel_00.clip = this.ac_emote_talk_2_01;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2 over the three ac_emote_talk_3 clips, using the same channel and steps as
  /// the other talk emotes.
  /// </summary>
  public void UuphuuSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_emote_talk_3_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_emote_talk_3_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_emote_talk_3_02;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(0.0f);
  }

  /// <summary>
  /// Four rolls map to four burp clips on channel 0, so a burp cuts off a talk emote and the
  /// reverse.
  /// </summary>
  public void BurpSound()
  {
    // Returns 0 to 3.
    this.audio_random = UnityEngine.Random.Range(0, 4);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_emote_burp_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_emote_burp_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random == 2)
    {
      this.audio_channel_00.clip = this.ac_emote_burp_02;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(0.0f);
    }
    if (this.audio_random != 3)
      return;
    this.audio_channel_00.clip = this.ac_emote_burp_03;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 6 over seven fart clips, so every call plays. This uses channel 4, not the
  /// voice channel, so it can overlap a talk emote or burp.
  /// </summary>
  public void FartSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 7);
    if (this.audio_random == 0)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_00;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_01;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random == 2)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_02;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random == 3)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_03;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random == 4)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_04;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random == 5)
    {
      this.audio_channel_04.clip = this.ac_emote_fart_05;
      this.audio_channel_04.Stop();
      this.audio_channel_04.PlayDelayed(0.0f);
    }
    if (this.audio_random != 6)
      return;
    this.audio_channel_04.clip = this.ac_emote_fart_06;
    this.audio_channel_04.Stop();
    this.audio_channel_04.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2 over three nightmare clips, each started three seconds after the call on
  /// channel 0.
  /// </summary>
  public void NightMareSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_00.clip = this.ac_nightmares_00;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(3f);
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_00.clip = this.ac_nightmares_01;
      this.audio_channel_00.Stop();
      this.audio_channel_00.PlayDelayed(3f);
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_00.clip = this.ac_nightmares_02;
    this.audio_channel_00.Stop();
    this.audio_channel_00.PlayDelayed(3f);
  }

  /// <summary>
  /// Plays an ac_mind_cage_got_you clip on channel 5, one second after the call. It can overlap
  /// voice lines on channel 0 but replaces enter, exit and select cues on channel 5.
  /// </summary>
  public void MindCageGotYou()
  {
    this.audio_random_2 = UnityEngine.Random.Range(0, 11);
    if (this.audio_random_2 == 0)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_00;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 1)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_01;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 3)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_03;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 4)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_04;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 5)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_05;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 6)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_06;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 7)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_07;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 == 8)
    {
      this.audio_channel_05.clip = this.ac_mind_cage_got_you_08;
      this.audio_channel_05.Stop();
      this.audio_channel_05.PlayDelayed(1f);
    }
    if (this.audio_random_2 != 9)
      return;
    this.audio_channel_05.clip = this.ac_mind_cage_got_you_09;
    this.audio_channel_05.Stop();
    this.audio_channel_05.PlayDelayed(1f);
  }

  /// <summary>
  /// This is a single clip, ac_d_fire_spirit, on channel 4. It stops any ground hit, fart or spew
  /// sounding there.
  /// </summary>
  public void DynastyUpperCutSound()
  {
    this.audio_channel_04.clip = this.ac_d_fire_spirit;
    this.audio_channel_04.Stop();
    this.audio_channel_04.PlayDelayed(0.0f);
  }

  /// <summary>
  /// This is a single slide clip on channel 1, so it interrupts the current footstep, shuffle or
  /// tendril sound.
  /// </summary>
  public void SlideSound()
  {
    this.audio_channel_01.clip = this.ac_slide;
    this.audio_channel_01.Stop();
    this.audio_channel_01.PlayDelayed(0.0f);
  }

  /// <summary>
  /// This is a single flip clip on channel 3, shared with swishes and cloth sounds.
  /// </summary>
  public void FlipSound()
  {
    this.audio_channel_03.clip = this.ac_flip_sound;
    this.audio_channel_03.Stop();
    this.audio_channel_03.PlayDelayed(0.0f);
  }

  /// <summary>
  /// This is a single spew clip on channel 4, shared with farts, ground hits and the uppercut.
  /// </summary>
  public void SpewSound()
  {
    this.audio_channel_04.clip = this.ac_spew_sound;
    this.audio_channel_04.Stop();
    this.audio_channel_04.PlayDelayed(0.0f);
  }

  /// <summary>
  /// The roll is 0 to 2 over three cloth clips on channel 3. A cloth sound and a flip replace each
  /// other there.
  /// </summary>
  public void ClothSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 3);
    if (this.audio_random == 0)
    {
      this.audio_channel_03.clip = this.ac_cloth_sound_00;
      this.audio_channel_03.Stop();
      this.audio_channel_03.Play();
    }
    if (this.audio_random == 1)
    {
      this.audio_channel_03.clip = this.ac_cloth_sound_01;
      this.audio_channel_03.Stop();
      this.audio_channel_03.Play();
    }
    if (this.audio_random != 2)
      return;
    this.audio_channel_03.clip = this.ac_cloth_sound_02;
    this.audio_channel_03.Stop();
    this.audio_channel_03.Play();
  }

  /// <summary>
  /// Each roll picks a channel as well as a clip. Roll 0 uses channel 3, 1 uses channel 4, 2 uses
  /// channel 5 and 3 uses channel 1. Strokes that land on different channels can overlap instead of
  /// cutting each other off. There is no Stop before Play in these branches.
  /// </summary>
  public void SwimSound()
  {
    this.audio_random = UnityEngine.Random.Range(0, 4);
    if (this.audio_random == 0)
    {
      this.audio_channel_03.clip = this.ac_swim_sound_00;
      this.audio_channel_03.Play();
    }
    else if (this.audio_random == 1)
    {
      this.audio_channel_04.clip = this.ac_swim_sound_01;
      this.audio_channel_04.Play();
    }
    else if (this.audio_random == 2)
    {
      this.audio_channel_05.clip = this.ac_swim_sound_02;
      this.audio_channel_05.Play();
    }
    else
    {
      if (this.audio_random != 3)
        return;
      this.audio_channel_01.clip = this.ac_swim_sound_03;
      this.audio_channel_01.Play();
    }
  }

  /// <summary>
  /// This is a single dive clip on channel 4, started with Play and no preceding Stop, unlike most
  /// other one-clip methods here.
  /// </summary>
  public void DiveSound()
  {
    this.audio_channel_04.clip = this.ac_swim_dive_sound;
    this.audio_channel_04.Play();
  }
}
