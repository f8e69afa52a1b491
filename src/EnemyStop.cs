/*
 * Halts stalking enemies when a body stays inside this trigger, by clearing the Animator's
 * do_stalk bool and playing idle_hostile.
 */
using UnityEngine;

public class EnemyStop : MonoBehaviour
{
    [SerializeField]private SentientEnemy enemy;
    private void Start()
    {
    }

    private void OnTriggerStay2D (Collider2D other)
    {
        if(other.tag == "player"){
            // Hostile or friendly enemies that are not on a friendly attack stop stalking while
            // the player is inside. do_stalk is cleared as well, so the parameter no longer reads
            // true after the forced state change.
            if(enemy.GetComponent<SentientEnemy>().MIND_STATE_HOSTILE && !enemy.FRIENDLY_ATTACK || (enemy.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY && !enemy.FRIENDLY_ATTACK)){
                if(enemy.GetComponent<SentientEnemy>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk")){
                    enemy.GetComponent<SentientEnemy>().enemyAnim.SetBool("do_stalk", false);
                    enemy.GetComponent<SentientEnemy>().enemyAnim.Play("idle_hostile");
                }
            }
        }

        // Here the other enemy is halted, not this one. A friendly attacker that is itself
        // stalking and is not dead or knocked out freezes neutral or hostile enemies it overlaps.
        if(other.tag == "enemy" && enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK){
            if(other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL || other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_HOSTILE){
                    if(enemy.GetComponent<SentientEnemy>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk") && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD){
                        other.gameObject.GetComponent<SentientEnemy>().enemyAnim.SetBool("do_stalk", false);
                        other.gameObject.GetComponent<SentientEnemy>().enemyAnim.Play("idle_hostile");
                }
            }
        }

    }
}
