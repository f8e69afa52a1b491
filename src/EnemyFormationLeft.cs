/*
 * Coordinates a hostile enemy that stays in this enemy's formation trigger. Based on both enemies'
 * facing and Animator state, it makes the hostile one hoist, jump or evade, or makes it wait by
 * zeroing its ai_delay_timer and setting FRIENDLY_WAIT. Evades are rate-limited by
 * TRY_EVADE_ATEMPT and try_timer: OnTriggerStay2D starts the cooldown and FixedUpdate counts it
 * back to idle. Nothing happens while the game is hard-paused or once Player.player_health is zero
 * or less.
 */
using UnityEngine;

public class EnemyFormationLeft : MonoBehaviour
{
    [SerializeField]
    SentientEnemy enemy;

    public SentientEnemy otherEnemy;

    bool TRY_EVADE_ATEMPT;
    int try_timer;
    int try_timer_total = 300;

    /// <summary>
    /// Counts fixed steps while an evade attempt is active; at 300 the flag and timer reset, which
    /// is about 6 seconds at Unity's default 0.02 s fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (TRY_EVADE_ATEMPT)
        {
            try_timer++;
            if (try_timer >= try_timer_total)
            {
                TRY_EVADE_ATEMPT = false;
                try_timer = 0;
            }
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.tag == "enemy")
        {
            // otherEnemy is reassigned on each call, so it refers to the collider currently being
            // handled.
            otherEnemy = col.gameObject.GetComponent<SentientEnemy>();

            if (!otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO && otherEnemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD && Player.player_health > 0)
            {
                if (enemy.facingLeft)
                {
                    if (!enemy.ENEMY_DEAD && !enemy.ENEMY_KO)
                    {
                        if (otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
                        {
                            if (otherEnemy.facingLeft)
                            {
                                // When this enemy is already evaded, the hostile climbs over with
                                // Hoist rather than evading again.
                                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded"))
                                {
                                    if (!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                                    {
                                        otherEnemy.Hoist();
                                    }
                                }
                                else if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("dodge") && try_timer == 0)
                                {
                                    if (!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                                    {
                                        otherEnemy.Evade();
                                        TRY_EVADE_ATEMPT = true;
                                    }
                                }
                                else if (!otherEnemy.FRIENDLY_WAIT && !enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                                {
                                    otherEnemy.ai_delay_timer = 0;
                                    otherEnemy.FRIENDLY_WAIT = true;
                                }
                            }

                            // This is a separate if rather than an else, so in one step the
                            // hostile can both Jump and be told to wait.
                            if (!otherEnemy.facingLeft)
                            {
                                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded"))
                                {
                                    otherEnemy.Jump();
                                }

                                if (!otherEnemy.FRIENDLY_WAIT && !enemy.FRIENDLY_WAIT_HERE && !enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                                {
                                    otherEnemy.ai_delay_timer = 0;
                                    otherEnemy.FRIENDLY_WAIT = true;
                                }
                            }
                        }
                    }
                }
                else if (!enemy.facingLeft && !enemy.ENEMY_DEAD && !enemy.ENEMY_KO)
                {
                    // When this enemy faces right, no Hoist or Jump is tried; the hostile can only
                    // be told to wait or to evade.
                    if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
                    {
                        if (otherEnemy.facingLeft && !otherEnemy.FRIENDLY_WAIT && !enemy.FRIENDLY_WAIT_HERE && !enemy.FRIENDLY_WAIT_HERE && !col.gameObject.GetComponent<SentientEnemy>().FRIENDLY_WAIT_HERE)
                        {
                            otherEnemy.ai_delay_timer = 0;
                            otherEnemy.FRIENDLY_WAIT = true;
                        }

                        // Here the flag is set before the push_wall check, so the cooldown starts
                        // even when Evade is skipped; the left-facing branch starts it only when
                        // Evade is called.
                        if (!otherEnemy.facingLeft && try_timer == 0)
                        {
                            TRY_EVADE_ATEMPT = true;
                            if (!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                            {
                                otherEnemy.Evade();
                            }
                        }
                    }
                }
            }
        }
    }
}
