/*
 * Sets up the player when entering this scene. Awake caches the tagged player and the main camera.
 * Start fades out channel 4, removes player control, flips the player only if facing right, plays
 * the PLAYER_STATE animation and moves the player to PlayPos.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cutscene_Enter_Neon_Heart : MonoBehaviour
{
	private GameObject playerObj;		// Access player to lock movement
	private Player player;

	private GameObject camObj;
	private CamFollowPlayer cam;


	private bool CUTSCENE_COMPLETED;
	private bool DO_SEGMENT;



	[Header("SETUP & BEHAVIOURS")]
	[SerializeField]
	public TextAsset text_asset;

	[SerializeField]
	public string DIALOGUE_STRINGS;

	[SerializeField]
	public string PLAYER_STATE;

	[SerializeField]
	private bool RESPAWN_CUTSCENE;



	[Header("Audio Channels")]
	[SerializeField]
	private AudioSource channel_00;



	[Header("BESPOKE ASSISTANCE/OBJ")]
	[SerializeField]
	private GameObject CAM_TARGET_00;

	[SerializeField]
	private GameObject PlayPos;


	void Awake()
	{
		playerObj = GameObject.FindGameObjectWithTag ("player");
		player = playerObj.GetComponent<Player> ();

		camObj = GameObject.FindGameObjectWithTag ("MainCamera");
		cam = camObj.GetComponent<CamFollowPlayer> ();

	}
		
	void Start ()
	{
		// Prevent background/ambie sounds
		SoundMixer.FADE_OUT_CHANNEL_04 = true;

		GlobalVars.PLAYER_CONTROLLER = false;

		// Awake has already filled player, which is why Start can use it here.
		if (player.facingRight == true) 
		{
			player.FlipPlayer ();
		}
			
		player.playerAnim.Play (PLAYER_STATE);
		// The Vector2 converts to a Vector3 with z set to 0, so PlayPos supplies x and y and the
		// player's depth is reset to 0.
		player.transform.position = new Vector2 (PlayPos.transform.position.x, PlayPos.transform.position.y);
	}
}
