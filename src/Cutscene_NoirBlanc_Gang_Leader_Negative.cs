/*
 * Plays a scripted dialogue with a gang leader that ends by lowering virtue and recording the
 * leader as not alive. Start locks player and shop control and, when DIALOGUE_STRING is
 * Case_cut_03, loads text_asset into the shared DialogueBox and opens it. Update then steps
 * through segments 0 to 4 by reading dialogueBox.segment_count, setting speaker names, animations,
 * camera targets and voice clips. When the dialogue stops displaying, resetAduioDialogue writes
 * the outcome, spawns the white screen and hides parObj.
 */
using System;
using UnityEngine;

public class Cutscene_NoirBlanc_Gang_Leader_Negative : MonoBehaviour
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

		if (DIALOGUE_STRING == "Case_cut_03") 
		{
			// The text splits on newline into one line per segment, and segment_count_total is the
			// last index, so a five-line text gives 4. A trailing newline adds an empty last
			// element and raises the count by one.
			dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest = text_asset;
			dialogueBoxOBJ.GetComponent<DialogueBox>().textLines = (dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest.text.Split (new char[]{'\n'}));
			dialogueBoxOBJ.GetComponent<DialogueBox>().segment_count_total = dialogueBoxOBJ.GetComponent<DialogueBox>().textLines.Length - 1;
			dialogueBoxOBJ.GetComponent<DialogueBox>().DisplayDialogue (DIALOGUE_STRING);
		}

		// The flip happens only when facingRight is false, so the player is turned before the
		// first segment runs.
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
			// * CASE_DG_01  * //
			if (dialogueBox.dialogue_context == "Case_cut_03") 
			{
				// The cutscene camera object is kept off on every frame the dialogue shows, until
				// the wrap-up turns it back on.
				CutCamObj.SetActive (false);
				// Even segments need DO_AUDIO_ONCE false and set it true, and odd segments need it
				// true and clear it. On segment 0, the first frame plays Audio_00 and sets the
				// flag, and later frames skip. Moving to segment 1 then finds the flag true and
				// plays Audio_01 once.
				if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE != true)
				{
					dialogueBox.name_data.text = "Huru";
					player.playerAnim.SetLayerWeight (1, 1f);
					player.playerAnim.Play ("stock_talk_make_a_point");
					CamFollowPlayer.ChangeTarget ("player");

					Channel_02.clip = Audio_00;
					Channel_02.Play ();

					DO_AUDIO_ONCE = true;
				}
				if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
				{
					dialogueBox.name_data.text = "Young Gang Leader";
					CamFollowPlayer.DO_CAM_RESET = true;	// Reset camera
					CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
					gangLeader.enemyAnim.Play ("idle");
					gangLeader.enemyAnim.SetLayerWeight (4, 1f);	// DIALOGUE LAYER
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
					dialogueBox.name_data.text = "";
					WhiteScreen ();

					player.playerAnim.SetLayerWeight (1, 1f);	// Reset to normal state
					player.playerAnim.SetLayerWeight (2, 0f);	// Reset to normal state, trigger to knee point

					player.playerAnim.Play ("stock_take_down_2");
					gangLeader.enemyAnim.Play ("TD");

					// Puts the player 1 unit lower in x than the leader, at the same height, so
					// the takedown animations play side by side.
					player.transform.position = new Vector2(gangLeader.transform.position.x - 1f, gangLeader.transform.position.y);

					if (gangLeader.facingLeft == true)
					{
						gangLeader.FlipEnemy ();
					}

					DO_AUDIO_ONCE = false;
				}
				if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE != true)
				{
					dialogueBox.name_data.text = "";
					CamFollowPlayer.ChangeTarget ("player");
					player.playerAnim.SetLayerWeight (1, 0f);	// Reset to normal state

					Channel_02.clip = Audio_03;
					Channel_02.Play ();

					DO_AUDIO_ONCE = true;
				}

			// * END CASE_DG_01  * //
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

		// This outcome lowers virtue, marks the leader not alive and sets case progress to 1.
		GlobalVars.VirtueDown ();
		GameManager.VIRTUE_YOUNG_GANG_LEADER_ALIVE = false;
		GameManager.CASE_PROGRESS_01 = 1;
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
