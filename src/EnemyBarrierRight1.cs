/*
 * Declares a MonoBehaviour whose Start and Update callbacks do nothing.
 */
using UnityEngine;

public class EnemyBarrierRight1 : MonoBehaviour
{
    
	void Start ()
    {
		
	}
	
	
	void Update ()
    {
		
	}
}
