/*
 * Drives one enemy's close-range reactions from a trigger. While the player's area or another
 * enemy stays inside it, each physics step may make the referenced SentientEnemy attack, dodge an
 * incoming attack, or attack in the air. Awake caches the Player found by the "player" tag. The
 * handler then reads the current Animator state on layer 0 of the player, the other enemy and
 * itself to choose the reaction. Dodges are re-rolled with Random.Range every step, so their odds
 * compound over the time the colliders overlap.
 */
using UnityEngine;

public class EnemyAttackClose : MonoBehaviour
{
    int player_random;

    [HideInInspector]
    GameObject playerObj;
    [HideInInspector]
    Player player;

    [SerializeField]
    SentientEnemy enemy;

    int random_dodge;

    /// <summary>
    /// A GameObject tagged "player" with a Player component must exist when this runs, since every
    /// later player_area check uses the cached reference.
    /// </summary>
    void Awake ()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_area")
        {
            // This attack needs only a living player and a hostile mind state; the pause and
            // KO/death gate below covers just the dodge and air-attack logic.
            if (Player.PLAYER_ALIVE && enemy.MIND_STATE_HOSTILE) { enemy.AttackOne(); }


            // Because && binds tighter than ||, this passes when the enemy is hostile, the game is
            // not hard-paused, and the enemy is not both dead and KO at once.
            if (!enemy.ENEMY_DEAD && enemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD || !enemy.ENEMY_KO && enemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker_air"))
                {
                    if (enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")
                        || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("minor_hurt")
                       || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("medium_hurt"))
                    {
                        // Random.Range with ints excludes the upper bound, so this yields 0, 1 or
                        // 2 and Evade fires on about one step in three.
                        random_dodge = Random.Range(0, 3);
                        if (random_dodge == 0) { if (!enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")) { enemy.Evade(); } }
                    }
                    if (enemy.evade_rate_timer <= 0)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground"))
                        {
                            // Range(0, 2) gives 0 or 1, so a grounded enemy rolls a one-in-two
                            // OnGroundDoge each step.
                            random_dodge = Random.Range(0, 2);
                            if (random_dodge == 0) { enemy.OnGroundDoge(); }
                        }
                    }
                }
                else if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump"))
                {
                    enemy.AttackAir();
                }
            }
        }
        if (other.tag == "enemy")
        {
            if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD && !other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY)
            {
                if (enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK || enemy.MIND_STATE_ENEMY_VS_ENEMY && enemy.FRIENDLY_ATTACK)
                {
                    if (!enemy.ENEMY_KO && !enemy.ENEMY_DEAD) { enemy.ai_delay_timer = 0; enemy.AttackOne(); }
                }

                // This dodge logic runs whatever this enemy's own mind state is, once the other
                // enemy passes the KO, death and friendly check above.
                if (other.gameObject.GetComponent<SentientEnemy>().enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") || other.gameObject.GetComponent<SentientEnemy>().enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("projectile"))
                {
                    if (enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")
                        || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("minor_hurt")
                       || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("medium_hurt"))
                    {
                        random_dodge = Random.Range(0, 3);
                        if (random_dodge == 0) { enemy.Evade(); }
                    }
                    if (enemy.evade_rate_timer <= 0)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground"))
                        {
                            random_dodge = Random.Range(0, 3);
                            if (random_dodge == 0) { enemy.BackPeddle(); }
                        }
                    }
                }
                else if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump"))
                {
                    enemy.AttackAir();
                }
            }
        }
    }
}
