/*
 * Gives an enemy its close-range behaviour from a trigger, with AttackLinker_01 as the attack. On
 * each physics step that the player's area or another enemy overlaps the trigger, the handler
 * checks mind states and the layer-0 Animator state of the player, the other enemy and itself. It
 * may then attack, dodge or attack in the air. The Player reference cached in Awake lets the
 * player branch read the player's animation. Dodge rolls repeat every step of overlap, so the
 * chances add up over time.
 */
using UnityEngine;

public class EnemyAttackClose_01 : MonoBehaviour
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
    /// Runs before any trigger callback; a GameObject tagged "player" with a Player component has
    /// to exist by then.
    /// </summary>
    void Awake()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_area")
        {
            // Unlike the dodge gate below, this attack ignores pause and KO/death state, but it
            // also requires Player.player_health above zero.
            if (Player.PLAYER_ALIVE && enemy.MIND_STATE_HOSTILE && Player.player_health > 0) { enemy.AttackLinker_01(); }


            // With && taking precedence over ||, this reduces to hostile, not hard-paused, and not
            // simultaneously dead and KO.
            if (!enemy.ENEMY_DEAD && enemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD || !enemy.ENEMY_KO && enemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker_air"))
                {
                    if (enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")
                        || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("minor_hurt")
                       || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("medium_hurt"))
                    {
                        // Integer Random.Range excludes its maximum, giving 0 to 2; a 0 calls
                        // Evade unless the enemy is in the push_wall state.
                        random_dodge = Random.Range(0, 3);
                        if (random_dodge == 0) { if (!enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")) { enemy.Evade(); } }
                    }
                    if (enemy.evade_rate_timer <= 0)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground"))
                        {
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
                // Reads as FRIENDLY_ATTACK together with either the friendly or the enemy-vs-enemy
                // mind state.
                if (enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK || enemy.MIND_STATE_ENEMY_VS_ENEMY && enemy.FRIENDLY_ATTACK)
                {
                    if (!enemy.ENEMY_KO && !enemy.ENEMY_DEAD) { enemy.ai_delay_timer = 0; enemy.AttackLinker_01(); }
                }

                if (other.gameObject.GetComponent<SentientEnemy>().enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") || other.gameObject.GetComponent<SentientEnemy>().enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("projectile"))
                {
                    if (enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")
                        || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("minor_hurt")
                       || enemy.evade_rate_timer <= 0 && enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("medium_hurt"))
                    {
                        // Unlike the player branch, this Evade roll does not skip the push_wall
                        // state.
                        random_dodge = Random.Range(0, 3);
                        if (random_dodge == 0) { enemy.Evade(); }
                    }
                    if (enemy.evade_rate_timer <= 0)
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground"))
                        {
                            // The chance is one in three here, against one in two for OnGroundDoge
                            // in the player branch.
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
