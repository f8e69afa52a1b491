/*
 * Starts a low ranged attack by the owning SentientEnemy through AimAndShootLow while a collider
 * remains in this trigger. With player_area, a hostile enemy shoots at a living player. With
 * enemy, a friendly enemy with FRIENDLY_ATTACK shoots at a non-friendly target, and an
 * enemy-versus-enemy one shoots at friendly or enemy-versus-enemy targets. All paths need no hard
 * pause, a living shooter, a base state named idle_hostile, stalk or push_wall, and layer 3 tagged
 * not_aiming.
 */
using UnityEngine;

// ADD THIS SCRIPT TO A KIND OF COLLIDER ON THE ENEMY - OR ONTO THE ENEMY ITSELF (FOR A SMALL ENEMY FOR EXAMPLE)
// THIS SCRIPT ALLOWS RANGED ENEMIES TO INITIATE THEIR RANGED ATTACK



public class EnemyAimAndShootLow : MonoBehaviour
{
    private int player_random;
    private int random_attack;

    [SerializeField]
    private SentientEnemy enemy;
    /// <summary>
    /// Holds the SentientEnemy of the latest enemy-tagged collider processed.
    /// </summary>
    public SentientEnemy otherEnemy;



    /// <summary>
    /// Invoked per overlapping collider each physics step; the layer 3 not_aiming tag controls
    /// whether a call can fire.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_area")
        {
            if (GlobalVars.PAUSE_HARD == false)
            {
                if (enemy.ENEMY_DEAD == false)
                {
                    if (Player.PLAYER_ALIVE == true)
                    {
                        // Shots at the player ignore ENEMY_RESTRICTED and do not touch
                        // ai_delay_timer_2.
                        if (enemy.MIND_STATE_HOSTILE == true)
                        {
                            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                            {
                                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(3).IsTag("not_aiming"))
                                {
                                    enemy.AimAndShootLow();
                                }
                            }
                        }
                    }
                }
            }
        }

        if (other.tag == "enemy")
        {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            if (GlobalVars.PAUSE_HARD == false)
            {
                if (enemy.ENEMY_DEAD == false)
                {
                    if (enemy.MIND_STATE_FRIENDLY == true)
                    {
                        // Requires FRIENDLY_ATTACK, and a target that is hostile, neutral or
                        // enemy-versus-enemy rather than friendly.
                        if (enemy.FRIENDLY_ATTACK == true)
                        {
                            if (otherEnemy.ENEMY_KO == false && otherEnemy.ENEMY_DEAD == false)
                            {
                                if (otherEnemy.MIND_STATE_FRIENDLY == false)
                                {
                                    if (otherEnemy.MIND_STATE_HOSTILE == true || otherEnemy.MIND_STATE_NEUTRAL == true || otherEnemy.MIND_STATE_ENEMY_VS_ENEMY == true)
                                    {
                                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                                        {
                                            if (enemy.ENEMY_RESTRICTED == false)
                                            {
                                                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(3).IsTag("not_aiming"))
                                                {
                                                    enemy.AimAndShootLow();
                                                    // Zeroed after each shot aimed at another enemy.
                                                    enemy.ai_delay_timer_2 = 0;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }



            // Not an else branch: this block is tested on the same call as the one above.
            if (GlobalVars.PAUSE_HARD == false)
            {
                if (enemy.ENEMY_DEAD == false)
                {
                    if (enemy.MIND_STATE_ENEMY_VS_ENEMY == true)
                    {
                        if (otherEnemy.ENEMY_KO == false && otherEnemy.ENEMY_DEAD == false)
                        {
                            // Only friendly or enemy-versus-enemy targets qualify here.
                            if (otherEnemy.MIND_STATE_FRIENDLY == true || otherEnemy.MIND_STATE_ENEMY_VS_ENEMY == true)
                            {

                                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                                {
                                    if (enemy.ENEMY_RESTRICTED == false)
                                    {
                                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(3).IsTag("not_aiming"))
                                        {
                                            enemy.AimAndShootLow();
                                            enemy.ai_delay_timer_2 = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
