/*
 * Ledge trigger for a player facing left that uses the _2 hang states. OnTriggerStay2D pins the
 * hanging player one unit right of and two units below the ledge and places enemy bodies that are
 * in hoist or jump. It has no branch that calls Hoist on stalking enemies. OnTriggerExit2D plays
 * fall without touching GlobalVars.LET_GO or CLIMB_UP. It reads the same shared state as the other
 * ledges: LET_GO, Player.PLAYER_ALIVE and Player.player_health.
 */
using UnityEngine;

public class LedgeRightThin : MonoBehaviour
{
    private int playerState;
    [HideInInspector]
    private Player playerClass;
    [HideInInspector]
    private GameObject playerObj;
    [HideInInspector]
    private SentientEnemy enemy;



    private void Awake()
    {
        // playerClass is used without a null check, so the scene needs an object tagged "player"
        // with a Player component when Awake runs.
        playerObj = GameObject.FindGameObjectWithTag("player");
        playerClass = playerObj.GetComponent<Player>();
    }
    void OnCollisionEnter2D(Collision2D col)
    {


    }
    void OnCollisionStay2D(Collision2D col)
    {


        if (col.gameObject.tag == "player")
        {
           
        }
    }

    void onClollisionExit2D(Collision2D col)
    {


    }


    void OnTriggerStay2D(Collider2D other)
    {

        // A grab needs a left-facing player, LET_GO false and a living player.
        if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.facingRight == false && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true)
        {

            // A grab starts only from a state tagged can_air_attack or falling, or from
            // wall_jump_off_right.
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_right"))
            {
                playerClass.playerAnim.SetLayerWeight(2, 1);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                playerClass.playerAnim.Play("grab_a_hold_2");
                playerClass.playerAnim.Play("hang_2");

                if (playerClass.facingRight == true)
                {
                    playerClass.FlipPlayer();

                }
                // Clears the fall tracking built up during the drop so it is not carried into the
                // hang.
                playerClass.playerFallTimer = 0;
                playerClass.playerAnim.SetBool("do_fall_timer", false);
                playerClass.playerFallFar = 0;
                playerClass.PLAYER_FALL_DEATH = false;

            }
        }

        if (other.tag == "PLAYER_GRAB_A_HOLD" )
        {
            // Runs on every step while hang_2 plays and health is above zero.
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2") && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true && Player.player_health > 0)
            {
                playerClass.playerRB.gravityScale = 0;
                playerClass.playerRB.velocity = new Vector2(0, 0);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                // For a ledge at (10, 5) the player is held at (11, 3), with gravity and velocity
                // zeroed first.
                playerClass.playTransForm.position = new Vector2(transform.position.x + 1, transform.position.y - 2);

                if (playerClass.facingRight == true)
                {
                    playerClass.FlipPlayer();
                }

                playerClass.playerFallTimer = 0;
                playerClass.playerFallFar = 0;



            }
        }
        if (other.tag == "enemy_body")
        {
            // Finds the SentientEnemy from the enemy_body collider upward through its parents.
            enemy = other.gameObject.GetComponentInParent<SentientEnemy>();
            if (enemy.facingLeft == false)
            {
                // Only an enemy not facing left qualifies. The condition reads (hoist &&
                // ENEMY_CAN_HOIST) || (jump && ENEMY_CAN_HOIST).
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist") && enemy.ENEMY_CAN_HOIST == true || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump") && enemy.ENEMY_CAN_HOIST == true)
                {

                    enemy.GrabAHold();
                    enemy.enemyRB.velocity = new Vector2(0, 0);
                    enemy.enemyRB.AddForce(new Vector2(0, 0));
                    // For a ledge at (10, 5) the enemy is placed at (11, 3.5).
                    enemy.enemyRB.position = new Vector2(transform.position.x + 1 , transform.position.y - 1.5f);
                    enemy.enemyRB.velocity = new Vector2(0, 0);

                    // facingLeft is checked again after GrabAHold and the move. An enemy still not
                    // facing left is flipped.
                    if (enemy.facingLeft == false)
                    {
                        enemy.FlipEnemy();
                    }





                }
            }


        }


    }
    void OnTriggerExit2D(Collider2D other)
    {
        // While the player is alive, leaving during hang_2 plays fall.
        if (Player.PLAYER_ALIVE == true && Player.player_health > 0)
        {
            if (other.tag == "PLAYER_GRAB_A_HOLD")
            {
                if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2"))
                {
                    playerClass.playerRB.velocity = new Vector2(0, 0);
                    playerClass.playerRB.AddForce(new Vector2(0, 0));
                    playerClass.playerAnim.Play("fall");

                }
            }
        }
        if (Player.player_health <= 0)
        {
            // At zero or less health, the player also falls when leaving during hang_climb_up_2.
            if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2") || other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up_2"))
            {
                playerClass.playerRB.velocity = new Vector2(0, 0);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                playerClass.playerAnim.Play("fall");
            }
        }
    }

}
