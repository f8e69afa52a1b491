/*
 * Lets the player take down the linked enemy while the player's feet area is inside this trigger
 * and the attack button is active. A falling or air-attack state gives an air takedown, and idle,
 * run, land or attack_close_one gives a ground one. Each attempt raises the static ATEMPT and
 * schedules a reset 0.5 seconds later.
 */
using UnityEngine;

public class StealthHurtArea : MonoBehaviour
{
    private GameObject playerObj;
    private Player player;
    /// <summary>
    /// Static, so one attempt counter is shared by every StealthHurtArea in the scene; each attempt
    /// locks it for 0.5 seconds.
    /// </summary>
    public static int ATEMPT;
    [SerializeField]
    private SentientEnemy enemy;

    private void Awake()
    {
        // Cached once in Awake, before any trigger callback reads it.
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.tag == "player_feet_area")
        {
            // Air branch: needs the attack button, no pending attempt and no hard pause.
            if(player.btn_attack_one_active && StealthHurtArea.ATEMPT <=0 && GlobalVars.PAUSE_HARD == false)
            {
                if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack"))
                {
                    if(GlobalVars.PAUSE_HARD == false)
                    {
                        TakeDownAir();
                        Invoke("ResetAtempt", 0.5f);
                        // With ATEMPT starting at 0, an air hit sets it to 1, so the ground check
                        // below fails in the same call. 0.5 s later ResetAtempt sets it back to 0.
                        StealthHurtArea.ATEMPT++;
                    }
                }
            }

            if (player.btn_attack_one_active && StealthHurtArea.ATEMPT <= 0 && GlobalVars.PAUSE_HARD == false)
            {
                if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one"))
                {
                    if(GlobalVars.PAUSE_HARD == false)
                    {
                        TakeDown();
                        Invoke("ResetAtempt", 0.5f);
                        StealthHurtArea.ATEMPT++;
                    }
                }
            }
        }
    }

    private void TakeDown()
    {
        Debug.Log("TAKE DOWN!");
        // The enemy is only taken down from these four animator states; in any other state the
        // attempt is still spent.
        if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk")
            || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_turn") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_wait_2"))
        {
            enemy.TakeDown();
        }
    }

    private void TakeDownAir()
    {
        Debug.Log("TAKE DOWN AIR!");
        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk")
            || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_turn") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_wait_2"))
        {
            //standing up
            enemy.TakeDownAir();
        }
    }

    /// <summary>
    /// Sets the counter to 0 rather than decrementing it, so overlapping invokes from several areas
    /// all end at 0.
    /// </summary>
    private void ResetAtempt()
    {
        StealthHurtArea.ATEMPT = 0;
    }
}
