/*
 * Runs a cutscene started by a trigger. When a "player"-tagged collider enters, OnTriggerEnter2D
 * freezes control, plays PLAYER_STATE, lines the player up with the trigger, opens the dialogue
 * and sets DO_CUTSCENE. FixedUpdate then steps camera targets, enemy animation and grunt clips by
 * the box's segment_count, using DO_SEGMENT as an alternating once-per-segment guard from segment
 * 1 on. When DialogueBox.DIALOGUE_DISPLAY goes false, it restores camera, control, ambience and
 * audio and marks the cutscene completed. GlobalVars.RESPAWN_ENEMIES cancels a running cutscene,
 * and when RESPAWN_CUTSCENE is set it also lets the scene be triggered again.
 */
using UnityEngine;

public class Cutscene_lonely_assasin : MonoBehaviour {
	
	GameObject 			playerObj;
	Player 				player;

	/// <summary>
	/// Set by the trigger and cleared at the end or on an enemy respawn. The segment logic runs
	/// only while this is true and CUTSCENE_COMPLETED is false.
	/// </summary>
	bool  			 	DO_CUTSCENE;

	GameObject 			dialogueBoxObj;
	DialogueBox 		dialogueBox;

	GameObject 			camObj;
	CamFollowPlayer 			cam;

	[Header ("SETUP & BEHAVIOURS")]
	[SerializeField]
	public TextAsset 			text_asset;
	[SerializeField]
	public string				DIALOGUE_STRINGS;
	/// <summary>
	/// Animator state played on the player the moment the trigger fires.
	/// </summary>
	[SerializeField]
	public string				PLAYER_STATE;

	/// <summary>
	/// When true, an enemy respawn clears CUTSCENE_COMPLETED so the trigger can start the scene
	/// again.
	/// </summary>
	[SerializeField]
	private bool 				RESPAWN_CUTSCENE;

	bool 						CUTSCENE_COMPLETED;

	/// <summary>
	/// channel_00 plays the grunts and channel_01 loops BGM. Both are stopped when the dialogue
	/// closes.
	/// </summary>
	[Header ("Audio Channels")]
	[SerializeField]
	private AudioSource			channel_00;
	[SerializeField]
	private AudioSource			channel_01;


	/// <summary>
	/// Camera target name passed to ChangeTarget at segments 2 and 6.
	/// </summary>
	[Header ("BESPOKE ASSISTANCE/OBJ")]
	[SerializeField]
	private string 				CAM_TARGET_00;
	[SerializeField]
	private SentientEnemy			enemy;
	/// <summary>
	/// Hidden during segment 0 and shown again when the dialogue closes.
	/// </summary>
	[Header ("Mabience Control Object")]
	[SerializeField]
	public GameObject 			AMBIENCE_OBJ;
	

	/// <summary>
	/// Odd segments 1, 3, 5 and 7 need this false and set it true; even segments 2, 4 and 6 need it
	/// true and set it false. That way each segment's actions run once per visit.
	/// </summary>
	bool 						DO_SEGMENT;


	[Header ("BESPOKE SOUNDS")]
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_01;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_02;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_03;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_04;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_05;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_06;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_07;
	[SerializeField]
	private AudioClip 			Momuuthaa_grunt_08;

	[SerializeField]
	private AudioClip 			BGM;
	

	// Here
	/**************************************************************************************************
    *  Main Construct and Starts
	**************************************************************************************************/
	


	void Awake ()
	{
		dialogueBoxObj = GameObject.FindGameObjectWithTag("dialogue");
		dialogueBox = dialogueBoxObj.GetComponent<DialogueBox>();

		playerObj = GameObject.FindGameObjectWithTag("player");
		player = playerObj.GetComponent<Player>();

		camObj = GameObject.FindGameObjectWithTag("MainCamera");
		cam = camObj.GetComponent<CamFollowPlayer>();
		
	}
		
	
	// here
	/**************************************************************************************************
	*  Mainupdates
	**************************************************************************************************/
	

