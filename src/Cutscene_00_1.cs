/*
 * Ends an intro cutscene and hands control back to the player. Awake caches the tagged player and
 * the main camera, and Start locks input. FixedUpdate then polls the public EXIT_CINEMA flag and
 * calls SkipCutscene, which restores the camera, the player's animation, control and ambience
 * before hiding ParentObj.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cutscene_00_1 : MonoBehaviour
{
	[SerializeField]
	private GameObject ParentObj;

	[SerializeField]
	public bool EXIT_CINEMA;

	[SerializeField]
	public bool PLAYER_TELEPATHY;

	[HideInInspector]
	public GameObject CUTSCENE_CAM;

	public CamFollowPlayer regularCam;

	private GameObject PlayerObj;
	private Player player;

	private bool CAN_SKIP;

	// Use this for initialization
	void Awake ()
	{
		PlayerObj = GameObject.FindGameObjectWithTag ("player");
		player = PlayerObj.GetComponentInChildren<Player> ();

		CUTSCENE_CAM = GameObject.FindGameObjectWithTag ("MainCamera");
		regularCam = CUTSCENE_CAM.GetComponent<CamFollowPlayer> ();

	}

	void Start () 
	{
		GlobalVars.PLAYER_CONTROLLER = false;

		// Invoke finds the method by its name, so renaming SkipBtnActive would quietly stop
		// CAN_SKIP from being set after the 3 second delay.
		Invoke ("SkipBtnActive", 3f);
	}

	void FixedUpdate()
	{
		if (EXIT_CINEMA == true)
		{
			SkipCutscene ();
		}
	}

	public void SkipBtnActive()
	{
		CAN_SKIP = true;
	}

	public void SkipCutscene()
	{
		if (PlayerObj != null) 
		{
			regularCam.CamReset ();
			PlayerObj.SetActive (true);
			// Layers 1, 10 and 0 are zeroed before idle plays, so no cutscene layer stays blended
			// over the normal animation.
			player.playerAnim.SetLayerWeight (1, 0f);
			player.playerAnim.SetLayerWeight (10, 0f);
			player.playerAnim.SetLayerWeight (0, 0f);
			player.playerAnim.Play ("idle");

			GlobalVars.PLAYER_CONTROLLER = true;

			SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;

			ParentObj.SetActive (false);
			// Clearing the flag stops FixedUpdate from running the wrap-up again on the next
			// physics step.
			EXIT_CINEMA = false;
		}
	}
}
