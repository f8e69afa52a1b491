/*
 * Plays a scripted dialogue with a gang leader that ends by raising virtue, recording the leader
 * as alive and removing the leader object. Start locks player and shop control and, when
 * DIALOGUE_STRING is Case_cut_02, loads text_asset into the shared DialogueBox and opens it.
 * Update then steps through segments 0 to 5 by reading dialogueBox.segment_count, setting speaker
 * names, animations, camera targets and voice clips. When the dialogue stops displaying,
 * resetAduioDialogue writes the outcome, spawns the white screen and hides parObj.
 */
using System;
using UnityEngine;

public class Cutscene_NoirBlanc_Gang_Leader_Positive : MonoBehaviour
{
	[HideInInspector]
	public DialogueBox dialogueBox;

	[HideInInspector]
	private GameObject dialogueBoxOBJ;

	[HideInInspector]
	private GameObject playerOBJ;

	[HideInInspector]
	private Player player;

	[SerializeField]
	public SentientEnemy gangLeader;

	[SerializeField]
	public GameObject gangLeaderOBJ;


	[SerializeField]
	private TextAsset text_asset;


	[SerializeField]
	private GameObject wScreen;


	[SerializeField]
	public GameObject parObj;

	[SerializeField]
	public GameObject itemObj;

	[SerializeField]
	public string DIALOGUE_STRING;

	[HideInInspector]
	private bool DO_AUDIO_ONCE;

	[Header("Audio Channel used")]
	[SerializeField]
	private AudioSource Channel_00;
	[SerializeField]
	private AudioSource Channel_01;
	[SerializeField]
	private AudioSource Channel_02;

	[HideInInspector]
	private GameObject MainCam;

	[HideInInspector]
	private GlobalAudio globalAudio;

	[Header("Cutscene menus")]
	[SerializeField]
	public GameObject menu_01;

	[Header("Cutscene DIALOGUE")]
	[SerializeField]
	private AudioClip Audio_00;
	[SerializeField]
	private AudioClip Audio_01;
	[SerializeField]
	private AudioClip Audio_02;
	[SerializeField]
	private AudioClip Audio_03;
	[SerializeField]
	private AudioClip Audio_04;
	[SerializeField]
	private AudioClip Audio_05;
	[SerializeField]
	private AudioClip Audio_06;

	[SerializeField]
	public GameObject CutCamObj;


	void Awake()
	{
		MainCam = GameObject.FindGameObjectWithTag ("MainCamera");
		globalAudio = MainCam.GetComponent<GlobalAudio> ();

		dialogueBoxOBJ = GameObject.FindGameObjectWithTag ("dialogue");
		dialogueBox = dialogueBoxOBJ.GetComponent<DialogueBox> ();

		playerOBJ = GameObject.FindGameObjectWithTag ("player");
		player = playerOBJ.GetComponent<Player> ();
	}

