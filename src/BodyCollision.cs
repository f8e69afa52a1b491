using UnityEngine;

/// <summary>
/// Child collider of an enemy: reacts to player bumps, to player attack colliders by tag and to
/// emotes.
/// </summary>
public class BodyCollision : MonoBehaviour {

	
	[SerializeField] SentientEnemy enemy;
    SentientEnemy otherEnemy;

    /* this script is a child of the main enemy this collider is placed on (sabre is an example)
	will detect when the player is bumping into it or hitting it
	*/

    private bool DO_EMOTE;
    /// <summary>
    /// Counts fixed steps since the last emote reaction. 60 steps is 1.2 s of game time at a 0.02 s
    /// step, longer in real time while time is slowed.
    /// </summary>
    private int do_emote_timer;
    private int once_timer;

    private void FixedUpdate()
    {

       
       if (DO_EMOTE == true)
        {
            do_emote_timer += 1;

            if (do_emote_timer >= 60)
            {
                do_emote_timer = 0;
                DO_EMOTE = false;
            }
        }

    }

    void OnTriggerStay2D (Collider2D other)
	{

		if (other.gameObject.tag == "player")
		{
			// A bump only alerts a neutral enemy that is not dead, KO or blinded. The emote is
			// replayed on every step of contact.
			if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && enemy.MIND_STATE_NEUTRAL == true)
			{
				if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("blinded") == false)
				{
					enemy.Alerted();
					enemy.enemyAnim.Play("emote_disrespect");
				}

			}
		}

        ////////////////////////////////

        //damage without dying and player collider with the side abilities that deal non critical damage


        if (other.gameObject.tag == "player_damage_01") //this is for an ENEMY notifications of being hit by anything dealing damage, but will not have them go back to blind spot if blinded!
        {
            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {

                // Only neutral or hostile enemies react, and any hit turns them hostile. Here the
                // state changes before the hurt call; in the branches below it changes after.
                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                    enemy.EnemyMinorHurt();
                }
            }
        }

        ///////////////////////////////         ////////
        ///////////////////////////////         ////////
        //critical player attack collider

        if (other.gameObject.tag == "player_damage_mid") //this is for an ENEMY notifications of being minor-medium damage
        {
            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {

                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {
                    enemy.EnemyMinorHurtMid();
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                }
            }
        }

        if (other.gameObject.tag == "player_damage_medium") //this is for an ENEMY notifications of being hurt
        {
            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {

                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {
                    enemy.EnemyMinorHurtMedium();
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                }
            }
        }


        if (other.gameObject.tag == "player_damage_heavy") //this is for an ENEMY notifications of being hurt
        {
            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {

                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {

                    enemy.EnemyHurtHeavy();
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                    Debug.Log("HEAVY HURT ENEMY!!!!!!!");
                }
            }
        }

        ////////////////////////////////
        ////////////////////////////////
        //dynamic player attack
        if (other.gameObject.tag == "player_dmg_upwards") //this is for an ENEMY notifications of being hurt
        {
            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {

                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {
                    enemy.EnemyHurtUpwards();
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                    Debug.Log("UPWARDS HURT ENEMY!!!!!!!");
                }
            }
        }


        ////////////////////////////////
        ////////////////////////////////
        //dynamic player attack
        if (other.gameObject.tag == "player_dmg_dynamic") //this is for an ENEMY notifications of being hurt
        {

            if (enemy.ENEMY_DEAD == false && enemy.ENEMY_KO == false && GlobalVars.PAUSE_HARD == false)
            {
                if (enemy.MIND_STATE_NEUTRAL == true || enemy.MIND_STATE_HOSTILE == true)
                {
                    enemy.EnemyHurtDynamic(2, 500, "hurt_heavy", true); //plus layer weight, plus speed
                    enemy.MIND_STATE_NEUTRAL = false;
                    enemy.MIND_STATE_HOSTILE = true;
                    Debug.Log("DYNASTY RISING DAMAGE!!!!!!!");
                }
            }
        }

        ////////////////////////////////

        if (other.gameObject.tag == "emote_area" && enemy.ENEMY_KO == false && enemy.ENEMY_DEAD == false)
        {
            // One reaction per cooldown. If several emote flags are set, fight wins, then stop,
            // respect and disrespect.
            if (GlobalVars.EMOTE_FIGHT == true && DO_EMOTE == false)
            {
                enemy.AnnoyedWithPlayer();
                DO_EMOTE = true;
            }
            else if (GlobalVars.EMOTE_STOP == true & DO_EMOTE == false)
            {
                enemy.StopAttack();
                DO_EMOTE = true;
            }
            else if (GlobalVars.EMOTE_RESPECT == true && DO_EMOTE == false)
            {
                enemy.RespectToEnemy();
                DO_EMOTE = true;
            }
            else if (GlobalVars.EMOTE_DISRESPECT == true && DO_EMOTE == false)
            {
                enemy.DisrespectToEnemy();
                DO_EMOTE = true;
            }
        }


	}
}
