/*
 * Plays enemy sound effects through four AudioSource channels that Start copies out of
 * SoundChannels. Start must run before any sound method, because every method writes to one of
 * those cached channels. Most methods draw an index with the integer Random.Range, whose upper
 * bound is exclusive, map that index to one clip of a group, assign it to a fixed channel, stop
 * the channel and start it again. A channel holds one clip at a time, so methods sharing a channel
 * cut each other off and the last call wins. Channel 00 carries the push, alert, hostile, KO,
 * attack, hurt, wait and bonding groups; 01 the footsteps, shuffles, landing, exertion and
 * swishes; 02 the impacts, bones, gun and spark; 03 the sword and friendly groups.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

/// <summary>
/// Expects a SentientEnemy component on the same GameObject, because FeetSound looks that component
/// up with GetComponent on every call.
/// </summary>
public class EnemyAudio : MonoBehaviour
{
    /// <summary>
    /// Scratch roll for the voice, blade, bone and bonding methods. Each method overwrites it
    /// before reading it, so its value between calls carries no meaning.
    /// </summary>
    int audio_random;
    /// <summary>
    /// Second scratch roll, used by the footstep, swish, impact and two attack methods. It follows
    /// the same rule as audio_random: it is written, then read within the same call.
    /// </summary>
    int audio_random_2;



	/// <summary>
	/// Cached copies of SoundChannels[0] to [3], filled in Start. Until Start has run they are
	/// null, and any sound method that touches one throws a NullReferenceException.
	/// </summary>
	AudioSource audio_channel_00;
    AudioSource audio_channel_01;
    AudioSource audio_channel_02;
    AudioSource audio_channel_03;

	/// <summary>
	/// Clip groups are assigned in the Inspector and indexed by their two-digit suffix. For most
	/// groups the matching method rolls Random.Range(0, n) for a group of n clips and maps roll k
	/// to suffix k. Adding a clip to such a group means raising n and adding a branch, or the new
	/// clip is never picked. These five are chosen by FeetSound when ENEMY_FEET_SOUND is 1.
	/// </summary>
	[SerializeField]
	public AudioClip audio_clip_bare_feet_00;
    public AudioClip audio_clip_bare_feet_01;
    public AudioClip audio_clip_bare_feet_02;
    public AudioClip audio_clip_bare_feet_03;
    public AudioClip audio_clip_bare_feet_04;

    /// <summary>
    /// Chosen by FeetSound when ENEMY_FEET_SOUND is 2, using the same roll of 0 to 4 as the
    /// bare-feet group.
    /// </summary>
    public AudioClip ac_heels_on_metal_00;
    public AudioClip ac_heels_on_metal_01;
    public AudioClip ac_heels_on_metal_02;
    public AudioClip ac_heels_on_metal_03;
    public AudioClip ac_heels_on_metal_04;

    /// <summary>
    /// Three clips picked by ShuffleSound with Range(0, 3) and played on channel 01.
    /// </summary>
    public AudioClip audio_clip_feet_shuffle_00;
    public AudioClip audio_clip_feet_shuffle_01;
    public AudioClip audio_clip_feet_shuffle_02;

    /// <summary>
    /// Single clip played by EnemyLandSound on channel 01, with no roll.
    /// </summary>
    public AudioClip audio_clip_feet_land_00;



    /// <summary>
    /// Read by PushSound on channel 00 through an else-if chain keyed on the suffix.
    /// </summary>
    public AudioClip ac_push_00;
    public AudioClip ac_push_01;
    public AudioClip ac_push_02;
    public AudioClip ac_push_03;
    public AudioClip ac_push_04;

    /// <summary>
    /// Read by ExertionSound on channel 01; suffix k plays when the roll equals k.
    /// </summary>
    public AudioClip ac_exrt_00;
    public AudioClip ac_exrt_01;
    public AudioClip ac_exrt_02;

    /// <summary>
    /// Four clips picked by BodyBlowSound with Range(0, 4) and played on channel 02.
    /// </summary>
    public AudioClip ac_blody_blow_00;
    public AudioClip ac_blody_blow_01;
    public AudioClip ac_blody_blow_02;
    public AudioClip ac_blody_blow_03;

    /// <summary>
    /// Single clip played by FleshExplodeSound on channel 02, with no roll.
    /// </summary>
    public AudioClip ac_body_explode;

    /// <summary>
    /// Eight clips picked by KOSound with Range(0, 8) and played on channel 00.
    /// </summary>
    public AudioClip ac_KO_00;
    public AudioClip ac_KO_01;
    public AudioClip ac_KO_02;
    public AudioClip ac_KO_03;
    public AudioClip ac_KO_04;
    public AudioClip ac_KO_05;
    public AudioClip ac_KO_06;
    public AudioClip ac_KO_07;

    /// <summary>
    /// Three clips picked by SwishSound with Range(0, 3). They play on channel 01, the same channel
    /// as the footsteps.
    /// </summary>
    public AudioClip ac_swish_00;
    public AudioClip ac_swish_01;
    public AudioClip ac_swish_02;

    /// <summary>
    /// Three clips picked by HitGroundSound with Range(0, 3) and played on channel 02.
    /// </summary>
    public AudioClip ac_hitGround_00;
    public AudioClip ac_hitGround_01;
    public AudioClip ac_hitGround_02;

    /// <summary>
    /// Twelve clips picked by HostileSound with Range(0, 12), suffixes 00 to 11, and played on
    /// channel 00.
    /// </summary>
    public AudioClip ac_hostile_00;
    public AudioClip ac_hostile_01;
    public AudioClip ac_hostile_02;
    public AudioClip ac_hostile_03;
    public AudioClip ac_hostile_04;
    public AudioClip ac_hostile_05;
    public AudioClip ac_hostile_06;
    public AudioClip ac_hostile_07;
    public AudioClip ac_hostile_08;
    public AudioClip ac_hostile_09;
    public AudioClip ac_hostile_10;
    public AudioClip ac_hostile_11;

    
    /// <summary>
    /// Four clips picked by AlertSound with Range(0, 4) and started with Play on channel 00.
    /// </summary>
    public AudioClip ac_alert_00;
    public AudioClip ac_alert_01;
    public AudioClip ac_alert_02;
    public AudioClip ac_alert_03;

    /// <summary>
    /// Five clips picked by FleshImpactSound with Range(0, 5) and played on channel 02.
    /// </summary>
    public AudioClip ac_hitFlesh_00;
    public AudioClip ac_hitFlesh_01;
    public AudioClip ac_hitFlesh_02;
    public AudioClip ac_hitFlesh_03;
    public AudioClip ac_hitFlesh_04;

    /// <summary>
    /// Eleven clips picked by AttackOneSound with Range(0, 11), suffixes 00 to 10, and played on
    /// channel 00.
    /// </summary>
    public AudioClip ac_atk_1_00;
    public AudioClip ac_atk_1_01;
    public AudioClip ac_atk_1_02;
    public AudioClip ac_atk_1_03;
    public AudioClip ac_atk_1_04;
    public AudioClip ac_atk_1_05;
    public AudioClip ac_atk_1_06;
    public AudioClip ac_atk_1_07;
    public AudioClip ac_atk_1_08;
    public AudioClip ac_atk_1_09;
    public AudioClip ac_atk_1_10;

    /// <summary>
    /// Four clips picked by AttackTwoSound with Range(0, 4) and played on channel 00.
    /// </summary>
    public AudioClip ac_atk_2_00;
    public AudioClip ac_atk_2_01;
    public AudioClip ac_atk_2_02;
    public AudioClip ac_atk_2_03;

    /// <summary>
    /// Six clips picked by AttackProjectileSound with Range(0, 6) and played on channel 00.
    /// </summary>
    public AudioClip ac_atk_3_00;
    public AudioClip ac_atk_3_01;
    public AudioClip ac_atk_3_02;
    public AudioClip ac_atk_3_03;
    public AudioClip ac_atk_3_04;
    public AudioClip ac_atk_3_05;

    /// <summary>
    /// Two clips picked by SwordScrapeSound with Range(0, 2). They play on channel 03, which is
    /// shared with the friendly group.
    /// </summary>
    public AudioClip ac_swrd_scrape_00;
    public AudioClip ac_swrd_scrape_01;

    /// <summary>
    /// Five clips picked by EnemyHurtSound with Range(0, 5) and played on channel 00.
    /// </summary>
    public AudioClip ac_hurt_minor_00;
    public AudioClip ac_hurt_minor_01;
    public AudioClip ac_hurt_minor_02;
    public AudioClip ac_hurt_minor_03;
    public AudioClip ac_hurt_minor_04;

    /// <summary>
    /// Three clips picked by SwordClashSound with Range(0, 3) and played on channel 03.
    /// </summary>
    public AudioClip ac_swrd_clash_00;
    public AudioClip ac_swrd_clash_01;
    public AudioClip ac_swrd_clash_02;

    /// <summary>
    /// Seven clips picked by EnemyHurtLowSound with Range(0, 7) and played on channel 00.
    /// </summary>
    public AudioClip ac_hrt_lw_00;
    public AudioClip ac_hrt_lw_01;
    public AudioClip ac_hrt_lw_02;
    public AudioClip ac_hrt_lw_03;
    public AudioClip ac_hrt_lw_04;
    public AudioClip ac_hrt_lw_05;
    public AudioClip ac_hrt_lw_06;

    /// <summary>
    /// Sixteen clips picked by FriendlySound with Range(0, 16). They play on channel 03 six seconds
    /// after the call.
    /// </summary>
    public AudioClip ac_friendly_00;
    public AudioClip ac_friendly_01;
    public AudioClip ac_friendly_02;
    public AudioClip ac_friendly_03;
    public AudioClip ac_friendly_04;
    public AudioClip ac_friendly_05;
    public AudioClip ac_friendly_06;
    public AudioClip ac_friendly_07;
    public AudioClip ac_friendly_08;
    public AudioClip ac_friendly_09;
    public AudioClip ac_friendly_10;
    public AudioClip ac_friendly_11;
    public AudioClip ac_friendly_12;
    public AudioClip ac_friendly_13;
    public AudioClip ac_friendly_14;
    public AudioClip ac_friendly_15;

    /// <summary>
    /// Twelve clips picked by FriendlyBonding with Range(0, 12). They play on channel 00 one second
    /// after the call.
    /// </summary>
    public AudioClip ac_bonding_00;
    public AudioClip ac_bonding_01;
    public AudioClip ac_bonding_02;
    public AudioClip ac_bonding_03;
    public AudioClip ac_bonding_04;
    public AudioClip ac_bonding_05;
    public AudioClip ac_bonding_06;
    public AudioClip ac_bonding_07;
    public AudioClip ac_bonding_08;
    public AudioClip ac_bonding_09;
    public AudioClip ac_bonding_10;
    public AudioClip ac_bonding_11;

    /// <summary>
    /// Played by SparkBallFX on channel 02 without a roll and without a Stop call.
    /// </summary>
    public AudioClip ac_spark_ball;

    /// <summary>
    /// The shot and cock clips both play on channel 02, so a cock started right after a shot cuts
    /// the shot off.
    /// </summary>
    public AudioClip ac_gun_shot;
    public AudioClip ac_gun_cock;

    /// <summary>
    /// Three clips picked by BreakBoneSound with Range(0, 3) and started with Play on channel 02.
    /// </summary>
    public AudioClip ac_bones_crack_00;
    public AudioClip ac_bones_crack_01;
    public AudioClip ac_bones_crack_02;

    /// <summary>
    /// Four clips picked by WaitSound with Range(0, 4) and played on channel 00 with zero delay.
    /// </summary>
    public AudioClip ac_wait_00;
    public AudioClip ac_wait_01;
    public AudioClip ac_wait_02;
    public AudioClip ac_wait_03;

    /// <summary>
    /// Must hold at least four AudioSources, because Start reads indexes 0 to 3. A shorter array
    /// throws IndexOutOfRangeException there, and any element after index 3 is ignored.
    /// </summary>
    public AudioSource[] SoundChannels;


    // Start is called before the first frame update
    void Start()
    {
        // References are copied once, so replacing elements of SoundChannels after Start does not
        // change which sources the methods play on.
        audio_channel_00 = SoundChannels[0];
        audio_channel_01 = SoundChannels[1];
        audio_channel_02 = SoundChannels[2];
        audio_channel_03 = SoundChannels[3];
        
    }

    /// <summary>
    /// Rolls an index from 0 to 4, then picks the clip set from SentientEnemy.ENEMY_FEET_SOUND: 1
    /// selects bare feet, 2 selects heels on metal, and any other value plays nothing. For example,
    /// roll 3 with mode 2 plays ac_heels_on_metal_03 on channel 01. Without a SentientEnemy on this
    /// GameObject, GetComponent returns null and reading the field throws.
    /// </summary>
    public void FeetSound()
    {
        // The roll is taken before the mode check, so it is drawn even when no mode matches and
        // nothing plays.
        audio_random_2 = Random.Range(0, 5);


        // The two mode checks are separate ifs, but one value cannot equal both 1 and 2, so at
        // most one block runs per call.
        if (GetComponent<SentientEnemy>().ENEMY_FEET_SOUND == 1)
        {
            
            if (audio_random_2 == 0)
            {
                audio_channel_01.clip = audio_clip_bare_feet_00;
                // Stopping and replaying restarts channel 01 from the beginning of the new clip.
                // This cuts off any shuffle, landing, exertion or swish still sounding there.
                // PlayDelayed(0) starts the clip without waiting.
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 1)
            {
                audio_channel_01.clip = audio_clip_bare_feet_01;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 2)
            {
                audio_channel_01.clip = audio_clip_bare_feet_02;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 3)
            {
                audio_channel_01.clip = audio_clip_bare_feet_03;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 4)
            {
                audio_channel_01.clip = audio_clip_bare_feet_04;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
        }

        // Looks the component up a second time rather than reusing the first result; both lookups
        // read the same field in the same call.
        if (GetComponent<SentientEnemy>().ENEMY_FEET_SOUND == 2)
        {

            if (audio_random_2 == 0)
            {
                audio_channel_01.clip = ac_heels_on_metal_00;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 1)
            {
                audio_channel_01.clip = ac_heels_on_metal_01;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 2)
            {
                audio_channel_01.clip = ac_heels_on_metal_02;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 3)
            {
                audio_channel_01.clip = ac_heels_on_metal_03;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
            if (audio_random_2 == 4)
            {
                audio_channel_01.clip = ac_heels_on_metal_04;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(0);
            }
        }
    }

    /// <summary>
    /// Plays one of three shuffle clips on channel 01, mapping roll 0, 1 or 2 to suffix 00, 01 or
    /// 02. A shuffle and a footstep share this channel, so whichever is called last is the one
    /// heard.
    /// </summary>
    public void ShuffleSound()
    {
        audio_random_2 = Random.Range(0, 3);
 

        if (audio_random_2 == 0)
        {
            audio_channel_01.clip = audio_clip_feet_shuffle_00;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_01.clip = audio_clip_feet_shuffle_01;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_01.clip = audio_clip_feet_shuffle_02;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }
    }

    void HandleEvent(TrackEntry entry, Spine.Event e)
    {


        if (e.Data.Name == "EnemyLandSound")
        {
        }
    }

    /// <summary>
    /// Plays the single landing clip on channel 01 with no roll. Like every channel-01 method, it
    /// stops whatever footstep or swish was sounding before starting.
    /// </summary>
    public void EnemyLandSound()
    {
        audio_channel_01.clip = audio_clip_feet_land_00;
        audio_channel_01.Stop();
        audio_channel_01.PlayDelayed(0);
    }

    /// <summary>
    /// Picks an exertion clip by the roll through an else-if chain, so at most one branch runs. For
    /// example, roll 1 plays ac_exrt_01 on channel 01.
    /// </summary>
    public void ExertionSound()
    {
        audio_random = Random.Range(0, 6);

        if (audio_random == 0)
        {
                audio_channel_01.clip = ac_exrt_00;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(-10);
        }
            else if (audio_random == 1)
            {
                audio_channel_01.clip = ac_exrt_01;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(-10);
            }
            else if (audio_random == 2)
            {
                audio_channel_01.clip = ac_exrt_02;
                audio_channel_01.Stop();
                audio_channel_01.PlayDelayed(-10);
            }
    }

    /// <summary>
    /// Plays one of three swish clips on channel 01. A swing therefore cuts off a footstep in
    /// progress, and a later footstep cuts off the swish.
    /// </summary>
    void SwishSound()
    {
        audio_random_2 = Random.Range(0, 3);

        if (audio_random_2 == 0)
        {
            audio_channel_01.clip = ac_swish_00;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_01.clip = ac_swish_01;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_01.clip = ac_swish_02;
            audio_channel_01.Stop();
            audio_channel_01.PlayDelayed(-10);
        }

    }

    /// <summary>
    /// Plays one of three ground-hit clips on channel 02. That channel also carries body blows,
    /// flesh impacts, bones, the gun clips and the spark, so the latest of these replaces the rest.
    /// </summary>
    void HitGroundSound()
    {
        audio_random_2 = Random.Range(0, 3);

        if (audio_random_2 == 0)
        {
            audio_channel_02.clip = ac_hitGround_00;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_02.clip = ac_hitGround_01;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_02.clip = ac_hitGround_02;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }

    }

    /// <summary>
    /// Plays a push clip on channel 00 through an else-if chain keyed on the roll. Channel 00 also
    /// carries the alert, hostile, KO, hurt, attack, wait and bonding clips, so a push interrupts
    /// any of them.
    /// </summary>
    public void PushSound()
    {
        audio_random = Random.Range(0, 8);

        if (audio_random == 0)
        {
                audio_channel_00.clip = ac_push_00;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
        }
            else if (audio_random == 1)
            {
                audio_channel_00.clip = ac_push_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            else if (audio_random == 2)
            {
                audio_channel_00.clip = ac_push_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            else if (audio_random == 3)
            {
                audio_channel_00.clip = ac_push_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            else if (audio_random == 4)
            {
                audio_channel_00.clip = ac_push_04;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
    }

   /// <summary>
   /// Unlike most methods, starts the clip with Play rather than PlayDelayed. Range(0, 4) covers
   /// all four alert clips, for example roll 2 plays ac_alert_02.
   /// </summary>
   public void AlertSound()
    {
        
        audio_random = Random.Range(0, 4);

        if (audio_random == 0)
        {
            audio_channel_00.clip = ac_alert_00;
            audio_channel_00.Stop();
            audio_channel_00.Play();
        }

        if (audio_random == 1)
        {
            audio_channel_00.clip = ac_alert_01;
            audio_channel_00.Stop();
            audio_channel_00.Play();
        }
        if (audio_random == 2)
        {
            audio_channel_00.clip = ac_alert_02;
            audio_channel_00.Stop();
            audio_channel_00.Play();
        }
        if (audio_random == 3)
        {
            audio_channel_00.clip = ac_alert_03;
            audio_channel_00.Stop();
            audio_channel_00.Play();
        }
    }

    /// <summary>
    /// Rolls 0 to 11 and walks an else-if chain to the matching clip, for example roll 11 plays
    /// ac_hostile_11 on channel 00. Because the roll covers all twelve clips, every call plays
    /// exactly one of them.
    /// </summary>
    public void HostileSound()
    {

        audio_random = Random.Range(0, 12);

        if (audio_random == 0)
        {
            audio_channel_00.clip = ac_hostile_00;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 1)
        {
            audio_channel_00.clip = ac_hostile_01;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 2)
        {
            audio_channel_00.clip = ac_hostile_02;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 3)
        {
            audio_channel_00.clip = ac_hostile_03;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 4)
        {
            audio_channel_00.clip = ac_hostile_04;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 5)
        {
            audio_channel_00.clip = ac_hostile_05;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 6)
        {
            audio_channel_00.clip = ac_hostile_06;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 7)
        {
            audio_channel_00.clip = ac_hostile_07;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 8)
        {
            audio_channel_00.clip = ac_hostile_08;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 9)
        {
            audio_channel_00.clip = ac_hostile_09;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 10)
        {
            audio_channel_00.clip = ac_hostile_10;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 11)
        {
            audio_channel_00.clip = ac_hostile_11;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
    }

   /// <summary>
   /// Rolls 0 to 7 over the eight KO clips on channel 00. A KO started during a hurt or attack clip
   /// stops that clip, since they share the channel.
   /// </summary>
   public void KOSound()
    {
        audio_random = Random.Range(0, 8);

        if (audio_random == 0)
        {
            audio_channel_00.clip = ac_KO_00;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 1)
        {
            audio_channel_00.clip = ac_KO_01;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 2)
        {
            audio_channel_00.clip = ac_KO_02;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 3)
        {
            audio_channel_00.clip = ac_KO_03;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 4)
        {
            audio_channel_00.clip = ac_KO_04;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 5)
        {
            audio_channel_00.clip = ac_KO_05;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 6)
        {
            audio_channel_00.clip = ac_KO_06;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        else if (audio_random == 7)
        {
            audio_channel_00.clip = ac_KO_07;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }

    }

   /// <summary>
   /// Rolls 0 to 3 over the four blow clips on channel 02. The branches are independent ifs, but
   /// only the one equal to the roll runs.
   /// </summary>
   public  void BodyBlowSound()
    {

        audio_random_2 = Random.Range(0, 4);

        if (audio_random_2 == 0)
        {
            audio_channel_02.clip = ac_blody_blow_00;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_02.clip = ac_blody_blow_01;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_02.clip = ac_blody_blow_02;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 3)
        {
            audio_channel_02.clip = ac_blody_blow_03;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Plays the single explode clip on channel 02 at once with PlayDelayed(0), with no roll. It
    /// replaces any impact, bone or gun clip still playing there.
    /// </summary>
    public void FleshExplodeSound()
    {
        audio_channel_02.clip = ac_body_explode;
        audio_channel_02.Stop();
        audio_channel_02.PlayDelayed(0);
    }
    /// <summary>
    /// Rolls 0 to 4 over the five flesh-impact clips on channel 02; for example roll 4 plays
    /// ac_hitFlesh_04.
    /// </summary>
    public void FleshImpactSound()
    {
        audio_random_2 = Random.Range(0, 5);


        if (audio_random_2 == 0)
        {
            audio_channel_02.clip = ac_hitFlesh_00;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_02.clip = ac_hitFlesh_01;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_02.clip = ac_hitFlesh_02;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 3)
        {
            audio_channel_02.clip = ac_hitFlesh_03;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
        if (audio_random_2 == 4)
        {
            audio_channel_02.clip = ac_hitFlesh_04;
            audio_channel_02.Stop();
            audio_channel_02.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Rolls 0 to 10 over eleven attack clips on channel 00; for example roll 10 plays ac_atk_1_10.
    /// The branches are independent ifs, and only the one matching the roll runs.
    /// </summary>
    void AttackOneSound()
    {
        audio_random_2 = Random.Range(0, 11);

        if (audio_random_2 == 0)
        { 
           audio_channel_00.clip = ac_atk_1_00;
           audio_channel_00.Stop();
           audio_channel_00.PlayDelayed(-10);
        }
            if (audio_random_2 == 1)
            {
                audio_channel_00.clip = ac_atk_1_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 2)
            {
                audio_channel_00.clip = ac_atk_1_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 3)
            {
                audio_channel_00.clip = ac_atk_1_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 4)
            {
                audio_channel_00.clip = ac_atk_1_04;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 5)
            {
                audio_channel_00.clip = ac_atk_1_05;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 6)
            {
                audio_channel_00.clip = ac_atk_1_06;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 7)
            {
                audio_channel_00.clip = ac_atk_1_07;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 8)
            {
                audio_channel_00.clip = ac_atk_1_08;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 9)
            {
                audio_channel_00.clip = ac_atk_1_09;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random_2 == 10)
            {
                audio_channel_00.clip = ac_atk_1_10;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
    }

    /// <summary>
    /// Rolls 0 to 3 over the four second-attack clips on channel 00.
    /// </summary>
    void AttackTwoSound()
    {

        audio_random_2 = Random.Range(0, 4);

        if (audio_random_2 == 0)
        {
            audio_channel_00.clip = ac_atk_2_00;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random_2 == 1)
        {
            audio_channel_00.clip = ac_atk_2_01;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random_2 == 2)
        {
            audio_channel_00.clip = ac_atk_2_02;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random_2 == 3)
        {
            audio_channel_00.clip = ac_atk_2_03;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Rolls 0 to 5 over the six clips of the third attack group on channel 00.
    /// </summary>
    void AttackProjectileSound()
    {
        audio_random = Random.Range(0, 6);

        if (audio_random == 0)
        {
            audio_channel_00.clip = ac_atk_3_00;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random == 1)
        {
            audio_channel_00.clip = ac_atk_3_01;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random == 2)
        {
            audio_channel_00.clip = ac_atk_3_02;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random == 3)
        {
            audio_channel_00.clip = ac_atk_3_03;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random == 4)
        {
            audio_channel_00.clip = ac_atk_3_04;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
        if (audio_random == 5)
        {
            audio_channel_00.clip = ac_atk_3_05;
            audio_channel_00.Stop();
            audio_channel_00.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Rolls 0 or 1 over the two scrape clips on channel 03. A scrape called while a friendly clip
    /// is waiting out its six-second delay replaces that pending clip.
    /// </summary>
    void SwordScrapeSound()
    {
        audio_random = Random.Range(0, 2);
        

        if (audio_random == 0)
        {
            audio_channel_03.clip = ac_swrd_scrape_00;
            audio_channel_03.Stop();
            audio_channel_03.PlayDelayed(-10);
        }
        if (audio_random == 1)
        {
            audio_channel_03.clip = ac_swrd_scrape_01;
            audio_channel_03.Stop();
            audio_channel_03.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Rolls 0 to 2 over the three clash clips on channel 03, with the same interaction with
    /// pending friendly clips as SwordScrapeSound.
    /// </summary>
    void SwordClashSound()
    {

        audio_random = Random.Range(0, 3);

        if (audio_random == 0)
        {
            audio_channel_03.clip = ac_swrd_clash_00;
            audio_channel_03.Stop();
            audio_channel_03.PlayDelayed(-10);
        }
        if (audio_random == 1)
        {
            audio_channel_03.clip = ac_swrd_clash_01;
            audio_channel_03.Stop();
            audio_channel_03.PlayDelayed(-10);
        }
        if (audio_random == 2)
        {
            audio_channel_03.clip = ac_swrd_clash_02;
            audio_channel_03.Stop();
            audio_channel_03.PlayDelayed(-10);
        }
    }

    /// <summary>
    /// Rolls 0 to 4 over the five minor-hurt clips on channel 00; for example roll 0 plays
    /// ac_hurt_minor_00.
    /// </summary>
    public void EnemyHurtSound()
    {

            audio_random = Random.Range(0, 5);


            if (audio_random == 0)
            {
                audio_channel_00.clip = ac_hurt_minor_00;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 1)
            {
                audio_channel_00.clip = ac_hurt_minor_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 2)
            {
                audio_channel_00.clip = ac_hurt_minor_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 3)
            {
                audio_channel_00.clip = ac_hurt_minor_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 4)
            {
                audio_channel_00.clip = ac_hurt_minor_04;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }

    }

    
    /// <summary>
    /// Rolls 0 to 6 over the seven clips of the hrt_lw group on channel 00, sharing that channel
    /// with EnemyHurtSound.
    /// </summary>
    void EnemyHurtLowSound()
    {

            audio_random = Random.Range(0, 7);

            if (audio_random == 0)
            {
                audio_channel_00.clip = ac_hrt_lw_00;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 1)
            {
                audio_channel_00.clip = ac_hrt_lw_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 2)
            {
                audio_channel_00.clip = ac_hrt_lw_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 3)
            {
                audio_channel_00.clip = ac_hrt_lw_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 4)
            {
                audio_channel_00.clip = ac_hrt_lw_04;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 5)
            {
                audio_channel_00.clip = ac_hrt_lw_05;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
            if (audio_random == 6)
            {
                audio_channel_00.clip = ac_hrt_lw_06;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(-10);
            }
    }

   /// <summary>
   /// Rolls 0 to 3 over the four wait clips and plays the chosen one on channel 00 with zero delay.
   /// </summary>
   public void WaitSound()
    {
            audio_random = Random.Range(0, 4);

            if (audio_random == 0)
            {
                audio_channel_00.clip = ac_wait_00;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(0);
            }
            if (audio_random == 1)
            {
                audio_channel_00.clip = ac_wait_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(0);
            }
            if (audio_random == 2)
            {
                audio_channel_00.clip = ac_wait_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(0);
            }
            if (audio_random == 3)
            {
                audio_channel_00.clip = ac_wait_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(0);
            }
    }

    /// <summary>
    /// Rolls 0 to 15 over sixteen friendly clips and schedules the chosen one on channel 03. A
    /// second call during the wait stops the first and restarts the six-second delay with a new
    /// clip, so rapid calls can keep postponing the sound.
    /// </summary>
    public void FriendlySound()
    {
            audio_random = Random.Range(0, 16);


            if (audio_random == 0)
            {
                audio_channel_03.clip = ac_friendly_00;
                audio_channel_03.Stop();
                // The delay is in seconds: a call at time t starts the clip at t + 6 unless
                // channel 03 is stopped or reassigned first.
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 1)
            {
                audio_channel_03.clip = ac_friendly_01;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 2)
            {
                audio_channel_03.clip = ac_friendly_02;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 3)
            {
                audio_channel_03.clip = ac_friendly_03;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 4)
            {
                audio_channel_03.clip = ac_friendly_04;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 5)
            {
                audio_channel_03.clip = ac_friendly_05;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 6)
            {
                audio_channel_03.clip = ac_friendly_06;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 7)
            {
                audio_channel_03.clip = ac_friendly_07;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 8)
            {
                audio_channel_03.clip = ac_friendly_08;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 9)
            {
                audio_channel_03.clip = ac_friendly_09;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 10)
            {
                audio_channel_03.clip = ac_friendly_10;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 11)
            {
                audio_channel_03.clip = ac_friendly_11;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 12)
            {
                audio_channel_03.clip = ac_friendly_12;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 13)
            {
                audio_channel_03.clip = ac_friendly_13;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 14)
            {
                audio_channel_03.clip = ac_friendly_14;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
            if (audio_random == 15)
            {
                audio_channel_03.clip = ac_friendly_15;
                audio_channel_03.Stop();
                audio_channel_03.PlayDelayed(6);
            }
    }

    /// <summary>
    /// Rolls 0 to 11 over twelve bonding clips and starts the chosen one on channel 00 one second
    /// after the call. Any other channel-00 method called within that second replaces the pending
    /// clip.
    /// </summary>
    public void FriendlyBonding()
    {
            audio_random = Random.Range(0, 12);

        if (audio_random == 0)
            {
                audio_channel_00.clip = ac_bonding_00;
                audio_channel_00.Stop();
                // PlayDelayed(1) waits one second; the preceding Stop cancels any clip still
                // playing or scheduled on channel 00.
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 1)
            {
                audio_channel_00.clip = ac_bonding_01;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 2)
            {
                audio_channel_00.clip = ac_bonding_02;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 3)
            {
                audio_channel_00.clip = ac_bonding_03;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 4)
            {
                audio_channel_00.clip = ac_bonding_04;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 5)
            {
                audio_channel_00.clip = ac_bonding_05;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 6)
            {
                audio_channel_00.clip = ac_bonding_06;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 7)
            {
                audio_channel_00.clip = ac_bonding_07;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 8)
            {
                audio_channel_00.clip = ac_bonding_08;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 9)
            {
                audio_channel_00.clip = ac_bonding_09;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 10)
            {
                audio_channel_00.clip = ac_bonding_10;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
            if (audio_random == 11)
            {
                audio_channel_00.clip = ac_bonding_11;
                audio_channel_00.Stop();
                audio_channel_00.PlayDelayed(1);
            }
    }

    /// <summary>
    /// Assigns the spark clip to channel 02 and calls Play without Stop; Play starts the channel
    /// from the beginning of the assigned clip.
    /// </summary>
    public void SparkBallFX()
    {
        audio_channel_02.clip = ac_spark_ball;
        audio_channel_02.Play();
    }

    /// <summary>
    /// Plays the shot clip on channel 02 with no roll; the channel is shared with the impact, bone
    /// and spark clips.
    /// </summary>
    public void GunShotSound()
    {
        audio_channel_02.clip = ac_gun_shot;
        audio_channel_02.Play();
    }
    /// <summary>
    /// Plays the cock clip on channel 02 with no roll, replacing a shot or impact clip still
    /// sounding there.
    /// </summary>
    public void GunCockSound()
    {
        audio_channel_02.clip = ac_gun_cock;
        audio_channel_02.Play();
    }

    /// <summary>
    /// Rolls 0 to 2 over the three bone-crack clips on channel 02, then stops the channel and
    /// starts the chosen clip with Play.
    /// </summary>
    public void BreakBoneSound()
    {

        audio_random = Random.Range(0, 3);

        if (audio_random == 0)
        {
            audio_channel_02.clip = ac_bones_crack_00;
            audio_channel_02.Stop();
            audio_channel_02.Play();
        }
        if (audio_random == 1)
        {
            audio_channel_02.clip = ac_bones_crack_01;
            audio_channel_02.Stop();
            audio_channel_02.Play();
        }
        if (audio_random == 2)
        {
            audio_channel_02.clip = ac_bones_crack_02;
            audio_channel_02.Stop();
            audio_channel_02.Play();
        }
    }
}
