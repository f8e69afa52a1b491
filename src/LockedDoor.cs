/*
 * Runs a door whose reaction depends on DOOR_BEHAVIOUR and LOCKED. Doors with an empty, NORMAL,
 * TIMED or TRAP behaviour open when the player, an enemy or a walking denizen in a suitable state
 * pushes them while unlocked and closed. TIMED and GHOST doors also open themselves once unlocked
 * and closed. A TIMED door slams and locks again after lock_timer_total unlocked physics steps.
 * ConduitArea, DoorGhostArea and DoorReopen change LOCKED, drive doorAnim and call the sound
 * methods. The respawn reset plays the closed state and, with DOOR_RESPAWN, restores LOCKED to its
 * Start value.
 */
using UnityEngine;

public class LockedDoor : MonoBehaviour
{
    [HideInInspector]
    public Animator doorAnim;

    [HideInInspector]
    private GameObject playerObj;

    private Player player;
    private SentientEnemy enemy;
    private Populous denizen;
    //------- FX AREA -------
    public AudioSource channel_01;
    public AudioSource channel_02;
    public AudioClip ac_door_open;
    public AudioClip ac_door_closed;

    [SerializeField]
    public Collision2D reopen_area;

    //------- FUNCTIONAL FLAG SETUPS -------
    [HideInInspector]
    private bool DOOR_OPENED;

    [SerializeField]
    private bool TIMED_LOCK;

    [Header("Should Door respawn/reset it's state on players death or restart?")]
    [SerializeField]
    private bool DOOR_RESPAWN;

    [SerializeField]
    public string DOOR_BEHAVIOUR;

    [SerializeField]
    public string DOOR_TYPE;

    [SerializeField]
    public bool LOCKED;

    [HideInInspector]
    private bool LOCKED_RESPAWN;

    [HideInInspector]
    public int lock_timer;

    /// <summary>
    /// Counted in physics steps, so 280 at a 0.02 s fixed step is about 5.6 seconds.
    /// </summary>
    [SerializeField]
    public int lock_timer_total = 280;


    void Awake()
    {

    }

    void Start()
    {
        doorAnim = GetComponent<Animator>();
        playerObj = GameObject.FindGameObjectWithTag("player");
        // Start needs an object tagged player. The contact code below reads this cached player, in
        // the enemy branch too.
        player = playerObj.GetComponent<Player>();
        LOCKED_RESPAWN = LOCKED;
    }

    void FixedUpdate()
    {

        // lock_timer advances on every unlocked step, open or not. With a total of 280, the 280th
        // step slams the door, resets the counter to 0 and sets LOCKED, which stops the count.
        if (DOOR_BEHAVIOUR == "TIMED")
        {
            if (!LOCKED)
            {
                if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("closed"))
                {
                    Debug.Log("trigger timed lock");
                    doorAnim.Play("Door_timed_open");
                    DoorOpenSound();
                }
                lock_timer++;
                Debug.Log("DOOR TIMED LOCK: " + lock_timer);

                if (lock_timer >= lock_timer_total)
                {
                    doorAnim.Play("Door_slam_shut");
                    DoorClosedSound();
                    lock_timer = 0;
                    Debug.Log("DOOR TIMED OUT!: " + lock_timer);
                    LOCKED = true;
                }
            }
        }

        // A GHOST door opens itself once unlocked, and DoorGhostArea slams and relocks it when the
        // player reaches its zone.
        if (DOOR_BEHAVIOUR == "GHOST")
        {
            if (!LOCKED)
            {
                if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("closed"))
                {
                    Debug.Log("trigger ghost lock");
                    doorAnim.Play("Door_timed_open");
                    DoorOpenSound();
                }
            }
        }
    }

    void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            // Every door replays Door_closed during the reset, but only DOOR_RESPAWN doors get
            // back their starting lock state.
            if (DOOR_RESPAWN)
            {
                LOCKED = LOCKED_RESPAWN;
            }

            doorAnim.Play("Door_closed");
        }
    }

    /// <summary>
    /// This is a collision callback, so the door's collider must be solid, not a trigger. GHOST
    /// doors and any unlisted behaviour string are ignored here.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {

        if (DOOR_BEHAVIOUR == string.Empty || DOOR_BEHAVIOUR == "NORMAL" || DOOR_BEHAVIOUR == "TIMED" || DOOR_BEHAVIOUR == "TRAP")
        {
            if (!LOCKED)
            {
                // player
                if (other.gameObject.tag == "player")
                {
                    if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("closed"))
                    {
                        Debug.Log("TOUCHED_DOOR");

                        // Running or pushing opens the door with door_open, while run_exit plays
                        // door_reopen instead.
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                        {
                            player.playerAnim.Play("door_open");
                            DoorOpenSound();
                            doorAnim.Play("Door_open");
                        }
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_exit"))
                        {
                            player.playerAnim.Play("door_reopen");
                            DoorOpenSound();
                            doorAnim.Play("Door_open");
                        }

                        if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened"))
                        {
                            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
                            {
                                player.playerAnim.Play("run");
                            }
                        }
                    }

                }

                // enemy
                if (other.gameObject.tag == "enemy")
                {
                    if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("closed"))
                    {
                        enemy = other.gameObject.GetComponent<SentientEnemy>();
                        Debug.Log("ENEMY_TOUCHED_DOOR");

                        // Enemies open the door from stalk, push_wall or any state tagged walking.
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall") ||
                            enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("walking"))
                        {
                            enemy.enemyAnim.Play("open_door");
                            DoorOpenSound();
                            doorAnim.Play("Door_open");
                        }

                        if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened"))
                        {
                            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
                            {
                                player.playerAnim.Play("run");
                            }
                        }
                    }
                }

                // denizen
                if (other.gameObject.tag == "denizen")
                {
                    if (doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("closed"))
                    {
                        Debug.Log("DENIZEN DOOR");
                        denizen = other.gameObject.GetComponent<Populous>();

                        if (denizen.anim.GetCurrentAnimatorStateInfo(0).IsTag("walking"))
                        {
                            Debug.Log("DENIZEN DOOR");
                            denizen.anim.SetLayerWeight(1, 1.0f);
                            denizen.anim.Play("NPC_Populous_open_door");
                            DoorOpenSound();
                            doorAnim.Play("Door_open");
                        }
                    }
                }

            }
        }
    }

    /// <summary>
    /// Opening uses channel_01 and closing uses channel_02, so an open and a slam can sound
    /// together.
    /// </summary>
    public void DoorOpenSound()
    {
        channel_01.clip = ac_door_open;
        channel_01.Play();
    }

    public void DoorClosedSound()
    {
        channel_02.clip = ac_door_closed;
        channel_02.Play();
    }
}
