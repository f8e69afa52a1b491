/*
 * Mirror of EnemyJumpLeft for enemies facing right, run once each time an enemy collider enters
 * this trigger. A non-neutral enemy facing right jumps if stalking, or stops if back-pedalling. A
 * friendly enemy backing up or idling is pushed left with -600 on x and counts a failed pass. Once
 * enough failures build up it is turned into a slow back-pedal, and every second turn starts a
 * 140-step cooldown counted in FixedUpdate.
 */
using UnityEngine;


public class EnemyJumpRight : MonoBehaviour
{
    /// <summary>
    /// Cooldown flag and counters are held by the trigger itself, so every enemy passing through
    /// shares them.
    /// </summary>
    private bool MOVE_OUT_WAY;
    private int move_out_way_timer;
    private int do_something_else;
    private int move_out_way_timer_total = 140;
    private int Atempts = 2;

    /// <summary>
    /// Advances the cooldown one physics step at a time and clears it after 140 steps, which is 2.8
    /// s at the default 0.02 s fixed timestep.
    /// </summary>
    private void FixedUpdate()
    {
        if (MOVE_OUT_WAY)
        {
            move_out_way_timer++;
            if (move_out_way_timer >= move_out_way_timer_total)
            {
                move_out_way_timer = 0;
                MOVE_OUT_WAY = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "enemy" && !GlobalVars.PAUSE_HARD)
        {
            // Unlike the left-hand trigger, this branch needs the enemy not to be facing left.
            if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD 
                 && !other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL
                 && !other.gameObject.GetComponent<SentientEnemy>().facingLeft)
            {
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk"))
                {
                    other.gameObject.GetComponent<SentientEnemy>().Jump();
                }
                else if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle"))
                {
                    other.gameObject.GetComponent<Animator>().Play("idle_hostile");
                }
            }

            if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD 
                && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY)
            {
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")
                || other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
                {
                    // Negative x pushes the friendly enemy left. The y component is the enemy's
                    // gravityScale, not a fixed value.
                    other.gameObject.GetComponent<SentientEnemy>().enemyRB.AddForce(new Vector2(-600, other.gameObject.GetComponent<SentientEnemy>().enemyRB.gravityScale));
                    other.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                }
            }

            // These two blocks sit outside the friendly check above. The turn still requires
            // MIND_STATE_FRIENDLY, but the cooldown switch below applies to any tagged enemy that
            // enters.
            if (!MOVE_OUT_WAY)
            {
                // The tally was just increased in the block above, so reaching
                // ENEMY_TRY_SOMETHING_NEW_TOTAL can happen on the same entry that added the last
                // count.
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
                    // Two turns, counted across all enemies, reset the count to 0 and start the
                    // cooldown.
                    if (do_something_else >= Atempts)
                    {
                        do_something_else = 0;
                        MOVE_OUT_WAY = true;
                    }
                    // Leaves before the cooldown block so the newly started slow back-pedal is not
                    // switched back at once.
                    return;
                }
            }

            if (MOVE_OUT_WAY)
            {//backpeddle slow
                // During the cooldown, a slow back-pedalling enemy entering again goes back to
                // full back_peddle.
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle_slow") && move_out_way_timer >= 0)
                {
                    other.gameObject.GetComponent<Animator>().Play("back_peddle");
                    other.gameObject.GetComponent<SentientEnemy>().enemyRB.AddForce(new Vector2(0, other.gameObject.GetComponent<SentientEnemy>().enemyRB.gravityScale));
                }
            }
        }
    }
}
