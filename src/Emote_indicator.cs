/*
 * Drives an indicator animator each physics step from a linked enemy's mind state and trust rate.
 * It fades the indicator to friendly, neutral or hostile and plays a good or bad move sound with
 * each change. Each change is gated on the current animator state's tag, so it starts only from
 * certain states.
 */
using UnityEngine;

public class Emote_indicator : MonoBehaviour {

	[HideInInspector]public Animator indiAnim; //to find parent animations

    private bool DO_ONCE;
	private int TALLEY;

	[SerializeField] private SentientEnemy enemy;
	[HideInInspector]GameObject globalAudioObj; //global audio used to check for mute state on stage
	private GlobalAudio globalAudio;

    void Awake ()
	{
		globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
		globalAudio = globalAudioObj.GetComponent<GlobalAudio>();

	}

	void Start ()
	{

		indiAnim = GetComponent<Animator> ();
        
	}

	void FixedUpdate ()
	{
		if (enemy.MIND_STATE_FRIENDLY == true)
		{

			// For a friendly enemy, trust above 50 fades in the friendly look with a good sound.
			// At 50 or below, for example 40, it shows neutral with a bad sound.
			if (enemy.TRUST_RATE > 50)
			{
				if (indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("inactive") == true)
				{
					indiAnim.Play ("e_indi_fade_in_friendly");
					globalAudio.GoodMoveSound ();
				}
				if (indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("neutral") ==true)
				{
					indiAnim.Play ("e_indi_fade_in_friendly");
					globalAudio.GoodMoveSound ();
				}

			}
			else if (enemy.TRUST_RATE <= 50)
			{
				if (indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("friendly") == true ||
				    indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("inactive") == true ||
				    indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("hostile") == true)

				{
					indiAnim.Play ("e_fade_in_neutral");
					globalAudio.BadMoveSound ();
				}

			}
		}
		else
		{
			if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true || 
			    enemy.MIND_STATE_INTERFACE == true || enemy.MIND_STATE_ENEMY_VS_ENEMY == true) 
			{
				

				// Outside the friendly state, trust only matters once the enemy has been probed.
				// For example, trust 35 shows neutral and trust 15 shows hostile.
				if (enemy.TRUST_RATE > 20 && enemy.TRUST_RATE <= 50 && enemy.BEEN_PROBED == true)
				{
					if (indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("hostile") == true ||
						indiAnim.GetCurrentAnimatorStateInfo (0).IsTag("inactive") == true)
					{
						indiAnim.Play ("e_fade_in_neutral");
						globalAudio.BadMoveSound ();
					}
				}
				else if (enemy.TRUST_RATE <= 20 && enemy.BEEN_PROBED == true || enemy.TRUST_RATE <= 20 && enemy.BEEN_PROBED == true)
				{
					if (indiAnim.GetCurrentAnimatorStateInfo (0).IsTag ("neutral") == true ||
						indiAnim.GetCurrentAnimatorStateInfo (0).IsTag("inactive") == true)
						{
							globalAudio.BadMoveSound ();
							indiAnim.Play ("e_fade_in_hostile");
						
						}
				}

			}

			//used in the respawn script to set it back to zero
			if (GlobalVars.DO_RESPAWN_TIMER == true || enemy.MIND_STATE_HOSTILE == true && enemy.BEEN_PROBED == false
			    || enemy.ENEMY_DEAD == true)
			{
				// Because && binds tighter than ||, this reset runs on the respawn timer, on
				// death, or for a hostile enemy that was never probed. Layer -1 with time 0
				// restarts the default state from its beginning on every step the condition holds,
				// and this reset is reached only when the enemy is not friendly.
				indiAnim.Play ("e_indi_default", -1, 0f);
			}
			else if (enemy.ENEMY_DEAD == true)
			{
				indiAnim.Play ("e_indi_fade_out", -1, 0f);
			}
		}
	}
}
