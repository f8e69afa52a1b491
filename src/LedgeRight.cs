/*
 * Ledge trigger for a player facing left. It uses the grab_a_hold and hang states (not the _2
 * ones) and pins the hanging player at one unit right of and two units below its position. It also
 * has OnTriggerStay2D tell stalking, hostile, right-facing enemies to Hoist, and it places enemy
 * bodies that are in hoist. OnTriggerExit2D plays fall but leaves GlobalVars.LET_GO and CLIMB_UP
 * untouched. The collision callbacks have empty bodies.
 */
using UnityEngine;

public class LedgeRight : MonoBehaviour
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
        // The trigger callbacks use playerClass without a null check, so an object tagged "player"
        // with a Player component must exist when Awake runs.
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

        // The grab needs the player to face left (facingRight false) and LET_GO to be false.
        if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.facingRight == false && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true)
        {

            // A grab starts only from a state tagged can_air_attack or falling, or from the
            // wall_jump_off_right clip.
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_right"))
            {
                playerClass.playerAnim.SetLayerWeight(2, 1);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                playerClass.playerAnim.Play("grab_a_hold");
                playerClass.playerAnim.Play("hang");

                if (playerClass.facingRight == true)
                {
                    playerClass.FlipPlayer();

                }

                // Clears the fall timer, fall distance and fall-death flag built up during the
                // drop.
                playerClass.playerFallTimer = 0;
                playerClass.playerAnim.SetBool("do_fall_timer", false);
                playerClass.playerFallFar = 0;
                playerClass.PLAYER_FALL_DEATH = false;

            }
        }

        if (other.tag == "PLAYER_GRAB_A_HOLD")
        {
            // Pins the player on every step while hang plays and health is above zero.
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang") && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true && Player.player_health > 0)
            {
                playerClass.playerRB.gravityScale = 0;
                playerClass.playerRB.velocity = new Vector2(0, 0);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                // For a ledge at (10, 5) the player is placed at (11, 3), with gravity and
                // velocity zeroed so it stays there.
                playerClass.playTransForm.position = new Vector2(transform.position.x + 1, transform.position.y - 2);

                if (playerClass.facingRight == true)
                {
                    playerClass.FlipPlayer();
                }

                // Keeps the fall counters at zero while hanging.
                playerClass.playerFallTimer = 0;
                playerClass.playerFallFar = 0;



            }
        }
        // Requires that any object tagged "enemy" carry SentientEnemy. It passes only enemies that
        // are not dead, not neutral and not facing left.
        if (other.tag == "enemy" && GlobalVars.PAUSE_HARD == false && other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD == false && other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL == false && other.gameObject.GetComponent<SentientEnemy>().facingLeft == false)
        {
            if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk"))
            {
                other.gameObject.GetComponent<SentientEnemy>().Hoist();
            }

        }
        if (other.tag == "enemy_body")
        {
            // GetComponentInParent finds the SentientEnemy starting from the enemy_body collider's
            // object and moving up.
            enemy = other.gameObject.GetComponentInParent<SentientEnemy>();
            // Only the hoist state counts here, and the enemy's facing is not checked before
            // placement.
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist") && enemy.ENEMY_CAN_HOIST == true)
            {

                enemy.GrabAHold();
                enemy.enemyRB.velocity = new Vector2(0, 0);
                enemy.enemyRB.AddForce(new Vector2(0, 0));
                // For a ledge at (10, 5) the enemy is put at (10, 4), with velocity zeroed before
                // and after.
                enemy.enemyRB.position = new Vector2(transform.position.x, transform.position.y - 1);
                enemy.enemyRB.velocity = new Vector2(0, 0);

                // facingLeft is read after GrabAHold and the move. An enemy still not facing left
                // is flipped.
                if (enemy.facingLeft == false)
                {
                    enemy.FlipEnemy();
                }





            }

        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        // While the player is alive, leaving during hang plays fall. No global flag is set here.
        if (Player.PLAYER_ALIVE == true && Player.player_health > 0)
        {
            if (other.tag == "PLAYER_GRAB_A_HOLD")
            {
                if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang"))
                {
                    playerClass.playerRB.velocity = new Vector2(0, 0);
                    playerClass.playerRB.AddForce(new Vector2(0, 0));
                    playerClass.playerAnim.Play("fall");

                }
            }
        }
        if (Player.player_health <= 0)
        {
            // At zero or less health, the player also falls if they leave during hang_climb_up.
            // This reads as (tag && hang) || (tag && hang_climb_up).
            if (other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang") || other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up"))
            {
                playerClass.playerRB.velocity = new Vector2(0, 0);
                playerClass.playerRB.AddForce(new Vector2(0, 0));
                playerClass.playerAnim.Play("fall");
            }
        }
    }

 }
