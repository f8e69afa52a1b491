/*
 * Handles an enemy's ranged and airborne attacks from a trigger, firing on each physics step that
 * the player's area or another enemy overlaps it. The enemy's Animator state picks the attack:
 * idle_hostile or stalk gives AttackProjectile, fall_hostile or jump gives AttackAir, and
 * ENEMY_RESTRICTED blocks both. Against other enemies, the friendly and enemy-vs-enemy mind states
 * decide which targets count, and each attack zeroes ai_delay_timer_2.
 */
using UnityEngine;

public class EnemyAttackFar : MonoBehaviour
{
    int player_random;
    int random_attack;

    [SerializeField]
    SentientEnemy enemy;
    public SentientEnemy otherEnemy;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_area" && !GlobalVars.PAUSE_HARD && !enemy.ENEMY_DEAD && Player.PLAYER_ALIVE && enemy.MIND_STATE_HOSTILE)
        {
            // These are the ground attack states; the ranged attack is requested on every step the
            // enemy stays in one of them without being restricted.
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk"))
            {
                if (!enemy.ENEMY_RESTRICTED) { enemy.AttackProjectile(); }
            }
            if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("fall_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump"))
            {
                if (!enemy.ENEMY_RESTRICTED)
                {
                    enemy.AttackAir();
                }
            }
        }

        if (other.tag == "enemy")
        {
            // This field is overwritten on every stay call, so with several enemies in the trigger
            // it holds whichever was reported last.
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            if (!GlobalVars.PAUSE_HARD)
            {
                // Friendly attackers need FRIENDLY_ATTACK and a target that is neither KO, dead
                // nor friendly.
                if (!enemy.ENEMY_DEAD && enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK && !otherEnemy.ENEMY_KO && !otherEnemy.ENEMY_DEAD && !otherEnemy.MIND_STATE_FRIENDLY)
                {
                    if (otherEnemy.MIND_STATE_HOSTILE || otherEnemy.MIND_STATE_NEUTRAL || otherEnemy.MIND_STATE_ENEMY_VS_ENEMY)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk"))
                        {
                            if (!enemy.ENEMY_RESTRICTED) { enemy.AttackProjectile(); enemy.ai_delay_timer_2 = 0; }
                        }

                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("fall_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump"))
                        {
                            if (!enemy.ENEMY_RESTRICTED) { enemy.AttackAir(); enemy.ai_delay_timer_2 = 0; }
                        }
                    }
                }

                // Enemy-vs-enemy attackers need no FRIENDLY_ATTACK flag, and they may target other
                // enemy-vs-enemy enemies as well as friendly ones.
                if (!enemy.ENEMY_DEAD && enemy.MIND_STATE_ENEMY_VS_ENEMY && !otherEnemy.ENEMY_KO && !otherEnemy.ENEMY_DEAD)
                {
                    if (otherEnemy.MIND_STATE_FRIENDLY || otherEnemy.MIND_STATE_ENEMY_VS_ENEMY)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk"))
                        {
                            if (!enemy.ENEMY_RESTRICTED) { enemy.AttackProjectile(); enemy.ai_delay_timer_2 = 0; }
                        }

                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("fall_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump"))
                        {
                            if (!enemy.ENEMY_RESTRICTED) { enemy.AttackAir(); enemy.ai_delay_timer_2 = 0; }
                        }
                    }
                }
            }
        }
    }
}
