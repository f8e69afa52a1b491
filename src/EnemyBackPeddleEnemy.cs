/*
 * Advances the ENEMY_TRY_SOMETHING_NEW counter of another friendly enemy that stays in this
 * friendly enemy's trigger while idling in idle_hostile. Each physics step adds one, and the
 * counter wraps to 0 on reaching ENEMY_TRY_SOMETHING_NEW_TOTAL, so it cycles from 0 up to TOTAL
 * minus 1.
 */
using UnityEngine;

public class EnemyBackPeddleEnemy : MonoBehaviour
{
    [SerializeField]
    SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D col)
    {
        // Both enemies must be friendly, the other neither dead nor KO, and the game not
        // hard-paused; the other collider needs a SentientEnemy component.
        if (col.tag == "enemy" && enemy.MIND_STATE_FRIENDLY && !col.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD && !col.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !GlobalVars.PAUSE_HARD && col.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY)
        {
            if (enemy.facingLeft)
            {
                // Both arms of this test run the same update, so within the left-facing branch the
                // other enemy's facing makes no difference.
                if (col.gameObject.GetComponent<SentientEnemy>().facingLeft)
                {
                    // Left-facing enemies only advance a counter that is already below TOTAL; with
                    // TOTAL 3 the values go 0, 1, 2, then 3 is reset to 0.
                    if (col.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") && col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW < col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                    {
                        col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                        if (col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW >= col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                        {
                            col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW = 0;
                        }
                    }
                }
                else
                {
                    if (col.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") && col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW < col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                    {
                        col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                        if (col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW >= col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                        {
                            col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW = 0;
                        }
                    }
                }
            }
            else if (!enemy.facingLeft)
            {
                if (col.gameObject.GetComponent<SentientEnemy>().facingLeft)
                {
                    if (col.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
                    {
                        col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                        if (col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW >= col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                        {
                            col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW = 0;
                        }
                    }
                }
                else
                {
                    if (col.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
                    {
                        // If TOTAL is 0 or below, each step takes the counter to 1 and straight
                        // back to 0.
                        col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW += 1;
                        if(col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW >= col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW_TOTAL)
                        {
                            col.gameObject.GetComponent<SentientEnemy>().ENEMY_TRY_SOMETHING_NEW = 0;
                        }
                    }
                }
            }
        }
    }
}
