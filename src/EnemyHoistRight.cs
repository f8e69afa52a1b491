/*
 * Applies the same rules as EnemyHoistLeft with facing reversed, to enemies and the player that
 * stay inside this trigger. A non-neutral enemy facing left that is stalking or evading hoists if
 * ENEMY_CAN_HOIST is set, and otherwise pushes against the wall. A friendly or restricted enemy
 * facing right that is back-pedalling is flipped and keeps back-pedalling. A player facing left
 * early in stance_attack_one or fatter_cut is forced into mind_bond_exit.
 */
using UnityEngine;


public class EnemyHoistRight : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "enemy"){
            enemy = other.gameObject.GetComponent<SentientEnemy>();
            // Nothing happens while the game is hard-paused, or to enemies that are dead, knocked
            // out or neutral.
            if(!GlobalVars.PAUSE_HARD && !enemy.ENEMY_DEAD && !enemy.ENEMY_KO && !enemy.MIND_STATE_NEUTRAL){
                if(enemy.facingLeft){
                    if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                        || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("evade")){
                        if(!enemy.FRIENDLY_WAIT && !enemy.ENEMY_RESTRICTED){
                            // PushWall is skipped while push_wall is already playing, so the
                            // animation is not restarted on each step of the overlap.
                            if (enemy.ENEMY_CAN_HOIST) {enemy.Hoist();}else if(!enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){enemy.PushWall();}
                        }
                    }
                }else if(other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY || other.gameObject.GetComponent<SentientEnemy>().ENEMY_RESTRICTED){
                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")) 
                    {
                        other.gameObject.GetComponent<SentientEnemy>().FlipEnemy();
                        other.gameObject.GetComponent<SentientEnemy>().BackPeddle ();
                    }
                }
            }
        }

        if(other.tag == "player"){
            player = other.gameObject.GetComponent<Player>();
            if (!player.facingRight) {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one")
                        || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fatter_cut")) {
                    // Only the first 40% of the attack clip is interrupted. A later part of the
                    // swing plays out normally.
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.4) {
                        player.playerAnim.Play("mind_bond_exit");
                    }
                }
            }
        }
    }
}
