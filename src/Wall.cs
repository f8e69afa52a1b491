using UnityEngine;
using UnityEngine.SceneManagement;

public class Wall : MonoBehaviour {
    //references other scripts
    private SentientEnemy otherEnemy;
    private SparkBall otherProj;
    private GameObject playerObj;
    private Player player;

    private void Start() {
        // This runs once at Start. An object tagged "player" with a Player component must exist by
        // then.
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>(); 
    }

    private void OnTriggerStay2D(Collider2D other) {
        //stops the plater from getting hurt when both the player hitbox and the walls trigger collide, walls are always the major priority when dealing with confusing collider environments
        if (other.tag == "player_damage_01") {
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_air")) {
                // The block applies only between 20% and 80% of attack_air. normalizedTime grows
                // past 1 when the state loops, so later loops fail the upper bound.
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2) {
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8) {
                        //the blocked animation is used to give the player back control implicitly
                        if (player.playerFallFar < player.playerFall_far_total) {
                            player.playerAnim.Play("attack_air_blocked");
                            player.playerFallFar = 0f;
                        }
                    }
                } 
            }
        }

        //walls use this tag to trigger the player's wall jump state, automatically sending the player off the wall in the direction they are facing
        if (other.tag == "wall_jmp_area") {
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_neutral") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_forward")) {
                if (player.btn_right_active || player.btn_left_active) {
                    // The wall grab catches only between 10% and 60% of the jump, and only with a
                    // direction held.
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1) {
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.6) {
                            // Layer 1's weight is zeroed so that layer cannot blend over
                            // wall_jump_on.
                            player.playerAnim.SetLayerWeight(1, 0f);
                            player.playerAnim.Play("wall_jump_on"); 
                            player.playerFallTimer = 0f;
                            player.playerFallFar = 0f;
                        }
                    }
                }         
            }
                    
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_left") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_right")) {
                // Re-grabbing is allowed after 30% of wall_jump_off, which lets the player chain
                // jumps between walls.
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3) {
                    player.playerAnim.SetLayerWeight(1, 0f);
                    player.playerAnim.Play("wall_jump_on");
                    player.playerFallTimer = 0f; 
                    player.playerFallFar = 0f;
                }
            }
        }

        //sentient enemies use walls to turn around when they are in a walking patrol state
        if (other.tag == "enemy") {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            if (otherEnemy.MIND_STATE_NEUTRAL == true) {
                if (otherEnemy.MIND_STATE_NEUTRAL == true) {
                    if (otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk")) {
                        // The pause flag makes the turn start once. Without it, every stay
                        // callback would restart "turn" while the enemy walks.
                        if (otherEnemy.ENEMY_PATROL_PAUSE == false) {
                            otherEnemy.enemyAnim.Play("turn");
                            otherEnemy.ENEMY_PATROL_PAUSE = true;
                        }                       
                    }
                }
            }
        }        

        //projectiles triger their collide method when colliding with walls
        if (other.tag == "PROJECTILE") {
            // Every object tagged PROJECTILE must carry a SparkBall component.
            otherProj = other.gameObject.GetComponent<SparkBall>();
            otherProj.ProjectileCollide();
        }
    }
}
