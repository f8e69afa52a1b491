/*
 * Resolves landings on a platform. When the player's feet area stays in this trigger, it ends air
 * attacks and falls with a landing or a fall death, resets the fall timer and records a surface
 * code from this platform's tag for footsteps; drips touching it splat. On physical contact it
 * finishes a player's air death, lands falling or hurt enemies, gives them a surface code and
 * makes projectiles collide.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
	Player player;
	SentientEnemy enemy;
	SparkBall otherProj;
	void OnTriggerStay2D(Collider2D col)
    {
 
 
        if (col.gameObject.tag == "player_feet_area" && Player.PLAYER_ALIVE == true)
        {
			player = col.GetComponentInParent<Player> ();
			
			//air attack
			if (player.playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("attack_air")) {
				//when the falling attack ends play landing			
				if (player.playerAnim.GetCurrentAnimatorStateInfo (0).normalizedTime >= 0.2 && player.playerAnim.GetCurrentAnimatorStateInfo (0).normalizedTime < 0.8 && player.playerFallFar < player.playerFall_far_total) {
						player.playerAnim.Play ("attack_air_blocked");
						player.playerFallFar = 0;
				}
			}
			
					
			//EXIT FALL
			if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag ("falling") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName ("wall_jump_off_left") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName ("wall_jump_off_right")) {
							
                // Turns animation layer 2 off; LedgeLeft sets its weight to 1 when a ledge is
                // grabbed.
                player.playerAnim.SetLayerWeight(2,0);

                    // PLAYER_FALL_DEATH decides between a landing and DeathByFall; grabbing a
                    // ledge in LedgeLeft clears it.
                    if(player.PLAYER_FALL_DEATH == false)
                    {
                        if(player.playerFallFar >= player.playerFall_far_total)
                        {
								player.playerAnim.Play ("land_fall");
								player.playerFallFar = 0;
								
						}else
							{
								// A swim jump fall lands in crawl_idle rather than land.
								if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName ("swim_jump_fall")== false) {
								player.playerAnim.Play ("land");
								} else {
								player.playerAnim.Play ("crawl_idle");
								}
								player.playerFallFar = 0;
						
						}
					}else{
							player.DeathByFall();
							player.playerFallFar = 0;
							Debug.Log("FELL TOO FAR!!!: ");
						}
								
							

			}
				// These resets and the surface code run on every stay of the feet, not only when a
				// fall ends.
				player.playerFallTimer = 0;
                player.playerAnim.SetBool ("do_fall_timer", false);
				
                //FEET SOUND OVERRIDE
                if (this.tag == "platform_ground")
                {
                    // Surface codes are ground 1, metal 2, wood 3 and grass 4, with any other tag
                    // giving 0.
                    player.PLAYER_FEET_BARE_FOOT = 1;
                }
                else if (this.tag == "platform_metal")
                {
                    player.PLAYER_FEET_BARE_FOOT = 2;
                }
                else if (this.tag == "platform_wood")
                {
                    player.PLAYER_FEET_BARE_FOOT = 3;
                }
                else if (this.tag == "platform_grass")
                {
                    player.PLAYER_FEET_BARE_FOOT = 4;
                }
                else
                {
                    player.PLAYER_FEET_BARE_FOOT = 0;
                }
            }



        

        
        if (col.gameObject.tag == "drip")
        {

            // The splat plays only while the drip is in a state tagged dripping, so a splat
            // already under way is not restarted on later stays.
            if (col.GetComponentInParent<SlimeParticles>().anim.GetCurrentAnimatorStateInfo(0).IsTag("dripping"))
            {
                col.GetComponentInParent<SlimeParticles>().anim.Play("saliva_splat");
            }
        }

        if (col.gameObject.tag == "dripper")
        {
            // A dripper has no state check and is told to play the splat on each stay.
            col.GetComponent<Animator>().Play("saliva_splat");
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        if (col.gameObject.tag == "player") {	
			player = col.gameObject.GetComponent<Player> ();

			//ENEMIES COLLISION RESET CHARACTER
			if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("death_hit_air")){
				player.playerAnim.Play("death_land");
				Player.PLAYER_ALIVE = false;
				
			}
		}

        //ENEMIES
        if (col.gameObject.tag == "enemy")
        {
			enemy = col.gameObject.GetComponent<SentientEnemy>();



            // land from air state
            if (!enemy.ENEMY_DEAD)
            {
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("fall"))
                {
                    enemy.enemyAnim.Play("land");
                }
			    enemy.fall_timer = 0;
            }

            //emenies landing from falling
            //ENEMY HOSTILE
            if (!enemy.ENEMY_DEAD)
            {
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("fall_hostile"))
                {
                    enemy.enemyAnim.Play("land_hostile");
                }
			    enemy.fall_timer = 0;
            }

            // land from hurt til ground
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("hurt_fall"))
            {
                enemy.enemyAnim.Play("hurt_heavy_fall_land");
				enemy.fall_timer = 0;
            }

            // FEET FOOT SOUND OVERRIDE
            if (this.tag == "platform_ground")
            {
				enemy.ENEMY_FEET_SOUND = 1;
            }
            else if (this.tag == "platform_metal")
            {
				enemy.ENEMY_FEET_SOUND = 2;
            }
            else
            {
				enemy.ENEMY_FEET_SOUND = 0;
            }
        }
        if (col.gameObject.tag == "PROJECTILE")
        {
            otherProj = col.gameObject.GetComponent<SparkBall>();
            otherProj.ProjectileCollide();
        }
    }

}