	void FixedUpdate () 
	{
		// This is checked before the cutscene block, so a respawn stops the scene in the same
		// step, before any segment logic runs. Without RESPAWN_CUTSCENE, a completed scene stays
		// completed.
		if(GlobalVars.RESPAWN_ENEMIES)
		{
			DO_CUTSCENE = false;
			if(RESPAWN_CUTSCENE)
			{
				CUTSCENE_COMPLETED = false;
			}
			
		}


		if(DO_CUTSCENE && !CUTSCENE_COMPLETED)
		{
			// Segment 0 has no once-guard, so every physics step repeats the name, animation and
			// camera calls. GRUNT_01 and BGMusic guard themselves by checking whether their
			// channel is already playing.
			if(dialogueBox.segment_count == 0)
			{
				
				dialogueBox.name_data.text = "Momuuthaa";

				if(!player.facingRight)
				{
					player.playerAnim.Play("turn");
				}
				else
				{
					player.playerAnim.Play("idle");
				}
				
				CamFollowPlayer.ChangeTarget("baddy_01");
				
				// The first grunt is only attempted once scroll_text_timer has dropped to 1 or
				// below.
				if( dialogueBox.scroll_text_timer <= 1 )
				{
					GRUNT_01();
				}

				AMBIENCE_OBJ.SetActive(false);
				SoundMixer.FADE_OUT_CHANNEL_04 = true;
				BGMusic();
				
			}

			if(dialogueBox.segment_count == 1 && !DO_SEGMENT)
			{
				GRUNT_02();
				// Pins the camera's z at -4 while keeping its x and y. Segment 2 then calls
				// CamReset.
				cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, -4f);
				DO_SEGMENT = true;
			}
			if(dialogueBox.segment_count == 2 && DO_SEGMENT)
			{
				cam.CamReset();
				CamFollowPlayer.ChangeTarget("baddy_01");
				GRUNT_03();
				CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
				enemy.enemyAnim.Play("idle");
				DO_SEGMENT = false;
			}

			if(dialogueBox.segment_count == 3 && !DO_SEGMENT)
			{
				GRUNT_04();
				CamFollowPlayer.ChangeTarget("baddy_01");
				enemy.enemyAnim.Play("idle");
				DO_SEGMENT = true;
			}
			if(dialogueBox.segment_count == 4 && DO_SEGMENT)
			{
				GRUNT_05();
				cam.CamReset();
				DO_SEGMENT = false;
			}

			// The Huru label is set on every step of segment 5; only the grunt and the camera
			// change are guarded.
			if(dialogueBox.segment_count == 5)
			{
				dialogueBox.name_data.text = "Huru";
				if( !DO_SEGMENT)
				{
					GRUNT_06();
					CamFollowPlayer.ChangeTarget("player");
					DO_SEGMENT = true;
				}
			}
			if(dialogueBox.segment_count == 6 && DO_SEGMENT)
			{
				GRUNT_07();
				cam.CamReset();
				CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
				DO_SEGMENT = false;
			}

			if(dialogueBox.segment_count == 7 && !DO_SEGMENT)
			{
				GRUNT_08();
				cam.CamReset();
				CamFollowPlayer.ChangeTarget("baddy_01");
				DO_SEGMENT = true;
			}

			
		


			// end if true
			if(!DialogueBox.DIALOGUE_DISPLAY)
			{
				// Dialogue closed: the camera, control and audio changes are undone.
				// CUTSCENE_COMPLETED stops the trigger from restarting the scene until a respawn
				// with RESPAWN_CUTSCENE clears it.
				CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = false;
				CamFollowPlayer.DO_CAM_RESET 			= true;
				CamFollowPlayer.ChangeTarget("player");

				GlobalVars.PLAYER_CONTROLLER 			= true;
				// Returned to false so that a replay enters segment 1 in the state it expects.
				DO_SEGMENT = false;

				CUTSCENE_COMPLETED = true;
				DO_CUTSCENE = false;

				AMBIENCE_OBJ.SetActive(true);

				channel_00.Stop();
				channel_01.Stop();

				camObj.GetComponentInChildren<GlobalAudio>().BadMoveSound(); // Dark_Moment
			}
			
		}

		

	}
	
	
	// here
	/**************************************************************************************************
	*  TRIGGERS 
	**************************************************************************************************/
	
	void OnTriggerEnter2D (Collider2D col)
	{ 
		/******************** trigger the engager ********************/
		if(col.gameObject.tag == "player")
		{

			// A dead player, a running cutscene or a completed one all ignore the trigger.
			if(Player.player_health > 0 && !DO_CUTSCENE && !CUTSCENE_COMPLETED)
			{

				GlobalVars.PLAYER_CONTROLLER = false;
				player.playerAnim.Play( PLAYER_STATE );
				// Moves the player to the trigger's x while keeping the player's own y.
				player.transform.position = new Vector2(this.transform.position.x, player.transform.position.y);
				dialogueBox.text_invest = text_asset; 					// inject text
				dialogueBox.DisplayDialogue( DIALOGUE_STRINGS ); 		// booleen switch

				DO_CUTSCENE = true;

			}
			
		}
		
	}
	
	// Here

	public void GRUNT_01()
	{
		// Unlike the other grunts, this one never restarts a clip already playing, since segment 0
		// calls it on every step.
		if (!channel_00.isPlaying)
		{
			channel_00.clip = Momuuthaa_grunt_01;
			channel_00.Play();
		}
	}

	public void GRUNT_02()
	{
		channel_00.clip = Momuuthaa_grunt_02;
		channel_00.Play();
	}
	public void GRUNT_03()
	{
		channel_00.clip = Momuuthaa_grunt_03;
		channel_00.Play();
	}
	public void GRUNT_04()
	{
		channel_00.clip = Momuuthaa_grunt_04;
		channel_00.Play();
	}
	public void GRUNT_05()
	{
		channel_00.clip = Momuuthaa_grunt_05;
		channel_00.Play();
	}
	public void GRUNT_06()
	{
		channel_00.clip = Momuuthaa_grunt_06;
		channel_00.Play();
	}
	public void GRUNT_07()
	{
		channel_00.clip = Momuuthaa_grunt_07;
		channel_00.Play();
	}

	public void GRUNT_08()
	{
		channel_00.clip = Momuuthaa_grunt_08;
		channel_00.Play();
	}



	/// <summary>
	/// Starts BGM only when channel_01 is idle, so repeated calls from segment 0 don't restart it.
	/// The loop keeps it going until the dialogue closes and stops the channel.
	/// </summary>
	public void BGMusic()
	{
		if(!channel_01.isPlaying)
		{
			channel_01.clip = BGM;
			channel_01.Play();
			channel_01.loop = true;
		}
		
	}

}
