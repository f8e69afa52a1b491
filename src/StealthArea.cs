/*
 * While the player stands in this trigger, drives the player's stealth animation. If the linked
 * enemy is neutral, not dead and not knocked out, and the player is alive, it raises animator
 * layer 3 and sets do_stealth whenever the player is in a can_attack state. Leaving the trigger,
 * or the enemy dying or being knocked out, clears do_stealth.
 */
using UnityEngine;

public class StealthArea : MonoBehaviour
{
    private Player player;
    private int phase_timer;
    private int phase_timer_total = 10;
    [SerializeField]
    public SentientEnemy enemy;
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "player")
        {
            player = other.gameObject.GetComponent<Player>();

            // Passes when the enemy is neutral, not dead and not knocked out.
            if(!enemy.ENEMY_DEAD && !enemy.ENEMY_KO && enemy.MIND_STATE_NEUTRAL)
            {
                if(Player.PLAYER_ALIVE)
                {
                    if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
                    {

                        player.playerAnim.SetLayerWeight(3, 1);
                        player.playerAnim.SetBool("do_stealth", true);
                    }

                    // Once the takedown animation plays, the layer 3 weight returns to 0 while
                    // do_stealth stays set.
                    if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("take_down_1"))
                    {
                        player.playerAnim.SetLayerWeight(3, 0);
                    }
                }
            }

            else if(enemy.ENEMY_DEAD || enemy.ENEMY_KO)
            {
                player.playerAnim.SetBool("do_stealth", false);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            player = other.gameObject.GetComponent<Player>();
            player.playerAnim.SetBool("do_stealth", false);
        }
    }
}
