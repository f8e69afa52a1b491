/*
 * Acts as a barrier on one side of an enemy. While the enemy is neutral or hostile, it shoves the
 * player's area sideways for as long as it stays inside; while the enemy is friendly, it pushes
 * other friendly enemies along. The push direction follows the enemy's facing, and Start makes the
 * barrier ignore the enemy's own collider.
 */
using UnityEngine;

public class EnemyBarrierLeft : MonoBehaviour
{
    [SerializeField]
    SentientEnemy enemy;

    [HideInInspector]
    GameObject playerObj;
    [HideInInspector]
    Player player;

    [SerializeField]
    public Collider2D enemyCollider;

    SentientEnemy otherEnemy;

    void Awake()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void Start()
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemy.GetComponent<Collider2D>());
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (enemy.MIND_STATE_NEUTRAL || enemy.MIND_STATE_HOSTILE)
        {
            if (other.gameObject.tag == "player_area")
            {
                // Zeroing velocity first keeps the push from building up between steps; facing
                // left sends the player toward negative x.
                if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") && Player.PLAYER_ALIVE) { player.playerRB.velocity = new Vector2(0, 0); if (enemy.facingLeft) { player.playerRB.AddForce(new Vector2(-680, -player.gravity_total)); } else { player.playerRB.AddForce(new Vector2(690, -player.gravity_total)); } }
            }
        }

        if (enemy.MIND_STATE_FRIENDLY && other.gameObject.tag == "enemy" && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD)
        {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            // A || (A && B) equals A, so only the other enemy's friendly flag matters here.
            if (otherEnemy.MIND_STATE_FRIENDLY || otherEnemy.MIND_STATE_FRIENDLY && otherEnemy.MIND_STATE_ENEMY_VS_ENEMY)
            {
                if (enemy.facingLeft)
                {
                    if (!enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                    {
                        // The y component is the other body's gravityScale value, applied as a
                        // force.
                        otherEnemy.enemyRB.AddForce(new Vector2(-80, otherEnemy.enemyRB.gravityScale));
                    }
                }
                else
                {
                    if (!enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                    {
                        otherEnemy.enemyRB.AddForce(new Vector2(80, otherEnemy.enemyRB.gravityScale));
                    }
                }
            }          
        }
    }
}
