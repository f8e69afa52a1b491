/*
 * Lets the player and enemies catch this ledge. Awake caches the player. While the player's grab
 * box stays in the trigger facing right and falling, the player switches to hang and has fall
 * counters cleared, and each later stay in hang pins the player below the ledge with gravity off.
 * A right-facing stalking enemy is told to hoist, and a hoisting enemy that can hoist grabs and is
 * placed below the ledge. Leaving the trigger while hanging drops the player into fall and sets
 * LET_GO.
 */
using UnityEngine;

public class LedgeLeft : MonoBehaviour {
	int playerState;
    [HideInInspector]
    Player playerClass;
    [HideInInspector]
    GameObject playerObj;
    [HideInInspector]
    SentientEnemy enemy;

    /// <summary>
    /// The scene must hold an object tagged player when this awakes; otherwise playerObj is null
    /// and the next line throws.
    /// </summary>
    void Awake () {
        playerObj = GameObject.FindGameObjectWithTag("player");
        playerClass = playerObj.GetComponent<Player>();
	}

	void OnTriggerStay2D(Collider2D other)
	{
		// LET_GO, set true by the exit handler, stops a regrab right after letting go.
		if(other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.facingRight == true && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true)
        {
			if(playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") ||
			   playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") ||
                playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_left"))
            {
                // Enables layer 2 for the hang; Ground sets its weight back to 0 on landing.
                playerClass.playerAnim.SetLayerWeight(2, 1);
                playerClass.playerRB.AddForce(new Vector2(0.0f, 0.0f));
                playerClass.playerAnim.Play("grab_a_hold");
				playerClass.playerAnim.Play ("hang");
				//reset looking in right direction
				if(playerClass.facingRight == false)
				{
					playerClass.FlipPlayer();
				}
                playerClass.playerFallTimer = 0;
                playerClass.playerAnim.SetBool("do_fall_timer", false);

                // Ground compares playerFallFar with playerFall_far_total, so clearing it here
                // means a later landing counts only the drop from this ledge.
                playerClass.playerFallFar = 0;

				//reset fall if there is a ledge to grab
				playerClass.PLAYER_FALL_DEATH = false;
            }
       }

		//if player grabs  ledges while holding on to ledges
		if(other.tag == "PLAYER_GRAB_A_HOLD")
		{
            

			if(playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang")  && GlobalVars.LET_GO == false && Player.PLAYER_ALIVE == true && Player.player_health > 0)
			{
				// Holds the player still on each stay with no gravity, no velocity and a position
				// 2 units under the ledge; for example, a ledge at y 10 puts the player at y 8.
				playerClass.playerRB.gravityScale = 0;
				playerClass.playerRB.velocity = new Vector2(0f,0f);
				playerClass.playerRB.AddForce(new Vector2(0.0f, 0.0f));
				playerClass.playTransForm.position = new Vector2(this.transform.position.x, this.transform.position.y -2);
				//FLIP TO DOWN POSITION
				if(playerClass.facingRight == false)
				{
					playerClass.FlipPlayer();
				}
                playerClass.playerFallTimer = 0;
                playerClass.playerFallFar = 0;
            }
        }


        //ENEMIES  //JUMPING  LEDGES
        if (other.tag == "enemy" && GlobalVars.PAUSE_HARD == false && !other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD && !other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_NEUTRAL && !other.gameObject.GetComponent<SentientEnemy>().facingLeft)
        {
            if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("stalk"))
            {
                other.gameObject.GetComponent<SentientEnemy>().Hoist();
            }
        }




        if (other.tag == "enemy_body")
        {
            enemy = other.gameObject.GetComponentInParent<SentientEnemy>();
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist") && enemy.ENEMY_CAN_HOIST)
            {
                enemy.GrabAHold();
                enemy.enemyRB.velocity = new Vector2(0f,0f);
                enemy.enemyRB.AddForce(new Vector2(0.0f, 0.0f));
                // The enemy is snapped 1.5 units under the ledge and turned to face right.
                enemy.enemyRB.position  = new Vector2(this.transform.position.x, this.transform.position.y -1.5f);
                enemy.enemyRB.velocity = new Vector2(0f,0f);
                if (enemy.facingLeft == true)
                {
                    enemy.FlipEnemy();
                }

            }
        }

    }

    void OnTriggerExit2D(Collider2D other)
    { 
		if(Player.PLAYER_ALIVE == true && Player.player_health > 0)
		{
			if(other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang"))
			{
				playerClass.playerRB.velocity = new Vector2(0f,0f);
				playerClass.playerRB.AddForce(new Vector2(0.0f, 0.0f));
				playerClass.playerAnim.Play ("fall");
				GlobalVars.LET_GO = true;
				GlobalVars.CLIMB_UP = false;
			}
		}

		if(Player.player_health <= 0)
		{
		// With no health left, leaving from hang_climb_up also drops the player; && binds tighter
		// than ||, so each half checks the tag.
		if(other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang") || other.tag == "PLAYER_GRAB_A_HOLD" && playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up"))
		{
				playerClass.playerRB.velocity = new Vector2(0f,0f);
				playerClass.playerRB.AddForce(new Vector2(0.0f, 0.0f));
				playerClass.playerAnim.Play ("fall");
				GlobalVars.LET_GO = true;
				GlobalVars.CLIMB_UP = false;
			}
		}
    }

}
