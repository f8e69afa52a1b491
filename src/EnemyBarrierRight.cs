/*
 * Mirrors the left barrier on the enemy's other side. With the enemy neutral or hostile, a staying
 * player area is stopped and pushed sideways; with the enemy friendly, other friendly enemies are
 * pushed. The x signs are the reverse of the left barrier's, so facing left pushes toward positive
 * x. Start stops the barrier from colliding with its own enemy.
 */
using UnityEngine;

public class EnemyBarrierRight : MonoBehaviour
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

    void Awake ()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void Start ()
    {
        Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemy.GetComponent<Collider2D>());
    }

    void OnTriggerStay2D(Collider2D other)
    {

        if (enemy.MIND_STATE_NEUTRAL || enemy.MIND_STATE_HOSTILE)
        {
            if (other.gameObject.tag == "player_area")
            {
                // Velocity is reset each step before the force is added, and -gravity_total is
                // used as the vertical part of the push.
                if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") && Player.PLAYER_ALIVE) { player.playerRB.velocity = new Vector2(0, 0); if (enemy.facingLeft) { player.playerRB.AddForce(new Vector2(680, -player.gravity_total)); } else { player.playerRB.AddForce(new Vector2(-690, -player.gravity_total)); } }
            }
        }

        if (enemy.MIND_STATE_FRIENDLY && other.gameObject.tag == "enemy" && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD)
        {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            // The second clause cannot add a case, since it already requires MIND_STATE_FRIENDLY.
            if (otherEnemy.MIND_STATE_FRIENDLY || otherEnemy.MIND_STATE_FRIENDLY && otherEnemy.MIND_STATE_ENEMY_VS_ENEMY)
            {
                if (enemy.facingLeft)
                {
                    if (!enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                    {
                        otherEnemy.enemyRB.AddForce(new Vector2(80, otherEnemy.enemyRB.gravityScale));
                    }
                }
                else
                {
                    if (!enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE)
                    {
                        otherEnemy.enemyRB.AddForce(new Vector2(-80, otherEnemy.enemyRB.gravityScale));
                    }
                }
            }
        }
    }
}
