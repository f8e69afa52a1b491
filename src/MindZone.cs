using UnityEngine;

public class MindZone : MonoBehaviour
{
	[SerializeField]
	private Player playerClass;

	private SentientEnemy otherEnemy;

	void OnTriggerStay2D (Collider2D other)
	{
		// PICK UP MIND ENEMIES
		if (other.tag == "baddy_01" || other.tag == "baddy_02" || other.tag == "baddy_03" || other.tag == "baddy_04" || other.tag == "baddy_05" || other.tag == "baddy_06" || other.tag == "baddy_07" || other.tag == "baddy_08" || other.tag == "baddy_09" || other.tag == "baddy_10")
		{
			// Triggered Object
			otherEnemy = other.gameObject.GetComponentInParent<SentientEnemy> ();

			// IS LIVING
			if (otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo (0).IsTag ("can_attack"))
			{
				// MIND FLAGS
				if (!otherEnemy.MIND_STATE_INTERFACE && !otherEnemy.MIND_STATE_FRIENDLY)
				{	
					// PLAYER ANIM VALUES
					if (playerClass.playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("mind_bond_loop") && GlobalVars.MIND_BOND_ACTIVE <= 0)
					{
						// INTRUDE TIMER
						if (other.gameObject.GetComponentInParent<SentientEnemy>().mind_intrude_timer >= GlobalVars.MIND_BOND_INTRUDE && otherEnemy.ENEMY_IN_MIND_BOND)
						{
							// Assign Cam Target
							CamFollowPlayer.ChangeTarget(other.tag);

							// Mind Interface Function
							otherEnemy.MindInterface();

							// Set Mind Enemy Timer Down
							otherEnemy.mind_intrude_timer = 0;
						}
					}
				}
			}
		}
	}
}
