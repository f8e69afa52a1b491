/*
 * Redirects enemies and the player that stay inside this trigger, depending on which way they
 * face. A non-neutral enemy facing right that is stalking or evading climbs with Hoist when
 * ENEMY_CAN_HOIST is set, and otherwise pushes against the wall. A friendly or restricted enemy
 * facing left that is back-pedalling is flipped and sent back-pedalling the other way. A player
 * facing right early in one of two attacks is forced into mind_bond_exit.
 */
using UnityEngine;


public class EnemyHoistLeft : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "enemy"){
            enemy = other.gameObject.GetComponent<SentientEnemy>();
            if(!GlobalVars.PAUSE_HARD && !enemy.ENEMY_DEAD && !enemy.ENEMY_KO && !enemy.MIND_STATE_NEUTRAL){
                if(!enemy.facingLeft){
                    if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                        || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("evade")){
                        // Enemies waiting on a neighbour, or marked ENEMY_RESTRICTED, keep their
                        // current action.
                        if(!enemy.FRIENDLY_WAIT && !enemy.ENEMY_RESTRICTED){
                            // PushWall is not called again while push_wall is already playing, so
                            // that animation is not restarted on every physics step.
                            if (enemy.ENEMY_CAN_HOIST) {enemy.Hoist();}else if(!enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){enemy.PushWall();}
                        }
                    }
                }else if(enemy.MIND_STATE_FRIENDLY || enemy.ENEMY_RESTRICTED){
                    if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("back_peddle"))
                    {
                        enemy.FlipEnemy();
                        enemy.BackPeddle ();
                    }
                }
            }
        }

        if(other.tag == "player"){
            player = other.gameObject.GetComponent<Player>();
            if (player.facingRight) {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one")
                        || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fatter_cut")) {
                    // normalizedTime counts loops of the current state, so 0.4 means the first 40%
                    // of the clip. For example, a 1 s attack is cut off only during its first 0.4
                    // s.
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.4) {
                        player.playerAnim.Play("mind_bond_exit");
                    }
                }
            }
        }
    }
}
