/*
 * Plays voice clips for several short dialogues shown by the shared DialogueBox. Start takes
 * control away from the player and the shop. Update then matches the box's dialogue_context
 * against fixed names and, by segment_count, assigns one of Audio_00 to Audio_05 to Channel_02 and
 * plays it, using DO_AUDIO_ONCE as an alternating once-per-segment guard. Once the dialogue is not
 * displayed, the flag is cleared and the voice stops. On the first such frame, a one-time
 * close-out may spawn the wScreen prefab near the player and play a clue sound, then deactivates
 * parObj.
 */
using UnityEngine;

public class Loot_audio_dialogue : MonoBehaviour
{
	
	[HideInInspector]
	public DialogueBox	 	dialogueBox;
	[HideInInspector]
	private GameObject			dialogueBoxOBJ, playerOBJ;
	[HideInInspector]
	private Player				player;

	[SerializeField]
	private TextAsset 			text_asset;

	/// <summary>
	/// Optional prefab spawned by the close-out; when it is null, the spawn is skipped.
	/// </summary>
	[SerializeField]
	private GameObject 			wScreen;

	/// <summary>
	/// Deactivated in the close-out step, right after WhiteScreen.
	/// </summary>
	[SerializeField]

	public GameObject 			parObj;
	[SerializeField]
	public string				DIALOGUE_STRING;
	/// <summary>
	/// When true, the close-out also plays GlobalAudio's Event_clue.
	/// </summary>
	[SerializeField]
	public bool					DO_CLUE_SOUND;

	// use to resrict any number of dialogue lines from repeating
	[HideInInspector]
	private bool				DO_AUDIO_ONCE;

	/// <summary>
	/// Set by WhiteScreen, so the close-out runs at most once for this component.
	/// </summary>
	[HideInInspector]
	private bool 				DO_ONCE;
	
	/******************** AUDIO CHANNEL ********************/
	[Header ("Audio Channel used")]
	[SerializeField]
	private AudioSource			Channel_00;	//oneshot
	[SerializeField]
	private AudioSource			Channel_01; //voicecomms
	[SerializeField]
	private AudioSource			Channel_02; //playerVOX
	
	[HideInInspector]
	private GameObject 			MainCam;
	[HideInInspector]
	private GlobalAudio 		globalAudio;
	
	/******************** AUDIO CLIP ********************/
	[Header ("Cutscene DIALOGUE")]
	
	[SerializeField]
	private AudioClip			Audio_00;
	/// <summary>
	/// Every context below reads the same Audio_00 to Audio_05 slots by segment number, so an
	/// instance's clips have to match the one context its dialogue uses.
	/// </summary>
	[SerializeField]
	private AudioClip			Audio_01;
	[SerializeField]
	private AudioClip			Audio_02;
	[SerializeField]
	private AudioClip			Audio_03;
	[SerializeField]
	private AudioClip			Audio_04;
	[SerializeField]
	private AudioClip			Audio_05;
	
	
	
	// Here
	/**************************************************************************************************
	*  Main Construct and Starts
	**************************************************************************************************/
	


	void Awake()
	{
		
		// Each lookup needs its tagged object in the scene with the expected component, or a null
		// reference follows.
		MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		globalAudio = MainCam.GetComponent<GlobalAudio>();
		
		dialogueBoxOBJ = GameObject.FindGameObjectWithTag("dialogue");
		dialogueBox = dialogueBoxOBJ.GetComponent<DialogueBox>();

		playerOBJ = GameObject.FindGameObjectWithTag("player");
		player = playerOBJ.GetComponent<Player>();

	}

	
	
