/*
 * Adds force to a living player on every step that their feet overlap these stairs, while they are
 * in run, run_turn or evade or in a state tagged run_exit.
 */
using UnityEngine;

public class Stairs_R : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "player_feet_area" && Player.PLAYER_ALIVE)
        {
            player = col.gameObject.GetComponentInParent<Player>();
            // Both facing branches add the same force, (-700, 200), so the player is pushed left
            // and up whichever way they face.
            if (player.facingRight == true)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")|| player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("run_exit"))
                    player.playerRB.AddForce(new Vector2(-700, 200));
            }
            else if (player.facingRight == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("run_exit"))
                    player.playerRB.AddForce(new Vector2(-700, 200));
            }
        }
    }
}
