/*
 * Slows game time to 0.4 while the living player stays in this trigger during unpaused play. On
 * exit it restores normal speed if it was the one that slowed it, and an enemy respawn clears that
 * flag.
 */
using UnityEngine;


public class CamSlowMo : MonoBehaviour {


	Player player;
	bool ACTIVE;

	void Awake ()
	{

		player = GameObject.FindGameObjectWithTag ("player").GetComponent<Player>();
	}

	void FixedUpdate ()
	{

		if (GlobalVars.RESPAWN_ENEMIES == true)
		{
			ACTIVE = false;
		}
	}

	void OnTriggerStay2D (Collider2D otherEnt)
	{
		if (otherEnt.gameObject.tag == "player" && Player.PLAYER_ALIVE == true && GlobalVars.PAUSE_HARD == false)
		{
			Time.timeScale = 0.4f;
			ACTIVE = true;
		}
	}

	void OnTriggerExit2D (Collider2D collision)
	{

		if (ACTIVE == true)
		{
			Time.timeScale = 1.0f;
			ACTIVE = false;

		}

	}

	
}
