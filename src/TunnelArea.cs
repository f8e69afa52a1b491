using UnityEngine;

public class TunnelArea : MonoBehaviour {
    //references player
    private Player player;

    //checks if the player's hand area collider is inside a tunnel area (on the same level), so it can switch to crawling animation state
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Player_hand_area") {
            player = other.gameObject.GetComponentInParent<Player>();

            // Run and evade both request a crouch. Evade additionally gets the rolled crawl below.
            if ((player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) || (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade"))) {
                // Health must be above 0, so a dead player is never forced into a crawl.
                if (Player.player_health > 0) {
                    player.PLAYER_CROUCH = true;
                }
            }

            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade")) {
                if (Player.player_health > 0) {
                    player.PLAYER_CROUCH = true;
                    player.crawl_timer = 0f;
                    //this is used to produce a much smoother and slower crawl when the player is "rolling" into a crawl
                    player.playerAnim.Play("crawl_roll", -1, 0.2f);
                }
            }

            // crawl_timer is held at 0 for as long as the hand area stays inside while crawling.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")) {
                if (Player.player_health > 0) {                
                    player.crawl_timer = 0f;
                }
            }
        }

        //this put the player into a crawl state when climbing a tunnel area
        if (other.tag == "player") {
            // This uses GetComponent rather than GetComponentInParent, so the Player must sit on
            // the collider's own object.
            player = other.gameObject.GetComponent<Player>();

            //switches to the CRAWL state when the player is vaulting up on the wrong side of the tunnel
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("vault_up")) {
                player.PLAYER_CROUCH = true;
                player.crawl_timer = 0f;
                // Normalized time 0 restarts crawl_vault from its first frame. Layer -1 plays the
                // first state found with that name.
                player.playerAnim.Play("crawl_vault", -1, 0f);
            }

            //switches to the CRAWL state when the player is climbing the ledge after dropping in the tunnel area
            //this has a few differnet animations and must be checked one by one
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up_2")) {
                player.PLAYER_CROUCH = true;
                player.crawl_timer = 0f;
                player.playerAnim.Play("crawl_climb_up");
            }
        }       
    }
}
