/*
 * Triggers an air attack by the owning SentientEnemy while a collider stays inside this trigger.
 * It attacks a living player when the enemy is hostile. It attacks another enemy that is alive and
 * not knocked out when this one is friendly or enemy-versus-enemy and FRIENDLY_ATTACK is set. No
 * animator state is checked, unlike the ranged scripts.
 */
using UnityEngine;

// ADD THIS SCRIPT TO A KIND OF COLLIDER ON THE ENEMY - OR ONTO THE ENEMY ITSELF (FOR A SMALL ENEMY FOR EXAMPLE)
// THIS SCRIPT ALLOWS ENEMIES IN THE AIR TO INITIATE AN AIR ATTACK

public class EnemyAirAttack : MonoBehaviour
{
    private int player_random;

    [SerializeField]
    private SentientEnemy enemy;
    public SentientEnemy otherEnemy;




    void OnTriggerStay2D(Collider2D other)
    {
        // Matches the player tag itself, not player_area.
        if (other.tag == "player")
        {
            if (GlobalVars.PAUSE_HARD == false)
            {
                if (enemy.ENEMY_DEAD == false)
                {
                    if (Player.PLAYER_ALIVE == true)
                    {
                        if (enemy.MIND_STATE_HOSTILE == true)
                        {
                            if (enemy.ENEMY_RESTRICTED == false)
                            {
                                enemy.AttackAir();
                            }
                        }
                    }
                }
            }
        }

        if (other.tag == "enemy")
        {
            // No PAUSE_HARD check is made on this path.
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            if (otherEnemy.ENEMY_KO == false && otherEnemy.ENEMY_DEAD == false)
            {
                if (enemy.MIND_STATE_FRIENDLY == true && enemy.FRIENDLY_ATTACK == true)
                {
                    if (enemy.ENEMY_KO == false && enemy.ENEMY_DEAD == false)
                    {
                        // Both timers are zeroed before the restriction check, so a restricted
                        // enemy still has them reset.
                        enemy.ai_delay_timer = 0;
                        enemy.ai_delay_timer_2 = 0;

                        if (enemy.ENEMY_RESTRICTED == false)
                        {
                            enemy.AttackAir();
                        }
                    }
                }


                else if (enemy.MIND_STATE_ENEMY_VS_ENEMY == true && enemy.FRIENDLY_ATTACK == true)
                {
                    if (enemy.ENEMY_KO == false && enemy.ENEMY_DEAD == false)
                    {
                        enemy.ai_delay_timer = 0;
                        enemy.ai_delay_timer_2 = 0;

                        if (enemy.ENEMY_RESTRICTED == false)
                        {
                            enemy.AttackAir();
                        }
                    }
                }
            }
        }
    }
}
