/*
 * Lets a living, left-facing player vault up while their vault area overlaps this trigger, their
 * animation state is tagged as able to air attack, and left and jump are both held.
 */
using UnityEngine;

public class VaultUpRight : MonoBehaviour {
    private GameObject playerInstance;
    private Player player;

    private void Start () {
        playerInstance = GameObject.FindGameObjectWithTag("player");
        player = playerInstance.GetComponent<Player>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "player_vault_area")
        {
            if (!player.facingRight)
            {
                if (Player.PLAYER_ALIVE)
                {
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") && (player.btn_left_active) && (player.btn_jump_active))
                    {
                        // Starts the vault from frame zero and clears the fall timers, so the
                        // vault never counts as a deadly fall.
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
