/*
 * Kills the player as long as its collider rests on this object, and sets the player's
 * PLAYER_FEET_BARE_FOOT flag from this object's tag. Both steps run in OnCollisionStay2D, so they
 * repeat on every physics step of contact.
 */
using UnityEngine;

public class Pit : MonoBehaviour
{
    private int playerState;


    void start()
    {

    }

    void OnCollisionEnter2D(Collision2D col)
    {

    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "player" )
        {
            // OnCollisionStay2D fires on every step of contact. This guard skips DeathByFall while
            // the player is in death_fall or in a state tagged ko, death_in_air or
            // death_hit_ground.
            if (!(col.gameObject.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsName("death_fall")
            || col.gameObject.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("ko")
            || col.gameObject.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("death_in_air")
            || col.gameObject.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("death_hit_ground")
            ))
            {

                col.gameObject.GetComponent<Player>().DeathByFall();
                // After DeathByFall, the fall distance and fall timer are zeroed and the
                // animator's do_fall_timer is cleared.
                col.gameObject.GetComponent<Player>().playerFallFar = 0;
                Debug.Log("PIT DEATH!!!: ");
                col.gameObject.GetComponent<Player>().playerFallTimer = 0;
                col.gameObject.GetComponent<Animator>().SetBool("do_fall_timer", false);


            }
        }

        if (col.gameObject.tag == "player")
        {
            // PLAYER_FEET_BARE_FOOT becomes 1 when this object is tagged platform_ground and 0 for
            // any other tag.
            if (this.tag == "platform_ground")
            {
                col.gameObject.GetComponent<Player>().PLAYER_FEET_BARE_FOOT = 1;
            }
            else
            {
                col.gameObject.GetComponent<Player>().PLAYER_FEET_BARE_FOOT = 0;
            }
        }



    }




}
