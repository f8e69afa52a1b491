/*
 * Makes a non-neutral enemy step out of the player's way. When the player's collider enters this
 * trigger while the enemy stalks, or while a friendly enemy idles and the player can attack, it
 * schedules GetOutOfPlayersWay, which flips the enemy and back-pedals it once. Leaving the trigger
 * cancels a call that is still pending.
 */
using UnityEngine;

public class EnemyBackPeddle : MonoBehaviour
{
    [HideInInspector]
    GameObject playerObj;
    [HideInInspector]
    Player player;

    [SerializeField]
    SentientEnemy enemy;

    bool DO_SOMETHING_ELSE;
    int do_something_else_timer;
    int do_something_else_timer_total;
    
    int Atempt = 2;

    void Awake ()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player" && !GlobalVars.PAUSE_HARD && !enemy.ENEMY_DEAD && !enemy.ENEMY_KO && !enemy.MIND_STATE_NEUTRAL)
        {
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && enemy.MIND_STATE_FRIENDLY && !enemy.FRIENDLY_ATTACK)
                {
                    // Although the invocation is repeating, it cancels itself on its first run, so
                    // each entry produces one flip and back-pedal.
                    InvokeRepeating("GetOutOfPlayersWay", 0f, 0.2f);
                }
            }
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") && !enemy.FRIENDLY_ATTACK)
            {
                InvokeRepeating("GetOutOfPlayersWay", 0f, 0.2f);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            CancelInvoke("GetOutOfPlayersWay");
        }
    }

    void GetOutOfPlayersWay()
    {
        enemy.FlipEnemy();
        enemy.BackPeddle();
        CancelInvoke("GetOutOfPlayersWay");
    }
}
