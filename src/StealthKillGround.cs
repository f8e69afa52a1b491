/*
 * Performs a standard ground takedown when the player's feet are in this trigger and the reject
 * button is active. The player must be idle, running, landing or in attack_close_one, and the
 * enemy idle, walking or in idle_wait_2. A shared static counter blocks further attempts from any
 * instance for 0.5 seconds, and it is reset each frame while enemies respawn.
 */
using UnityEngine;

public class StealthKillGround : MonoBehaviour
{
    private GameObject playerObj;
    private Player player;
    public static int ATEMPT_GROUND;
    [SerializeField]
    private SentientEnemy enemy;

    private void Awake()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            // Clearing the lock here lets a takedown start immediately after a respawn.
            StealthKillGround.ATEMPT_GROUND = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_feet_area")
        {
            if (player.btn_reject_active && StealthKillGround.ATEMPT_GROUND <= 0 && GlobalVars.PAUSE_HARD == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one"))
                {
                    if(GlobalVars.PAUSE_HARD == false)
                    {
                        // The enemy must be in one of these states; if not, the attempt below is
                        // still counted and locked.
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk")
                            || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_wait_2"))
                        {
                            enemy.TakeDown();
                        }

                        Debug.Log("TAKE DOWN!");

                        Invoke("ResetAtempt", 0.5f);
                        // E.g. a press at t = 2.0 s locks every instance until ResetAtempt runs at
                        // t = 2.5 s.
                        StealthKillGround.ATEMPT_GROUND++;
                    }
                }
            }
        }
    }

    private void ResetAtempt()
    {
        StealthKillGround.ATEMPT_GROUND = 0;
    }
}
