/*
 * Adds force to a living player on every step that their feet overlap these stairs, as long as
 * they are running, turning or evading.
 */
using UnityEngine;

public class Stairs_L : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "player_feet_area" && Player.PLAYER_ALIVE)
        {
            player = col.gameObject.GetComponentInParent<Player>();
            // Facing right, the push is (700, 200). Facing left, it is (200, 200). So both
            // directions get the same lift and a push to the right, strongest when facing right.
            if (player.facingRight == true)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade"))
                    player.playerRB.AddForce(new Vector2(700, 200));
            }
            else if (player.facingRight == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade"))
                    player.playerRB.AddForce(new Vector2(200, 200));
            }
        }
    }
}
