/*
 * Turns the assigned SentientEnemy while the player, another enemy or an active FireWall stays
 * inside this trigger. TurnEnemy is used only when the Animator is in idle_hostile, stalk,
 * push_wall or a "cover"-tagged state. Against other enemies during a friendly attack it works in
 * two phases. The first contact turns it away if within 100 units and opens a 60-step window. For
 * the rest of that window it is flipped and back-pedals instead. FixedUpdate counts the window
 * down.
 */
using UnityEngine;

public class EnemyTurn : MonoBehaviour
{
    [SerializeField]private SentientEnemy enemy;
    private SentientEnemy otherEnemy;
    private FireWall firewall;
    private float MaxDistance = 100;
    private float distance;
    /// <summary>
    /// Marks the window after a turn-away. 60 steps lasts 1.2 s at the default 0.02 s fixed
    /// timestep.
    /// </summary>
    private bool TURN_ENEMY;
    private int turn_timer;
    private int turn_timer_total = 60;

    private void FixedUpdate()
    {
        if(TURN_ENEMY){
            turn_timer++;
            if(turn_timer >= turn_timer_total){
                turn_timer = 0;
                TURN_ENEMY = false;
            }
        }
    }

    private void OnTriggerStay2D (Collider2D other)
    {
        // The player turns a hostile or friendly enemy that is not attacking and not in
        // enemy-versus-enemy mode. This fires on every step of the overlap while the enemy is in
        // one of the listed states.
        if(other.tag == "player"){
            if(!enemy.FRIENDLY_ATTACK && !enemy.MIND_STATE_ENEMY_VS_ENEMY && !enemy.MIND_STATE_NEUTRAL){
                if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")
                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")
                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover"))
                {
                    enemy.TurnEnemy();
                }
            }
        }

        if(other.tag == "enemy"){
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();
            // Enemy contacts matter only while this enemy is on a friendly attack and the other
            // one is neither dead nor knocked out.
            if(enemy.FRIENDLY_ATTACK && !otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO){
                if(enemy.MIND_STATE_FRIENDLY || enemy.MIND_STATE_ENEMY_VS_ENEMY){
                    if(!enemy.MIND_STATE_NEUTRAL && !TURN_ENEMY && turn_timer == 0){
                        //turn the enemy way from the enemy
                        if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")
                                   || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                                   || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")
                                   || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover"))
                        {
                            distance = Vector2.Distance(enemy.transform.position, otherEnemy.transform.position);
                            if(distance < MaxDistance){
                                enemy.TurnEnemy();
                            }
                            // Set even when the other enemy is 100 units or farther away, so the
                            // window starts whether or not the turn happened.
                            TURN_ENEMY = true;
                        }
                    }else if(!enemy.MIND_STATE_NEUTRAL && TURN_ENEMY){
                        //turn the enemy back
                        if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")
                                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")
                                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover"))
                        {
                            enemy.FlipEnemy();
                            enemy.BackPeddle ();
                        }
                    }
                }
            }
        }else if(other.tag == "enemy_interactive" && enemy.FRIENDLY_ATTACK && !enemy.ENEMY_DEAD && !enemy.ENEMY_KO && !other.GetComponent<FireWall>().DEACTIVATED){
            if(enemy.MIND_STATE_FRIENDLY || enemy.MIND_STATE_ENEMY_VS_ENEMY){
                if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")
                                   || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
                                   || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                {
                    enemy.TurnEnemy();
                }
            }
        }
    }
}
