/*
 * Drives the Terrik introduction cutscene. Start takes control away from the player and the shop,
 * hands the text asset to the shared DialogueBox and opens the dialogue. Update then watches the
 * box's segment_count, and for the "Enter_Terrik" context it sets the speaker label, camera target
 * and player animation and plays one voice clip per segment. DO_AUDIO_ONCE flips on each segment
 * so that each segment's block runs once, even though Update polls every frame. When the dialogue
 * is hidden, the flag is cleared and the voice channel is stopped. Segment 12 sets
 * GameManager.OBJECTIVE_MEET_THE_BOSS and asks the main camera's GlobalVars to update the quest.
 */
using UnityEngine;

public class Cutscene_Enter_Terrik : MonoBehaviour
{
	
	/// <summary>
	/// Shared dialogue UI, found by tag in Awake. Its segment_count and dialogue_context drive
	/// every branch of Update.
	/// </summary>
	[HideInInspector]
	public DialogueBox	 	dialogueBox;
	[HideInInspector]
	private GameObject			dialogueBoxOBJ, playerOBJ;
	[HideInInspector]
	private Player				player;

	/// <summary>
	/// Handed to the dialogue box in Start before DisplayDialogue is called.
	/// </summary>
	[SerializeField]
	private TextAsset 			text_asset;
	
	
	[Header ("QUEST DETAILS ")]
	[SerializeField]
	private TextAsset 			text_asset_title;
	[SerializeField]
	private TextAsset 			text_asset_description;
	[SerializeField]
	private TextAsset 			text_asset_reward;
	
	
	/// <summary>
	/// Passed to DisplayDialogue in Start. Update only acts while the box's dialogue_context equals
	/// "Enter_Terrik".
	/// </summary>
	[SerializeField]
	public string				DIALOGUE_STRING;
	

	// use to resrict any number of dialogue lines from repeating
	[HideInInspector]
	private bool				DO_AUDIO_ONCE;
	
	
	/******************** AUDIO CHANNEL ********************/
	[Header ("Audio Channel used")]
	[SerializeField]
	private AudioSource			Channel_00; //oneshot
	[SerializeField]
	private AudioSource			Channel_01; //voicecomms
	/// <summary>
	/// Channel_02 carries every voice line of the scene. Each segment assigns a new clip and calls
	/// Play, which cuts off any line still playing.
	/// </summary>
	[SerializeField]
	private AudioSource			Channel_02; //playerVOX
	
	[HideInInspector]
	private GameObject 			MainCam;
	[HideInInspector]
	private GlobalAudio 		globalAudio;


	/******************** AUDIO CLIP ********************/
	[Header ("Cutscene DIALOGUE")]
	
	[SerializeField]
	private AudioClip			Enter_Terrik_00;
	/// <summary>
	/// Together with Enter_Terrik_00 above, clips _01 to _12 play on the dialogue segment of the
	/// same number.
	/// </summary>
	[SerializeField]
	private AudioClip			Enter_Terrik_01;
	[SerializeField]
	private AudioClip			Enter_Terrik_02;
	[SerializeField]
	private AudioClip			Enter_Terrik_03;
	[SerializeField]
	private AudioClip			Enter_Terrik_04;
	[SerializeField]
	private AudioClip			Enter_Terrik_05;
	[SerializeField]
	private AudioClip			Enter_Terrik_06;

	[SerializeField]
	private AudioClip			Enter_Terrik_07;
	[SerializeField]
	private AudioClip			Enter_Terrik_08;
	[SerializeField]
	private AudioClip			Enter_Terrik_09;
	[SerializeField]
	private AudioClip			Enter_Terrik_10;
	[SerializeField]
	private AudioClip			Enter_Terrik_11;
	[SerializeField]
	private AudioClip			Enter_Terrik_12;
	
	
	[Header ("Objects used")]
	[SerializeField]
	public GameObject			Terrik;
	/// <summary>
	/// Switched off at segment 1 and back on at segment 12.
	/// </summary>
	[SerializeField]
	public GameObject			CutCamObj;
		

	/// <summary>
	/// Switched off when segment 0 starts, and nothing in this class turns it back on.
	/// </summary>
	[SerializeField]
	public GameObject			OfficeTalkingSound;

	
	

	

	
	// Here
	/**************************************************************************************************
    *  Main Construct and Starts
	**************************************************************************************************/
	


	void Awake()
	{
		
		// Each lookup needs its tagged object in the scene with the expected component; otherwise
		// the GetComponent call here, or a later use, fails with a null reference.
		MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		globalAudio = MainCam.GetComponent<GlobalAudio>();
		
		dialogueBoxOBJ = GameObject.FindGameObjectWithTag("dialogue");
		dialogueBox = dialogueBoxOBJ.GetComponent<DialogueBox>();


		playerOBJ = GameObject.FindGameObjectWithTag("player");
		player = playerOBJ.GetComponent<Player>();

	
	}
	
	
	/// <summary>
	/// Player and shop input are blocked before the dialogue opens, and nothing in this class gives
	/// control back.
	/// </summary>
	void Start()
	{
		GlobalVars.PLAYER_CONTROLLER 	= false;
		GlobalVars.SHOP_CONTROLLER 		= false;

		dialogueBox.text_invest = text_asset; 			// inject text
		dialogueBox.DisplayDialogue( DIALOGUE_STRING ); // booleen switch
		
		// Flips only when the player faces right, so a player already facing the other way is left
		// as is.
		if(player.facingRight)
		{
			player.FlipPlayer(); // turn player button towards cam
		}
		
		
	}

	

	
	