	// Use this for initialization
	void Start ()
	{
		GlobalVars.PLAYER_CONTROLLER = false;
		GlobalVars.SHOP_CONTROLLER = false;

		if (DIALOGUE_STRING == "Case_cut_02") 
		{
			// Each newline-separated line becomes one segment, and segment_count_total is the last
			// index, so six lines give 5, which matches the highest segment handled below.
			dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest = text_asset;
			dialogueBoxOBJ.GetComponent<DialogueBox>().textLines = (dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest.text.Split (new char[]{'\n'}));
			dialogueBoxOBJ.GetComponent<DialogueBox>().segment_count_total = dialogueBoxOBJ.GetComponent<DialogueBox>().textLines.Length - 1;
			dialogueBoxOBJ.GetComponent<DialogueBox>().DisplayDialogue (DIALOGUE_STRING);
		}

		// The flip happens only when facingRight is false, so the player is turned before segment
		// 0 plays.
		if (player.facingRight == false)
		{
			player.FlipPlayer ();
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// *    cutscene for dialogue    * //
		if (DialogueBox.DIALOGUE_DISPLAY == true)
		{
			// * Case_cut_02  * //
			if (dialogueBox.dialogue_context == "Case_cut_02") 
			{
				// The cutscene camera object stays off while this dialogue shows and is turned
				// back on in resetAduioDialogue.
				CutCamObj.SetActive (false);
				// DO_AUDIO_ONCE alternates so that each segment's block runs once. Even segments
				// need it false and set it true, and odd segments need it true and clear it. For
				// example, segment 2 plays Audio_02 on its first frame, and segment 3 can then
				// play Audio_03 once.
				if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE != true)
				{
					dialogueBox.name_data.text = "Huru";
					player.playerAnim.SetLayerWeight (1, 1f);
					player.playerAnim.Play ("stock_hands_on_hips");
					CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
					CamFollowPlayer.ChangeTarget ("player");

					Channel_02.clip = Audio_00;
					Channel_02.Play ();

					DO_AUDIO_ONCE = true;
				}
				if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Young Gang Leader";
					gangLeader.enemyAnim.SetLayerWeight (4, 1f);
					gangLeader.enemyAnim.Play ("STOCK_enemy_give_up");
					CamFollowPlayer.ChangeTarget ("baddy_04");

					Channel_02.clip = Audio_01;
					Channel_02.Play ();

					DO_AUDIO_ONCE = false;
				}
				if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE != true)
				{
					dialogueBox.name_data.text = "Huru";
					player.playerAnim.SetLayerWeight (1, 1f);
					player.playerAnim.Play ("stock_talk_make_a_point");
					CamFollowPlayer.DO_CAM_RESET = true; 
					CamFollowPlayer.ChangeTarget ("player");

					Channel_02.clip = Audio_02;
					Channel_02.Play ();

					DO_AUDIO_ONCE = true;
				}
				if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Young Gang Leader";
					CamFollowPlayer.ChangeTarget ("baddy_04");

					// Idle plays first, then the dialogue layer is weighted to 1 before the
					// give-up animation, the same order used for the leader elsewhere.
					gangLeader.enemyAnim.Play ("idle");
					gangLeader.enemyAnim.SetLayerWeight (4, 1f);	// DIALOGUE LAYER
					gangLeader.enemyAnim.Play ("STOCK_enemy_give_up");

					DO_AUDIO_ONCE = false;

					Channel_02.clip = Audio_03;
					Channel_02.Play ();
				}
				if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE != true)
				{
					dialogueBox.name_data.text = "";
					CamFollowPlayer.ChangeTarget ("player");
					player.playerAnim.SetLayerWeight (1, 0f);

					Channel_02.clip = Audio_04;
					Channel_02.Play ();

					DO_AUDIO_ONCE = true;
				}
				// Segment 5 is odd, so it relies on the flag set by segment 4. No block exists
				// past it, so after Audio_05 the scene waits for the dialogue to close.
				if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "";
					CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
					DO_AUDIO_ONCE = false;

					Channel_02.clip = Audio_05;
					Channel_02.Play ();
				}

				// * END CASE_DG_02  * //
			}
		}
		else
		{
			// This branch runs on every frame that DIALOGUE_DISPLAY is false, and Channel_02 is
			// stopped after the wrap-up.
			resetAduioDialogue ();
			Channel_02.Stop ();

		}
	}

	void ResetPlayer()
	{
		player.playerAnim.Play ("idle");
	}

	void resetAduioDialogue()
	{
		itemObj.SetActive (true);

		// This outcome raises virtue, marks the leader alive, sets case progress to 1 and hides
		// gangLeaderOBJ.
		GlobalVars.VirtueUp ();
		GameManager.VIRTUE_YOUNG_GANG_LEADER_ALIVE = true;
		GameManager.CASE_PROGRESS_01 = 1;
		gangLeaderOBJ.SetActive (false);
		WhiteScreen ();
		CutCamObj.SetActive (true);
		DO_AUDIO_ONCE = false;
		parObj.SetActive (false);
	}

	void WhiteScreen()
	{
		GameObject wScreenClone;
		// The white screen copy spawns 2 units right of and above the player, with no rotation.
		wScreenClone = Instantiate (wScreen, new Vector2(playerOBJ.transform.position.x + 2, playerOBJ.transform.position.y + 2), Quaternion.Euler (0f, 0f, 0f));
	}
}
