using UnityEngine;

public class TurnSpotLeft : MonoBehaviour {
    //this script is attached to a trigger attached to the world, so when the enemy enters it, the enemy turns to face left and walks off
    private SentientEnemy otherEnemy;

    private void OnTriggerStay2D(Collider2D other) {
        // OnTriggerStay2D runs every physics step, so each branch keeps firing until the enemy
        // leaves or its state changes.
        if (other.tag == "enemy") {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            // No enemy is turned while the game is hard-paused.
            if (!GlobalVars.PAUSE_HARD) {
                //if the enemy is not facing left, is friendly, is not attacking and has been evaded, they will turn and play a jump animation
                if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_DEAD) {
                    if (!other.gameObject.GetComponent<SentientEnemy>().ENEMY_KO) {
                        if (other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY) {
                            if (!other.gameObject.GetComponent<SentientEnemy>().facingLeft) {
                                if (!other.gameObject.GetComponent<SentientEnemy>().FRIENDLY_ATTACK) {
                                    // Both SentientEnemy and Animator are read from the tagged
                                    // collider's own object, so both must sit there.
                                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("evaded")) {
                                        other.gameObject.GetComponent<SentientEnemy>().FlipEnemy();
                                        other.gameObject.GetComponent<SentientEnemy>().enemyAnim.Play("jump");
                                    }
                                }
                            }
                        }

                        if (other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_FRIENDLY) {
                            if (other.gameObject.GetComponent<SentientEnemy>().facingLeft == true)
                            {
                                if (!other.gameObject.GetComponent<SentientEnemy>().FRIENDLY_ATTACK)
                                {
                                    if (other.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("back_peddle")) {
                                        other.gameObject.GetComponent<SentientEnemy>().enemyAnim.Play("hoist");
                                    }
                                }
                            }  
                        }

                        //this allows the player to play mind games with the enemies, oh you think you can always backstab me? lol evade from the enemy and it round corners coming back to where they last saw you.
                        if (otherEnemy.MIND_STATE_FRIENDLY) {
                            // This block ignores facing and FRIENDLY_ATTACK. Any friendly enemy in
                            // back_peddle is flipped and made to evade.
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