	// Here
	/**************************************************************************************************
	*  Main Updates
	**************************************************************************************************/
	
	
	void Update()
	{
		
		// Static flag read every frame. While it is false, the else branch clears DO_AUDIO_ONCE
		// and stops the voice on every frame, not just once.
		if( DialogueBox.DIALOGUE_DISPLAY == true )
		{

			
			//**************  Specific Dialgue Cases;  **************// 
			if(dialogueBox.dialogue_context == "Enter_Terrik")
			{


				// Even segments run only while DO_AUDIO_ONCE is false and set it true; odd ones
				// need it true and set it false. Example: segment 0 runs and sets true, so later
				// frames on segment 0 skip it. When the box moves to 1, the true flag lets segment
				// 1 run once and clear it. For each block to fire, segments have to advance one at
				// a time.
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					
					dialogueBox.name_data.text = "Huru";
					
					CamFollowPlayer.ChangeTarget("cam_point_02");
					
					// Animator layer 1 gets full weight for the run-in. Segments 2, 4 and 8 set it
					// back to 0.
					player.playerAnim.SetLayerWeight(1, 1);
					player.playerAnim.Play("stock_run_n_stop");
					
					OfficeTalkingSound.SetActive(false);
					Channel_02.clip = Enter_Terrik_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
                    CutCamObj.SetActive(false);
					
					dialogueBox.name_data.text = "Terrik";

                    SoundMixer.PLAY_TRACK_GOOD_COMPANY = true;
 					
 					SoundMixer.START_MUSIC_TRACK = true;
 					CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = true;

 					CamFollowPlayer.ChangeTarget("cam_point_01");
					
					Channel_02.clip = Enter_Terrik_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				

				if(dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Huru";

					CamFollowPlayer.ChangeTarget("player");

					player.playerAnim.SetLayerWeight(1, 0);
					player.playerAnim.Play("run_exit");
					// ResetPlayer switches the player to "idle" after 3.2 seconds, which gives
					// "run_exit" time to play first.
					Invoke("ResetPlayer", 3.2f);
					
					Channel_02.clip = Enter_Terrik_02;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Terrik";

					CamFollowPlayer.ChangeTarget("cam_point_01");
				
					DO_AUDIO_ONCE = false;
					Channel_02.clip = Enter_Terrik_03;
					Channel_02.Play();
				}

				if(dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Huru";
					
					CamFollowPlayer.ChangeTarget("player");
					player.playerAnim.SetLayerWeight(1, 0);
					player.playerAnim.Play("stock_talk_hand_movement");

					Channel_02.clip = Enter_Terrik_04;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Terrik";

					CamFollowPlayer.ChangeTarget("cam_point_01");
					
					Channel_02.clip = Enter_Terrik_05;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}

				if(dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Terrik";
					CamFollowPlayer.DO_CAM_RESET = true;

					Channel_02.clip = Enter_Terrik_06;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Terrik";

					Channel_02.clip = Enter_Terrik_07;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}

				if(dialogueBox.segment_count == 8 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Huru";

                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
                    
					player.playerAnim.SetLayerWeight(1, 0);
					player.playerAnim.Play("stock_talk_make_a_point");

					CamFollowPlayer.ChangeTarget("player");

					Channel_02.clip = Enter_Terrik_08;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 9 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Terrik";

				 	CamFollowPlayer.ChangeTarget("cam_point_01");
				 	CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = true;

					Channel_02.clip = Enter_Terrik_09;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}

				if(dialogueBox.segment_count == 10 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Terrik";

					Channel_02.clip = Enter_Terrik_10;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

				if(dialogueBox.segment_count == 11 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Terrik";

					CamFollowPlayer.DO_CAM_RESET = true;

					Channel_02.clip = Enter_Terrik_11;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}

				if(dialogueBox.segment_count == 12 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Terrik";
					// The camera object is restored and the objective recorded before the last
					// line plays. UpdateQuest is called on the GlobalVars component attached to
					// the main camera.
					CutCamObj.SetActive(true);
					GameManager.OBJECTIVE_MEET_THE_BOSS = true;
					MainCam.GetComponent<GlobalVars>().UpdateQuest();

					Channel_02.clip = Enter_Terrik_12;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}

			}


		}
		else // plays when dialgoue is not shown to player
		{
			// Because this runs on every hidden frame, the flag is always false when the next
			// dialogue opens at segment 0.
			resetAduioDialogue(); // just once used incase player browse off screen
			Channel_02.Stop();
			
		}
		
		
		// **************** END of DIALOGUE LOOPS **************** //
	}


	// Here
	void ResetPlayer()
	{
		// Reached only through the Invoke at segment 2.
		player.playerAnim.Play("idle");
	}



	// Here
	void resetAduioDialogue()
	{
		DO_AUDIO_ONCE = false; 	//resets dioalgue bool for new play back
	}
	
	
}
