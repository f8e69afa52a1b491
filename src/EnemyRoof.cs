/*
 * Halts a friendly or hostile enemy that reaches this trigger. Facing right, it is stopped from
 * idle, stalk, hoist or a projectile attack; facing left, only from a hoist, and then its AI
 * timers are zeroed. Either way it is forced into idle_hostile and marked FRIENDLY_WAIT and
 * ENEMY_RESTRICTED.
 */
using UnityEngine;

public class EnemyRoof : MonoBehaviour {
	SentientEnemy enemy;

	void OnTriggerStay2D(Collider2D other)
	{
		if(other.tag == "enemy")
		{
			enemy = other.gameObject.GetComponent<SentientEnemy>();
			if(enemy.MIND_STATE_FRIENDLY || enemy.MIND_STATE_HOSTILE)
			{
				// Because FRIENDLY_WAIT is set below, later stay events skip an enemy that is
				// already halted.
				if(!enemy.ENEMY_KO && !enemy.ENEMY_DEAD && !enemy.FRIENDLY_WAIT)
				{
					if(!enemy.facingLeft)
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
