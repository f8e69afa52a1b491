/*
 * Makes enemies inside this trigger play hurt_nightmare. An enemy must be alive, not knocked out,
 * have IS_EVIL below 3, be neutral or hostile, and be in a base state tagged can_attack, and the
 * game must not be hard-paused.
 */
using UnityEngine;


public class Nightmare : MonoBehaviour
{
    private SentientEnemy otherEnemy;



    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "enemy")
        {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            // IS_EVIL 2 qualifies; 3 does not.
            if (otherEnemy.ENEMY_DEAD == false && otherEnemy.ENEMY_KO == false && otherEnemy.IS_EVIL < 3 
                && GlobalVars.PAUSE_HARD == false)
            {
                if (otherEnemy.MIND_STATE_NEUTRAL == true || otherEnemy.MIND_STATE_HOSTILE == true)
                {
                    if (otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
                    {
                        otherEnemy.enemyAnim.Play("hurt_nightmare");
                        Debug.Log("NIGHT MARE SPREADS!!!!!!!");
                    }
                }
            }
        }
    }
}
