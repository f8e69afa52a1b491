using UnityEngine;

public class VaultUpLeft : MonoBehaviour {
    private GameObject playerInstance;
    private Player player;

    private void Start() {
        // This runs once at Start. An object tagged "player" with a Player component must exist by
        // then.
        playerInstance = GameObject.FindGameObjectWithTag("player");
        player = playerInstance.GetComponent<Player>();
    }

    //these situations are exclusive, meaning that only pushing a wall or jumping forward will allow the player to vault up
    //checks that the player is facing toward the trigger
    //categorizes several situations where the player is allowed to vault up, by then checking for input and animation states
    //the timers are set to 0 to produce a smooth transition to the vault up animation while retaining the momentum of the player, also players cannot die from fall damage when vaulting up
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "player_vault_area") {
            if (player.facingRight) {
                if (Player.PLAYER_ALIVE) {
                    // Right and jump must both be held during the same stay callback.
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall") && (player.btn_right_active) && (player.btn_jump_active)) {
                        // Normalized time 0 restarts vault_up from its first frame even if it is
                        // already playing.
                        player.playerAnim.Play("vault_up", -1, 0f);
                        player.playerFallTimer = 0f;
                        player.playerFallFar = 0f;
                        // Clearing fall time, fall distance and the death flag keeps a long drop
                        // before the vault from killing the player.
                        player.PLAYER_FALL_DEATH = false;
                    }

                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_forward") && (player.btn_right_active) && (player.btn_jump_active)) {
                        player.playerAnim.Play("vault_up", -1, 0f);
                        player.playerFallTimer = 0f;
                        player.playerFallFar = 0f;
                        player.PLAYER_FALL_DEATH = false;
                    }
                }
            }
        }
    }
}
