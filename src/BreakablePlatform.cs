/*
 * Plays a one-shot animation when an object with either configured tag stays in this trigger, and
 * returns it to a respawn state while the global respawn flag is raised. TRIGGERED latches the
 * first play, so later stay events do nothing until a respawn clears it. Each public audio method
 * pairs one clip with one channel and plays it.
 */
using UnityEngine;
public class BreakablePlatform : MonoBehaviour {
public	AudioSource sn_channel_00;
public  AudioSource sn_channel_01;
public  AudioSource sn_channel_02;
		
		[SerializeField] public AudioClip ac_music;
public		AudioClip ac_sfx1;
public		AudioClip ac_sfx2;


		[Header("TRIGGER BY PLAYER or  any OBJECTS")] 
		[SerializeField]private string TRIGGERED_BY_OBJECT;
		[SerializeField]private string TRIGGERED_BY_OBJECT_2;

		[Header ("TRIGGERED ANIMATIONS")]
	 	[SerializeField] Transform parentTransFrom;
         [HideInInspector] Transform parentTransFromREC;	
		 [SerializeField] Animator anim;
		 [SerializeField] string  play_state;
		 [SerializeField] string  respawn_state;
         [HideInInspector] bool TRIGGERED;	
		 	// Use this for initialization
	void Start () {
						
				}
		
	void FixedUpdate(){
		// This is checked on every physics step, so the respawn state is played and the latch
		// cleared on each step the flag stays true.
		if (GlobalVars.RESPAWN_ENEMIES){
			this.anim.Play(this.respawn_state);
			TRIGGERED = false;
		}
		
	}
		
	void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.tag == TRIGGERED_BY_OBJECT || col.gameObject.tag == TRIGGERED_BY_OBJECT_2){
			if (TRIGGERED == false){
			anim.Play (play_state);
			TRIGGERED = true;
			}
		}
		}

 	
public 	void AudioSFXZero(){
	this.sn_channel_00.clip = this.ac_music;
	this.sn_channel_00.Play();
			   }
public 	void AudioSFXOne(){
		
		this.sn_channel_01.clip = this.ac_sfx1;
	
		this.sn_channel_01.Play();}

public	void AudioSFXTwo()
	{
	this.sn_channel_02.clip = this.ac_sfx2;
	this.sn_channel_02.Play();
	}

	}
