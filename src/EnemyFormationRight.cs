/*
 * Resolves crowding between the Inspector-assigned SentientEnemy and any collider tagged "enemy"
 * that stays inside this trigger. On each physics step of overlap it compares the two enemies'
 * facing, death and knockout flags and Animator states. It then either makes one of them Evade, or
 * puts the neighbour on hold by setting FRIENDLY_WAIT and resetting its ai_delay_timer to 0. A
 * hostile neighbour and a friendly neighbour are tested in two separate blocks, so both blocks can
 * act in the same step.
 */
using UnityEngine;

public class EnemyFormationRight : MonoBehaviour
{
	/// <summary>
	/// The enemy this trigger belongs to, set in the Inspector. Every rule below compares it with
	/// the overlapping enemy.
	/// </summary>
	[SerializeField]private SentientEnemy enemy;
	private SentientEnemy otherEnemy;
	private void OnTriggerStay2D (Collider2D col)
	{
		if(col.tag == "enemy"){
			otherEnemy = col.gameObject.GetComponent<SentientEnemy>();
			// The hostile-neighbour rules run only while the game is not hard-paused and the
			// player's health is above 0.
			if(!otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO && otherEnemy.MIND_STATE_HOSTILE && !GlobalVars.PAUSE_HARD && Player.player_health > 0){
				if(enemy.facingLeft){
					if(!enemy.ENEMY_DEAD && !enemy.ENEMY_KO){
						if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
							// The neighbour is put on hold only when neither enemy is already
							// waiting. This stops the hold from being set again, and its timer
							// reset, on every step of the overlap.
							if(!otherEnemy.FRIENDLY_WAIT && !enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE){otherEnemy.ai_delay_timer = 0; otherEnemy.FRIENDLY_WAIT = true;}
							if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
								// A neighbour in push_wall is left alone. Otherwise, when both
								// enemies are ready to attack, this enemy is the one that gives
								// way.
								if(!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){enemy.Evade();}
							}
						}
					}
				}else if(!enemy.facingLeft){//right
					if(!enemy.ENEMY_DEAD && !enemy.ENEMY_KO){
						if(otherEnemy.facingLeft){
							if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
								if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
									if(!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){enemy.Evade();}
                                }
							}
						}
						// When both face right: if both can attack, this enemy evades. If this
						// enemy is already dodging, the neighbour evades instead. If neither
						// applies, the neighbour is told to wait.
						if(!otherEnemy.facingLeft){
							if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
								if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")){
									if(!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){enemy.Evade();}
								}else if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("dodge")){
									if(!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")){otherEnemy.Evade();}
								}else if(!otherEnemy.FRIENDLY_WAIT && !enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE ){otherEnemy.ai_delay_timer = 0; otherEnemy.FRIENDLY_WAIT = true;}
							}
						}
					}
				}
			}

			// A friendly neighbour that is not attacking and is stalking or idling in hostile
			// stance is told to wait, so it holds back from this enemy.
			if(!otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO && !GlobalVars.PAUSE_HARD && !otherEnemy.FRIENDLY_ATTACK && otherEnemy.MIND_STATE_FRIENDLY){
				if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") || otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")){
					if(!col.gameObject.GetComponent<SentientEnemy>().FRIENDLY_WAIT){
						if(otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist")){otherEnemy.enemyAnim.Play("idle_hostile");}
						if(!otherEnemy.FRIENDLY_WAIT && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD && !enemy.FRIENDLY_WAIT_HERE && !otherEnemy.FRIENDLY_WAIT_HERE){otherEnemy.ai_delay_timer = 0; otherEnemy.FRIENDLY_WAIT = true;}
					}
				}
			}
		}
	}
}
