/*
 * Holds a vision transform and a wall-block transform, which start sets to this object's own.
 */
using UnityEngine;

public class EnemyVisionLimitLeft : MonoBehaviour {
	SentientEnemy enemy;

	public Transform enemyVision;

	SightOfField enemyVisionClass;
	public Transform wallBlkTrans;

	void start(){
		this.wallBlkTrans = this.GetComponent<Transform>();
	}
}
