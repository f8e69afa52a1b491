/*
 * A trigger volume kills the player or any non-friendly sentient enemy that stays inside it, hides
 * the victim and shakes the camera. A single COLLIDED latch stops repeat kills while something
 * remains in the trigger. ResetCollider clears the latch via Invoke after 1 s for the player or
 * 0.5 s for an enemy, and Update also clears it while GlobalVars.RESPAWN_ENEMIES is true. Because
 * the latch is shared, one kill also blocks the other kind until it resets.
 */
using UnityEngine;

public class KilledByLaser : MonoBehaviour
{
    GameObject playerObj;
    Player player;

    GameObject enemyObj;
    SentientEnemy enemy;

    GameObject camObj;
    CamFollowPlayer cam;

    //================================
    // VARIABLE LIST
    //================================     
    [Header("PLAYER & ENEMY  REMAINS2")]
    [SerializeField]
    private GameObject playerPrefab;
    [SerializeField]
    private GameObject enemyPrefab;   
    private bool COLLIDED;

    //================================
    // FUNCTION START
    //================================
    void Start()
    {
        // Found once by tag; the Player component is fetched from it on each contact.
        playerObj = GameObject.FindGameObjectWithTag("player");

        camObj = GameObject.FindGameObjectWithTag("MainCamera");
        // Used only to run the Shake coroutine after a kill.
        cam = camObj.GetComponent<CamFollowPlayer>();                    
    }

    //================================
    // FUNCTION UPDATE
    //================================
    void Update()
    {
        if(GlobalVars.RESPAWN_ENEMIES == true)
        {
            // Reopens the latch so respawned enemies can be killed again.
            COLLIDED = false;
        }
    }

    //================================
    // FUNCTION COLLISION
    //================================     
    void OnTriggerStay2D(Collider2D col)
    {
        //---------------------------------
        // PLAYER DIED
        //---------------------------------     
        if (col.gameObject.tag == "player_area")
        {
            // Looked up from the tagged player object rather than from col.
            player = playerObj.GetComponentInParent<Player>();

            if (COLLIDED == false)
            {
                // Only a living player is killed, so the death sequence cannot repeat after health
                // reaches zero.
                if (Player.player_health > 0)
                {
                    Debug.Log("KILLED PLAYER BY LASER");
                    // Kill player
                    player.PlayerDeathByLaser();

                    /// Remove player from world
                    player.PlayerInvisible();
                    StartCoroutine(cam.Shake(0.8f, .4f));
                    Invoke("ResetCollider", 1f);
                    // Set after scheduling the reset, so every OnTriggerStay2D call skips kills
                    // until ResetCollider runs.
                    COLLIDED = true;
                }                           
            }
        }

        // Not latched, so evade_2 is replayed on every physics step while the evade area overlaps
        // the trigger.
        if (col.gameObject.tag == "player_evade_area")
        {
            player = playerObj.GetComponentInParent<Player>();

            // SHOW THAT PLAYER IS EVADING
            player.playerAnim.Play("evade_2");             

        }
    


        //---------------------------------
        // ENEMY DIED
        //---------------------------------     
        if (col.gameObject.tag == "enemy_body")
        {

            if (COLLIDED == false)
            {     
                Debug.Log("KILLED ENEMY BY LASER ");

                enemy = col.gameObject.GetComponentInParent<SentientEnemy>();

                // Friendly enemies are never killed and do not set the latch.
                if (enemy.MIND_STATE_FRIENDLY == false)                                                    
                {
                    // Kill enemy
                    enemy.DeathByLaser();

                    /// Remove enemy from world
                    enemy.EnemyInvisible();

                    StartCoroutine(cam.Shake(.8f, .4f));

                    // Enemy kills reopen the latch after half the player's delay.
                    Invoke("ResetCollider", 0.5f);
                    COLLIDED = true;
                }      
            }
        }
    }

    //================================
    // FUNCTION COLLIDER RESET
    //================================     
    private void ResetCollider()
    {
        COLLIDED = false;
    }
}
