/*
 * Runs on each physics step that this enemy's attack trigger overlaps something. A hostile enemy
 * touching the player area runs its takedown. A friendly or enemy-vs-enemy enemy touching another
 * enemy's body hurts that enemy if it is neutral or hostile.
 */
using UnityEngine;

public class AttackCollisions : MonoBehaviour
{

    [SerializeField] SentientEnemy enemy;
    SentientEnemy otherEnemyParent;

    void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "player_area" && GlobalVars.PAUSE_HARD == false && Player.PLAYER_ALIVE == true && enemy.MIND_STATE_HOSTILE == true)
        {
            enemy.EnemyTakeDownOne(); //BODY COLLIDER

        }

        if (other.gameObject.tag == "enemy_body") //refer to enemy stats
        {
            // The lookup starts on the touched object and then searches its parents, so the body
            // collider can sit on a child of the enemy.
            otherEnemyParent = other.gameObject.GetComponentInParent<SentientEnemy>();

            if (enemy.MIND_STATE_FRIENDLY == true)
            {
                if (otherEnemyParent.MIND_STATE_NEUTRAL == true || otherEnemyParent.MIND_STATE_HOSTILE == true)
                {
                    otherEnemyParent.EnemyVsEnemy();
                    otherEnemyParent.EnemyHurtHeavy();


                }
            }

            if (enemy.MIND_STATE_ENEMY_VS_ENEMY == true)
            {
                if (otherEnemyParent.MIND_STATE_NEUTRAL == true || otherEnemyParent.MIND_STATE_HOSTILE == true)
                {
                    otherEnemyParent.EnemyHurtHeavy();
                    otherEnemyParent.EnemyVsEnemy();
                }
            }
        }

    }
}
