/*
 * When a collider tagged enemy enters this trigger, a SentientEnemy that is alive, not knocked out
 * and in the neutral mind state is switched over through Alerted.
 */
using UnityEngine;

public class AlertAnEnemy : MonoBehaviour
{
    SentientEnemy enemy;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "enemy")
        {
            enemy = other.gameObject.GetComponent<SentientEnemy>();

            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false)
            {
                if (enemy.MIND_STATE_NEUTRAL == true)
                {
                    enemy.Alerted();
                }
            }
        }
    }
}
