/*
 * Triggers an aerial takedown when the player's feet are in this area, the reject button is
 * active, no attempt is pending and the game is not hard-paused. The player must also be falling
 * or in a linker_air state. The static ATEMPT then blocks every instance for 0.5 seconds, and it
 * is cleared each frame while enemies respawn.
 */
using UnityEngine;

public class StealthKillAir : MonoBehaviour
{
    private GameObject playerObj;
    private Player player;
    public static int ATEMPT;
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
            // Clears any pending lock so takedowns work right after a respawn.
            ATEMPT = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "player_feet_area")
        {
            if (player.btn_reject_active && StealthKillAir.ATEMPT <= 0 && GlobalVars.PAUSE_HARD == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker_air"))
                {
                    Debug.Log("TAKE DOWN AIR!");
                    // Only idle, walk and idle_wait_2 allow the takedown; otherwise the attempt is
                    // still consumed.
                    if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk") 
                        || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_wait_2"))
                    {
                        //standing up
                        enemy.TakeDownAir();
                    }

                    Invoke("ResetAtempt", 0.5f);
                    StealthKillAir.ATEMPT++;
                }
            }
        }
    }

    private void ResetAtempt()
    {
        StealthKillAir.ATEMPT = 0;
    }
}
