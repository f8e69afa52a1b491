using UnityEngine;

/// <summary>
/// Makes a restricted enemy facing right back-pedal from its idle stance.
/// </summary>
public class BackoffArea : MonoBehaviour
{
	// variables
	private SentientEnemy enemy;

	// OnTrigger - start a cutscene: depends also on sentient enemy as well
    private void OnTriggerStay2D(Collider2D other)
    {
		// interact with rangers and other civilian
		if(other.tag == "enemy")
		{
			// Assumes every "enemy"-tagged collider has a SentientEnemy; a missing one throws
			// here.
			enemy = other.gameObject.GetComponent<SentientEnemy>();
			// if ranger is conscious
			if(enemy.MIND_STATE_FRIENDLY || enemy.MIND_STATE_HOSTILE)
			{
				// Only acts on enemies that are conscious, restricted and facing right;
				// BackoffAreaRight handles the left-facing ones.
				if(!enemy.ENEMY_KO && !enemy.ENEMY_DEAD && enemy.ENEMY_RESTRICTED && !enemy.facingLeft)
				{
				    if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
				    {
				        enemy.enemyAnim.Play("back_peddle");
				    }
				}
			}
		}
	}
}
