using UnityEngine;

/// <summary>
/// Save-point character that greets the player on entering its trigger and waves them off on
/// leaving.
/// </summary>
public class NPC_Save_Point : MonoBehaviour {
	[HideInInspector] public Animator anim;

	[HideInInspector] GameObject ScreenOBJ;

	[HideInInspector] public GlobalAudio globalAudio; // save file os the baxkdolr camera

	// CHANNELS
	[Header("AUDIO CHANNELS")]
	[SerializeField] public AudioSource Channel_00;
	[SerializeField] public AudioSource Channel_01;

	// AUDIO CLIP INSTANCES
	[Header("AUDIO CLIPS")]
	[SerializeField] public AudioClip ac_appear_SFX;
	[SerializeField] public AudioClip ac_disappear_SFX;

	// CAM SHOT ITEM
	[Header("RMEOVE CAMERA Cuts Object")]
	[SerializeField] GameObject camCutObj;

	[SerializeField] public bool facingRight;

	[Header("SPECIAL FX - GLITCH SPHERE")]
	[SerializeField] GameObject SphereGlitchOBJ;


	// Use this for initialization
	void Start () {
		
		anim = GetComponent<Animator>();

		// Requires a "MainCamera"-tagged object carrying GlobalAudio, or this throws on Start.
		ScreenOBJ = GameObject.FindGameObjectWithTag("MainCamera");

		// save instance of global audio source
		globalAudio = ScreenOBJ.GetComponent<GlobalAudio>();

	}

	void OnTriggerStay2D(Collider2D other) {
		

		if(other.gameObject.tag == "player"){

			// when player is near
			if(anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive")){
					
					// SHOW THIS CHARACTER GREETING
					anim.SetLayerWeight(1,1f);

					// Camera cut object is hidden while the player is near and restored on exit.
					camCutObj.SetActive(false); // remove transform obj

					// Both calls target the default layer, so the second one wins there unless the
					// states live on other layers.
					anim.Play("MANDI_greeting");
					anim.Play("MANDI_appear_layer");

					AppearSound();

			}


			

		}

	}

	void OnTriggerExit2D(Collider2D collision){
		// if the collission tag this script is the object with the 'Player' tag
		if(collision.gameObject.tag == "player"){
			camCutObj.SetActive(true);// add transform object to cull graghics

			// đisappear
			anim.SetLayerWeight(1,1f);
			anim.Play("MANDI_farewell");
			anim.Play("MANDI_disappear_layer");
			Disappear();
		}
			
	}



	// METHOD: face left or right
	public void FlipNPC(){

		// chnage int helper val
		if(facingRight){
			facingRight = false;
		}else if(!facingRight){
			facingRight = true;
		}

		// change facing direction
		Vector3 npcScale = transform.localScale;
		npcScale.x *=-1;
		transform.localScale = npcScale;

		// set ussa agin
		if(facingRight){
			// Exact comparison works only when scale x is exactly 1 or -1; any other scale leaves
			// the flag just toggled.
			if(transform.localScale.x == 1){
				facingRight = false;
			}
		}
		if(!facingRight){
			if(transform.localScale.x == -1){
				facingRight = true;
			}
		}

	}


	// METHOD: GLITCHIN SPHERE spawn
	public void SphereGlitchOn(){

		SphereGlitchOBJ.SetActive(true);
	}
	public void SphereGlitchOff(){

		SphereGlitchOBJ.SetActive(false);
	}


	public void AppearSound(){

		Channel_00.clip = ac_appear_SFX;
		Channel_00.Play();
	}

	public void Disappear(){

		Channel_00.clip = ac_disappear_SFX;
		Channel_00.Play();
	}
	 

}
