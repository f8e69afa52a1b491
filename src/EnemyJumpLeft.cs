/*
 * Reacts once each time an enemy collider enters this trigger. A non-neutral enemy facing left
 * jumps if it is stalking, or is stopped if it is back-pedalling. A friendly enemy that is backing
 * up or idling is pushed to the right and counts a failed pass. After enough failures it is turned
 * around into a slow back-pedal. Two such turn-arounds start a cooldown counted in FixedUpdate.
 * During the cooldown, slow back-pedalling enemies are switched back to normal back-pedalling
 * instead of being turned.
 */
using UnityEngine;

public class EnemyJumpLeft : MonoBehaviour
{
    /// <summary>
    /// While true, the trigger is in its 140-step cooldown and does not turn back-pedalling enemies
    /// around.
    /// </summary>
    private bool MOVE_OUT_WAY;
    private int move_out_way_timer;
    /// <summary>
    /// Counts turn-arounds made by this trigger. These counters belong to the trigger, not to an
    /// enemy, so turns by different enemies add to the same count.
    /// </summary>
    private int do_something_else;
    private int move_out_way_timer_total = 140;
    private int Atempts = 2;

    /// <summary>
    /// Counts the cooldown in physics steps. At Unity's default 0.02 s fixed timestep, 140 steps
    /// lasts 2.8 s.
    /// </summary>
    private void FixedUpdate()
    {
        if(MOVE_OUT_WAY){
            move_out_way_timer++;
            if(move_out_way_timer >= move_out_way_timer_total){
                move_out_way_timer = 0;
                MOVE_OUT_WAY = false;
            }
        }
    }

    /// <summary>
    /// Runs once per entry, so each rule below fires once each time an enemy collider crosses into
    /// the trigger, not continuously.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "enemy" && !GlobalVars.PAUSE_HARD)
        {
            if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD
                 && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL
                  && other.gameObject.GetComponent<SentientEnemy>().facingLeft)
            {
                // A stalking enemy jumps, and a back-pedalling one is stopped into idle_hostile.
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk"))
                {
                    other.gameObject.GetComponent<SentientEnemy>().Jump();
                }
                else if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle"))
                {
                    other.gameObject.GetComponent<Animator>().Play("idle_hostile");
                }
            }

            if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO 
                && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY)
            {
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")
                || other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
                {
                    // Pushes the enemy with +600 on x and its own gravityScale as the y component,
                    // then raises its ENEMY_TRY_SOMETHING_NEW tally by one.
                    other.gameObject.GetComponent<SentientEnemy>().enemyRB.AddForce(new Vector2(600, other.gameObject.GetComponent<SentientEnemy>().enemyRB.gravityScale));
                    other.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                }

                if(!MOVE_OUT_WAY){
                    // The tally compared here already includes the increment made just above. For
                    // example, with a total of 3, the third qualifying entry triggers the turn.
                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")
                    && other.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW >= other.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL
                    && other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY)
                    {
                        other.gameObject.GetComponent<SentientEnemy>().FlipEnemy();
                        other.gameObject.GetComponent<Animator>().Play("back_peddle_slow");
                        other.gameObject.GetComponent<SentientEnemy>().enemyRB.AddForce(new Vector2(0, other.gameObject.GetComponent<SentientEnemy>().enemyRB.gravityScale));
                        other.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW = 0;
                        do_something_else += 1;
                        Debug.Log("do_something_else" + do_something_else);
                        // With Atempts at 2, the first turn leaves the count at 1. The second
                        // brings it to 2, which resets it to 0 and starts the cooldown.
                        if (do_something_else >= Atempts)
                        {
                            do_something_else = 0;
                            MOVE_OUT_WAY = true;
                        }
                        // Returning skips the cooldown block below, so a turn and its reversal
                        // never happen on the same entry.
                        return;
                    }
                }

                if(MOVE_OUT_WAY){//backpeddle slow
                    // During the cooldown, an enemy entering in back_peddle_slow is switched back
                    // to normal back_peddle and given the same upward-only force.
                    if(other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle_slow") && move_out_way_timer >= 0){
                        other.gameObject.GetComponent<Animator>().Play("back_peddle");
                        other.gameObject.GetComponent<SentientEnemy>().enemyRB.AddForce(new Vector2(0, other.gameObject.GetComponent<SentientEnemy>().enemyRB.gravityScale));
                    }
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
    }
}
