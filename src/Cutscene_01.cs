/*
 * Runs a dialogue cutscene that starts when the player walks into this trigger. OnTriggerEnter2D
 * locks control, lines the player up and opens the dialogue. After that, FixedUpdate reads the
 * shared DialogueBox segment_count on every physics step and sets the speaker name, camera target
 * and animations to match. The cutscene ends, and stays ended, once DialogueBox.DIALOGUE_DISPLAY
 * turns false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Cutscene_01 : MonoBehaviour
{
	private GameObject playerObj;
	private Player player;
	private Animator cutAnim;

	private int idle_timer;
	private int idle_timer_total = 180;
	private int idle_timer_2;
	private int idle_timer_total_2 = 280;
	private int random;
	private bool DO_CUTSCENE;
	private bool CUTSCENE_COMPLETED;

	private GameObject dialogueBoxObj;
	private DialogueBox dialogueBox;

	private string PLAYER_INITIAL_STATE = "idle";

	private GameObject camObj;
	private CamFollowPlayer cam;

	void Start () 
	{
		// cutAnim is set in Start, but the references it works with are found in Awake, which runs
		// first.
		cutAnim = GetComponent<Animator> ();
	}

	void Awake()
	{
		dialogueBoxObj = GameObject.FindGameObjectWithTag ("dialogue");
		dialogueBox = dialogueBoxObj.GetComponent<DialogueBox> ();

		playerObj = GameObject.FindGameObjectWithTag ("player");
		player = playerObj.GetComponent<Player> ();

		camObj = GameObject.FindGameObjectWithTag ("MainCamera");
		cam = camObj.GetComponent<CamFollowPlayer> ();
	}

	void FixedUpdate ()
	{
		if (DO_CUTSCENE == true && CUTSCENE_COMPLETED == false)
		{

			if (dialogueBox.segment_count == 0)
			{
				dialogueBox.name_data.text = "???";
				if (player.facingRight == false)	// Brief turn
				{
					player.playerAnim.Play ("turn");
				}
				else										// Or just idle
				{
					player.playerAnim.Play ("idle");
				}
			}
			if (dialogueBox.segment_count == 1)
			{
				CamFollowPlayer.ChangeTarget ("cam_point_02");
				CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = true;
			}
			if (dialogueBox.segment_count == 2 || dialogueBox.segment_count == 4)
			{
				dialogueBox.name_data.text = "???";
				// Range with int bounds excludes the upper bound, so random is 0, 1 or 2, and the
				// check below passes about one time in three.
				random = UnityEngine.Random.Range (0, 3);

				idle_timer++;

				// The clip triggers while the text scroll timer is at 1 or below, so it can fire
				// on several steps while the line is starting.
				if (dialogueBox.scroll_text_timer <= 1)
				{
					cutAnim.SetTrigger ("do_clip_02");
				}

				CamFollowPlayer.ChangeTarget ("cam_point_02");	

				// idle_timer counts FixedUpdate calls spent on segment 2 or 4. After 180 of them,
				// the roll may retrigger the clip, and the count restarts either way.
				if (idle_timer >= idle_timer_total)
				{
					if (random == 1)
					{
						cutAnim.SetTrigger ("do_clip_02");
					}
					idle_timer = 0;
				}
			}
			if (dialogueBox.segment_count == 3 || dialogueBox.segment_count == 5)
			{
				dialogueBox.name_data.text = "Huru";
				CamFollowPlayer.ChangeTarget ("player");
			}
			if (dialogueBox.segment_count == 6)
			{
				dialogueBox.name_data.text = "Olivia Milk";
				CamFollowPlayer.ChangeTarget ("cam_point_02");
			}
			// Once the box closes, CUTSCENE_COMPLETED stays true, so none of the segment handling
			// above runs again.
			if (DialogueBox.DIALOGUE_DISPLAY == false)
			{
				CUTSCENE_COMPLETED = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// DO_CUTSCENE stops a second entry from restarting the dialogue, and a player with no
		// health does not start it.
		if (col.gameObject.tag == "player" && Player.player_health > 0 && DO_CUTSCENE != true) 
		{

			GlobalVars.PLAYER_CONTROLLER = false;
			player.playerAnim.Play (PLAYER_INITIAL_STATE);
			// Only x snaps to the trigger's position; the player keeps their own y.
			player.transform.position = new Vector2(transform.position.x, player.transform.position.y);
			dialogueBox.DisplayDialogue ("cutscene _01");
			DO_CUTSCENE = true;

		}
	}
}
