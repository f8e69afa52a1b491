/*
 * Mirrors EnemyRoof. A friendly or hostile enemy facing left is stopped from idle, stalk, hoist or
 * a projectile attack and has do_stalk cleared, while one facing right is stopped only when
 * hoisting. Both cases force idle_hostile and set FRIENDLY_WAIT and ENEMY_RESTRICTED.
 */
using UnityEngine;

public class EnemyRoofRight : MonoBehaviour {
	SentientEnemy enemy;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag == "enemy")
		{
			enemy = other.gameObject.GetComponent<SentientEnemy>();
			if(enemy.MIND_STATE_FRIENDLY || enemy.MIND_STATE_HOSTILE)
			{
				// Enemies that are KO, dead or already waiting are skipped, and the FRIENDLY_WAIT
				// set below keeps a halted enemy from being handled again on each stay.
				if(!enemy.ENEMY_KO && !enemy.ENEMY_DEAD && !enemy.FRIENDLY_WAIT)
				{
					if(enemy.facingLeft)
					{
						if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") ||
							enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") ||
							enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist")||
							enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_projectile")
						)
						{
							enemy.enemyAnim.SetBool("do_stalk", false);
							enemy.enemyAnim.Play("idle_hostile");
							enemy.FRIENDLY_WAIT = true;
							enemy.ENEMY_RESTRICTED = true;
						}
					}
					else
					{
						// Facing right, only a hoist is stopped, and both AI timers restart from
						// zero.
						if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist"))
						{
							enemy.enemyAnim.Play("idle_hostile");
							enemy.ai_delay_timer = 0;
							enemy.ai_delay_timer_2 = 0;
							enemy.FRIENDLY_WAIT = true;
							enemy.ENEMY_RESTRICTED = true;
						}
					}
				}	
			}
		}
	}
}
