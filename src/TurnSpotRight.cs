using UnityEngine;

public class TurnSpotRight : MonoBehaviour {
    //this script is attached to a trigger attached to the world, so when the enemy enters it, the enemy turns from left to facing right and walks off
    private SentientEnemy otherEnemy;

    private void OnTriggerStay2D(Collider2D other) {
        // Stay fires every physics step, so these checks rerun until the enemy leaves the trigger
        // or its state changes.
        if (other.tag == "enemy") {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            // No enemy is turned while the game is hard-paused.
            if (!GlobalVars.PAUSE_HARD) {
                //if the enemy is facing left, is friendly, is not attacking and has been evaded, they will turn and play a jump animation
                if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD) {
                    if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO) {
                        if (other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY) {
                            if (other.gameObject.GetComponent<SentientEnemy>().facingLeft == true) {
                                // This mirrors TurnSpotLeft with the facing test reversed. Evaded
                                // and not attacking are combined in one condition here.
                                if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("evaded") && !other.gameObject.GetComponent<SentientEnemy>().FRIENDLY_ATTACK) {
                                    other.gameObject.GetComponent<SentientEnemy>().FlipEnemy();
                                    other.gameObject.GetComponent<SentientEnemy>().enemyAnim.Play("jump");
                                }    
                            }
                        }

                        if (other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY) {
                            if (!other.gameObject.GetComponent<SentientEnemy>().facingLeft) {
                                if (!other.gameObject.GetComponent<SentientEnemy>().FRIENDLY_ATTACK) {
                                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")) {
                                        other.gameObject.GetComponent<SentientEnemy>().enemyAnim.Play("hoist");
                                    }
                                }
                            }  
                        }

                        //this allows the player to play mind games with the enemies, oh you think you can always backstab me? lol evade from the enemy and it round corners coming back to where they last saw you.
                        if (otherEnemy.MIND_STATE_FRIENDLY) {
                            // Facing and FRIENDLY_ATTACK are not checked, so any friendly enemy in
                            // back_peddle flips and evades.
                            if (otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("back_peddle")) {
                                otherEnemy.FlipEnemy();
                                otherEnemy.Evade();
                            }
                        }
                    }
                }
            }
        }
    }
}
