/*
 * Performs a ground takedown while the player's feet are in this trigger and the reject button is
 * pressed. The player must be in a can_attack or linker state or landing, and the enemy idle,
 * walking or in idle_wait_2. Each attempt, successful or not, sets the static ATEMPT_GROUND to 1
 * until a 0.5-second reset, and the respawn flag also clears it every frame.
 */
using UnityEngine;

public class StealthKillBackCracker : MonoBehaviour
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
            StealthKillBackCracker.ATEMPT_GROUND = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_feet_area")
        {
            if (player.btn_reject_active && StealthKillBackCracker.ATEMPT_GROUND <= 0 && GlobalVars.PAUSE_HARD == false)
            {
                Debug.Log("TAKE DOWN: BTN_PRESSED!");
                // Accepts any state tagged can_attack or linker, or the state named land.
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") 
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker"))
                {
                    if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk")
                        || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_wait_2"))
                    {
                        enemy.TakeDownGoundDynamic("take_down_2", "TD");
                    }
                    
                    Debug.Log("TAKE DOWN: BACK CRACKER!");

                    Invoke("ResetAtempt", 0.5f);
                    // This ATEMPT_GROUND is a separate static field from StealthKillGround's, so
                    // the two locks do not block each other.
                    StealthKillBackCracker.ATEMPT_GROUND++;
                }
            }
        }
    }

    private void ResetAtempt()
    {
        StealthKillBackCracker.ATEMPT_GROUND = 0;
    }
}