	void Start()
	{
		// Control is taken away here, and nothing in this class gives it back.
		GlobalVars.PLAYER_CONTROLLER 	= false;
		GlobalVars.SHOP_CONTROLLER 		= false;
		
	}
	
	
	// Here
	/**************************************************************************************************
	*  Main Updates
	**************************************************************************************************/
	
	
	void Update()
	{
		// Nothing in this class opens the dialogue, so it has to be displayed by this component's
		// first Update; otherwise the else branch runs the close-out at once.
		if( DialogueBox.DIALOGUE_DISPLAY == true )
		{
			/******************** SPECIFIC DIALOGUE ********************/
			if(dialogueBox.dialogue_context == "loot_safe_note")
			{
				

				// Only segment 0 has a line in this context, so the flag stays true until the
				// dialogue closes.
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "Huru"; 
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;

					
				}
			}

			if(dialogueBox.dialogue_context == "save_doc")
			{
				

				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = ""; 	
					// Reaching segment 0 of "save_doc" sets the case progress to 1 as well as
					// playing the line.
					GameManager.CASE_PROGRESS_02 = 1;
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;

					
				}
			}

			
			
			if(dialogueBox.dialogue_context == "fence_warning")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					// The speaker label is emptied for these contexts, whereas "loot_safe_note"
					// shows Huru.
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				// Same handshake as in every context. Example for "picture_bonella": segment 0
				// plays Audio_00 and sets true, 1 plays Audio_01 and sets false, and 2 plays
				// Audio_02 and sets true.
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				
				
			}
			

			if(dialogueBox.dialogue_context == "picture_bonella")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_02;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				
				
				
			}
			
			if(dialogueBox.dialogue_context == "neon_heart_saliva")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
				{
					Channel_02.clip = Audio_02;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_03;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
				{
					Channel_02.clip = Audio_04;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}
				
				
				
			}

			if(dialogueBox.dialogue_context == "neon_heart_saliva_2")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
				{
					Channel_02.clip = Audio_02;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				
				
				
			}
			
			// The only context that uses all six clip slots, for segments 0 to 5.
			if(dialogueBox.dialogue_context == "cutscene _noirblanc_gangster")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
				{
					Channel_02.clip = Audio_02;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_03;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				if(dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
				{
					Channel_02.clip = Audio_04;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_05;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				
				
				
			}

			if(dialogueBox.dialogue_context == "bordered_window")
			{
				
				if(dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
				{
					dialogueBox.name_data.text = "";
					
					Channel_02.clip = Audio_00;
					Channel_02.Play();
					DO_AUDIO_ONCE = true;
				}	
				if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					Channel_02.clip = Audio_01;
					Channel_02.Play();
					DO_AUDIO_ONCE = false;
				}
				
				
				
			}
			
			
			
		}
		else // plays when dialgoue is not shown to player
		{
			resetAduioDialogue(); // just once used incase player browse off screen
			// Stopping on every hidden frame cuts a voice line off as soon as the box closes.
			Channel_02.Stop();
			
			
		}
		
		
		// **************** END of DIALOGUE LOOPS **************** //
	}
	
	

	// Here
	void ResetPlayer()
	{
		player.playerAnim.Play("idle");

	}
	

	
	// Here
	void resetAduioDialogue()
	{
		DO_AUDIO_ONCE = false; 	//resets dioalgue bool for new play back

		// Only on the first hidden frame: WhiteScreen runs, then parObj is disabled. DO_ONCE is
		// set inside WhiteScreen, so later frames skip this block.
		if(!DO_ONCE)
		{
			WhiteScreen(); // throw up a white interaction if toggled on
			parObj.SetActive(false);
		}
	}

	// Here
	void WhiteScreen()
	{
		// A separate guard, so calling WhiteScreen directly cannot repeat the effect either.
		if(!DO_ONCE)
		{
			if(wScreen != null)
			{
				// Spawned 2 units to the right of and 2 units above the player, with no rotation.
				GameObject wScreenOBJ = Instantiate(wScreen, new Vector2(playerOBJ.transform.position.x + 2f, playerOBJ.transform.position.y + 2f), Quaternion.Euler(new Vector3(0,0,0)));
				
			}

			if(DO_CLUE_SOUND)
			{
				globalAudio.Event_clue();
			}
			
			// Set even when wScreen is null and no clue sound is wanted, so the close-out still
			// counts as done.
			DO_ONCE = true;
		}

		
	}
	
}
