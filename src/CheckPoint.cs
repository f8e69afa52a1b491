using UnityEngine;

/// <summary>
/// Records the player's respawn point when the player touches an active checkpoint.
/// </summary>
public class CheckPoint : MonoBehaviour {
	[HideInInspector] Player player;
	[Header("SET WHETHER OR NOT checkpoint is active")]
	[SerializeField] public bool ACTIVE; // FALSE - there is no checkpoint TRUE- theres a checkpoint
	[Header("Last chreckpoint touched ")]
	[SerializeField] public int chkpnt_currently_touched;
	[Header("SET VALUE TO DETRIMEN WHICH CHECKPOINT TO START AT")]
	[SerializeField] public string CHECK_POINT_LOCATION; // set value to 'random' to pick a random chack pount 
	[SerializeField] public bool CHECK_POINT_REACHED; // this helps to spawn crystals etcc...
	// Use this for initialization
	void Start () {
		
	}

	void OnTriggerEnter2D(Collider2D other){

		// Inactive checkpoints ignore the player entirely.
		if(other.gameObject.tag == "player" && ACTIVE == true){
		player = other.GetComponent<Player>();
			// Only x and y are stored; the Player component must be on the same collider object
			// that carries the "player" tag.
			player.playerPosX = new Vector2(transform.position.x, transform.position.y);	
			CHECK_POINT_REACHED = true;

		}
	}

}
