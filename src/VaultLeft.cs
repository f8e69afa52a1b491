/*
 * Looks up the player by tag when the scene starts, then checks each physics step whether the
 * player's grab-hold collider is inside this trigger while the player faces right, is alive and
 * the global let-go flag is off.
 */
using UnityEngine;

public class VaultLeft : MonoBehaviour {
    [SerializeField]
    private GameObject playerInstance;

    private Player player;

    private void Start() {
        playerInstance = GameObject.FindGameObjectWithTag("player");
        player = playerInstance.GetComponent<Player>();
    }

    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "PLAYER_GRAB_A_HOLD") {
            if (player.GetComponent<Player>().facingRight) {
                if (!GlobalVars.LET_GO) {
                    if (Player.PLAYER_ALIVE) {
                    }
                }    
            }
        }
    }
}
