/*
 * Second trigger of a FireWall. The player area inside it while the wall warns fires do_assault. A
 * team A enemy with FRIENDLY_ATTACK, standing in idle_hostile, switches off an active wall that is
 * neutral or warning, playing its device action and the pass sound.
 */
using UnityEngine;

public class FireWall_collider_A : MonoBehaviour
{

    [SerializeField]
    private FireWall Parent;

    [HideInInspector]
    private Player player;

    [HideInInspector]
    private SentientEnemy enemy;

    void OnTriggerStay2D(Collider2D other)
    {
        // PLAYER

        if (other.gameObject.tag == "player_area")
        {
            player = other.GetComponentInParent<Player>();

            if (Parent.anim.GetCurrentAnimatorStateInfo(0).IsTag("warning"))
            {
                Parent.anim.SetTrigger("do_assault");
            }
        }

        // ENEMY

        if (other.gameObject.tag == "enemy_body")
        {          
            enemy = other.GetComponentInParent<SentientEnemy>();

            if (enemy.FRIENDLY_ATTACK && enemy.TEAM == "A" && !Parent.DEACTIVATED)
            {
                if (Parent.anim.GetCurrentAnimatorStateInfo(0).IsTag("neutral") || Parent.anim.GetCurrentAnimatorStateInfo(0).IsTag("warning"))
                {
                    if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
                    {
                        enemy.EnemyUseDevice();
                        Parent.channel_01.Stop();
                        Parent.PassSound();
                        // The parent's FixedUpdate then keeps the barrier and fatal area off each
                        // step until the respawn reset restores DEACTIVATED.
                        Parent.DEACTIVATED = true;
                    }
                }
            }
        }     
    }
}
