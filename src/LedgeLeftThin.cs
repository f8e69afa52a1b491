/*
 * Snaps the player onto this ledge when they reach it in mid-air, holds them there while hanging,
 * and drops them into a fall when they leave. It also lifts enemies onto the ledge.
 * OnTriggerStay2D runs every physics step of the overlap and works in stages: it starts the grab
 * (grab_a_hold_2, then hang_2), pins the player at a fixed offset while hang_2 plays, tells
 * stalking enemies to Hoist, and places hoisting or jumping enemy bodies. OnTriggerExit2D plays
 * fall and sets the shared GlobalVars.LET_GO and CLIMB_UP flags. The player checks also depend on
 * the static Player.PLAYER_ALIVE and Player.player_health.
 */
using UnityEngine;

public class LedgeLeftThin : MonoBehaviour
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
        // Both trigger callbacks use playerClass without a null check, so when Awake runs the
        // scene must hold an object tagged "player" that carries a Player component.
        playerObj = GameObject.FindGameObjectWithTag("player");
        playerClass = playerObj.GetComponent<Player>();
        
    }
    void OnTriggerStay2D(Collider2D other)
    {

            // The grab needs LET_GO to be false. Once OnTriggerExit2D sets it to true, this ledge
            // cannot start a new grab until other code clears the flag.
            if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.facingRight == true  && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true )
            {

                // A grab starts only from an air state: a state tagged can_air_attack or falling,
                // or the wall_jump_off_left clip. A player standing or running through the trigger
                // is ignored.
                if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_left"))
                {
                    // Sets animator layer 2 to full weight so that layer takes effect during the
                    // grab.
                    playerClass.playerAnim.SetLayerWeight(2, 1);
                    playerClass.playerRB.AddForce(new Vector2(0, 0));
                    playerClass.playerAnim.Play("grab_a_hold_2");
                    playerClass.playerAnim.Play("hang_2");

                if (playerClass.facingRight == false)
                {
                    playerClass.FlipPlayer();
                }
                    // Clears the fall timer, fall distance and PLAYER_FALL_DEATH that built up
                    // during the drop, and stops the animator's fall timer.
                    playerClass.playerFallTimer = 0;
                    playerClass.playerAnim.SetBool("do_fall_timer", false);
                    playerClass.playerFallFar = 0;
                    playerClass.PLAYER_FALL_DEATH = false;

                }
            }

            if (other.tag == "PLAYER_GRAB_A_HOLD" )
            {
                // Runs on every step of the hang. The health check keeps a player who is at zero
                // health from being pinned.
                if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2") && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true && Player.player_health > 0)
                {
                    // Gravity and velocity are zeroed on every step, then the position is set
                    // directly. For a ledge at (10, 5) the player is placed at (10, 3).
                    playerClass.playerRB.gravityScale = 0;
                    playerClass.playerRB.velocity = new Vector2(0, 0);
                    playerClass.playerRB.AddForce(new Vector2(0, 0));
                    playerClass.playTransForm.position = new Vector2(transform.position.x , transform.position.y - 2);

                if (playerClass.facingRight == false)
                {
                    playerClass.FlipPlayer();
                }                    
                    // Keeps the fall counters at zero for the whole hang so they don't grow while
                    // the player hangs.
                    playerClass.playerFallTimer = 0;
                    playerClass.playerFallFar = 0;




                }
            }
            // GetComponent<SentientEnemy> is called here without a null check, so any object
            // tagged "enemy" must carry that component. Only enemies that are not dead, not
            // neutral and not facing left pass.
            if (other.tag == "enemy" && GlobalVars.PAUSE_HARD == false && other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD == false && other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL == false && other.gameObject.GetComponent<SentientEnemy>().facingLeft == false)
            {
                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk"))
                {
                // An enemy is told to Hoist only while its base layer is in the stalk state.
                other.gameObject.GetComponent<SentientEnemy>().Hoist();
            }

            }
            if (other.tag == "enemy_body")
            {
                // The enemy_body collider can sit on a child object; GetComponentInParent searches
                // upward from it to find the SentientEnemy.
                enemy = other.gameObject.GetComponentInParent<SentientEnemy>();
                if (enemy.facingLeft == false)
                {
                    // && binds tighter than ||, so this reads (hoist && ENEMY_CAN_HOIST) || (jump
                    // && ENEMY_CAN_HOIST).
                    if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist") && enemy.ENEMY_CAN_HOIST == true || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump") && enemy.ENEMY_CAN_HOIST == true)
                    {

                        enemy.GrabAHold();
                        enemy.enemyRB.velocity = new Vector2(0, 0);
                        enemy.enemyRB.AddForce(new Vector2(0, 0));
                        // Velocity is zeroed both before and after the rigidbody is moved. For a
                        // ledge at (10, 5) the enemy lands at (11, 3.5).
                        enemy.enemyRB.position = new Vector2(transform.position.x + 1, transform.position.y - 1.5f);
                        enemy.enemyRB.velocity = new Vector2(0, 0);

                    if (enemy.facingLeft == true)
                    {
                        enemy.FlipEnemy();
                    }





                    }
                }

                    
            }


    }
    void OnTriggerExit2D(Collider2D other)
    {
            // While the player is alive, leaving the trigger during hang_2 plays fall. It sets
            // LET_GO so this ledge cannot start a new grab at once, and clears CLIMB_UP.
            if (Player.PLAYER_ALIVE == true && Player.player_health > 0)
            {

                if (other.tag == "PLAYER_GRAB_A_HOLD")
                {
                    if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2"))
                    {
                        playerClass.playerRB.velocity = new Vector2(0, 0);
                        playerClass.playerRB.AddForce(new Vector2(0, 0));
                        playerClass.playerAnim.Play("fall");

                    GlobalVars.LET_GO = true;
                    GlobalVars.CLIMB_UP = false;


                }
                }
            }
        // At zero or less health, the player also falls if they leave during hang_climb_up_2, so
        // one who dies mid-climb drops as well.
        if (Player.player_health <= 0)
        {
            // Read as (tag && hang_2) || (tag && hang_climb_up_2).
            if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2") || other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up_2"))
            {
                playerClass.playerRB.velocity = new Vector2(0, 0);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                playerClass.playerAnim.Play("fall");
                GlobalVars.LET_GO = true;
                GlobalVars.CLIMB_UP = false;
            }
        }
    }
}
