/*
 * A cover spot that the player and enemies can move into. Update records whether Evade is held.
 * FixedUpdate counts two timers: how long an enemy stays in cover, and how long the spot stays
 * closed to enemies afterward. OnTriggerStay2D moves a player holding Evade into cover when they
 * face the set way. It moves a hostile enemy that is not aiming into cover, but only while the
 * player is in a cover or linker state. Everyone in cover is snapped to POS. When the enemy timer
 * runs out, the enemy is played out and the cool-off starts.
 */
using UnityEngine;

public class PlayerCover : MonoBehaviour
{
    //----------------------------------
    //PLAYER
    //----------------------------------
    [Header("BEHAVIOUR TYPE: set it so player's cover animation will adjust to this object ")]
    [Header("SHOULD PLAYER BE HUGGING THE COVER? (player will flip) TRUE= YES , FALSE: NO")]
    public bool IS_HUGGING;


    [Header("PLAYER")]
    private GameObject playerOBJ;
    [HideInInspector]
    public Player player;
    /// <summary>
    /// Compared directly with player.facingRight. When true, only a right-facing player can enter.
    /// When false, only a left-facing one can.
    /// </summary>
    [Header("PLAYER FACES LEFT OR RIGHT? 'LEFT', 'RIGHT' or 'NONE'/'' ")]
    [SerializeField]
    public bool PLAYER_FACING_RIGHT;
    [Header("PLAYER - GET IN AND OUT ANIM STATES")]
    [SerializeField]
    public string PLAYER_ANIM_STATE_IN;
    [SerializeField]
    public string PLAYER_ANIM_STATE_OUT;
    /// <summary>
    /// The transform whose x and y both the player and enemies are snapped to on entering cover.
    /// </summary>
    [Header("POSITION")]
    [SerializeField]
    private GameObject POS;


    //----------------------------------
    //ENEMY
    //----------------------------------
    [Header(" ENEMY")]
    [HideInInspector]
    public SentientEnemy enemy;
    [Header("ENEMY - GET IN AND OUT ANIM STATES")]
    [SerializeField]
    public string ENEMY_ANIM_STATE_IN;
    [SerializeField]
    public string ENEMY_ANIM_STATE_OUT;
    [SerializeField]
    public bool ENEMY_FACING_LEFT;


    /// <summary>
    /// Counted in FixedUpdate steps. At Unity's default 0.02 s fixed step, a value of 50 is about
    /// one second.
    /// </summary>
    [Header("ENEMY - HOW LONG TO STAY IN COVER?")]
    [SerializeField]
    public int cover_timer_total;
    [HideInInspector]
    private int cover_timer;
    [HideInInspector]
    private bool DO_COVER_TIMER;

    /// <summary>
    /// While COVER_COOL_OFF is true, no enemy can enter this cover. It is cleared after
    /// cool_off_total FixedUpdate steps.
    /// </summary>
    [Header("ENEMY - HOW LONG TO STAY OUT OF COVER?")]
    [HideInInspector]
    private bool COVER_COOL_OFF;
    [SerializeField]
    public int cool_off_total;
    [HideInInspector]
    private int cool_off_timer;



    [Header("INPUT CONTROLS")]
    [HideInInspector]
    public bool btn_evade;

    private void Awake()
    {
        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();
    }
    private void FixedUpdate()
    {
        //---------------------------
        //ENEMY METERS
        //---------------------------
        if (DO_COVER_TIMER)
        {
            // With cover_timer_total = 3 the count goes 1, 2, 3 and then resets, so the timer
            // lasts three steps. A total of 0 or less ends it after the first step.
            cover_timer++;
            if (cover_timer >= cover_timer_total)
            {
                cover_timer = 0;
                DO_COVER_TIMER = false;
            }
        }
        if (COVER_COOL_OFF)
        {
            // Same pattern as the cover timer: cool_off_total = 2 ends the cool-off on the second
            // step.
            cool_off_timer++;
            if (cool_off_timer >= cool_off_total)
            {
                cool_off_timer = 0;
                COVER_COOL_OFF = false;
            }
        }
    }
    void Update()
    {

        // Input is sampled per frame here, and OnTriggerStay2D reads the last sampled value.
        if (Input.GetButton("Evade"))
        {
            btn_evade = true;
        }
        else
        {
            btn_evade = false;
        }



    }
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "player" && IS_HUGGING == true && btn_evade == true)
        {
            // The player's facing must match PLAYER_FACING_RIGHT. They must also be in one of the
            // listed ground, crawl, swim or push states, so cover is never entered from the air or
            // from an attack.
            if (PLAYER_FACING_RIGHT == player.facingRight)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("just_landed")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
                {
                    player.playerAnim.Play(PLAYER_ANIM_STATE_IN);
                    player.transform.position = new Vector2(POS.transform.position.x, POS.transform.position.y);
                }
            }

            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover"))
            {
                // While the player holds Evade in this trigger and a cover-tagged state plays, the
                // player's own cover_timer is held at zero.
                player.cover_timer = 0;
            }
        }
        if (col.gameObject.tag == "enemy")
        {
            // The public enemy field is overwritten by whichever enemy triggered last.
            enemy = col.gameObject.GetComponent<SentientEnemy>();
            if (ENEMY_FACING_LEFT == enemy.facingLeft && enemy.ENEMY_CAN_TAKE_COVER == true && COVER_COOL_OFF == false)
            {
                // Checks animator layer 3 for aiming. The condition reads (not aiming && hostile)
                // || (not aiming && enemy-vs-enemy).
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(3).IsTag("aim") == false && enemy.MIND_STATE_HOSTILE == true
                || enemy.enemyAnim.GetCurrentAnimatorStateInfo(3).IsTag("aim") == false && enemy.MIND_STATE_ENEMY_VS_ENEMY == true
                )
                {
                    if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && !enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_turn")
                                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("dodge") && !enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_turn")
                        )
                    {
                        // An enemy enters cover only while the player is in a cover- or
                        // linker-tagged state. Entering starts this spot's cover timer.
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker"))
                        {
                            enemy.enemyAnim.Play(ENEMY_ANIM_STATE_IN);
                            enemy.transform.position = new Vector2(POS.transform.position.x, POS.transform.position.y);
                            DO_COVER_TIMER = true;
                        }
                    }
                }

            }
            // While the spot's timer runs, the enemy's own cover_timer is held at zero. Once
            // FixedUpdate clears DO_COVER_TIMER, an enemy still in cover is played out and the
            // cool-off starts.
            if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover") && DO_COVER_TIMER == true)
            {
                enemy.cover_timer = 0;
            }
            else if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover"))
            {
                enemy.enemyAnim.Play(ENEMY_ANIM_STATE_OUT);
                COVER_COOL_OFF = true;
            }



        }
    }
}
