/*
 * Gives an enemy a line of sight between two movable points and turns what that line hits into
 * reactions. Each physics step, RayCasting linecasts from sightStart to sightEnd against the
 * Player and Enemies layers while the enemy is neutral and not knocked out or dead. A player hit
 * sets alert, which FixedUpdate hands to enemy.Alerted when the enemy is idling or walking and the
 * game is not hard-paused. The sight points drift toward targetOrigin and target unless
 * visionIsColliding, and snap to targetOrigin during turn or falling animations or a global
 * RESET_VISION. A trigger handler makes a friendly enemy react to nearby hostile enemies and a
 * neutral enemy react to downed ones.
 */
using UnityEngine;

public class SightOfField : MonoBehaviour
{
    [SerializeField] SentientEnemy enemy;
    SentientEnemy otherEnemy;
    [SerializeField] public RectTransform sightStart;
    [SerializeField] public RectTransform sightEnd;
    [SerializeField] public Transform target;
    public Transform targetOrigin;
    [HideInInspector] GameObject targetPlayerObj;
    [HideInInspector] public Transform targetPlayer;
    [SerializeField] Transform visionStart;
    [SerializeField] Transform visionEnd;
    public static bool RESET_VISION = false;
    /// <summary>
    /// Fixed time at which the current RESET_VISION was first seen; -1 means no reset is in
    /// progress.
    /// </summary>
    static float resetVisionStep = -1f;

    public bool spotted = false;
    public bool spotEnemy=false;
    public bool alert = false;
    public int visionCollideTimer = 0;
    int visionCollideTimerTotal = 10;
    public bool visionIsColliding = false;
    public int visionTalley = 0;
  
    public bool tweek_sight = false;
    Vector3 lookDirection;
    public float range = 15f;
    private const float EPSION = 0.1f;

 
    Ray2D line;

    public float floatHeight;
    public float liftForce;
    public float damping;
    [HideInInspector]
    public Rigidbody2D rb;

    EnemyVisionLimitLeft wallObjL;
    EnemyVisionLimitRight wallObjR;
    EnemyVisionLimitRight wallObBt;

    void Awake()
    {

        // An object tagged "player" with a Player component must exist when this runs, or these
        // lines throw; Awake sets targetPlayer before any FixedUpdate uses it.
        targetPlayerObj = GameObject.FindGameObjectWithTag("player");
        targetPlayer = targetPlayerObj.GetComponent<Player>().transform;
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
    }

    void FixedUpdate()
    {
        // Casting first means the alert check below acts on this step's sight line.
        RayCasting();

        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("turn") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") )
        {
            tweekVision();
        }

        if(!visionIsColliding)
        {
            // At 5 units per second with a fixed step of 0.02 s, each sight point moves at most
            // 0.1 units per step.
            float step = 5 * Time.deltaTime;

            sightStart.position = Vector3.MoveTowards(sightStart.position, targetOrigin.position, step );
            sightEnd.position = Vector3.MoveTowards(sightEnd.position, target.position, step);
        }



        if(!GlobalVars.PAUSE_HARD)
        {
            // && binds tighter than ||, so this reads: not KO and not dead, and either neutral or
            // ALERT_ENEMIES is set.
            if (!enemy.ENEMY_KO && !enemy.ENEMY_DEAD && enemy.MIND_STATE_NEUTRAL|| !enemy.ENEMY_KO && !enemy.ENEMY_DEAD && GlobalVars.ALERT_ENEMIES)
            {
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("walk"))
                {
                    // alert is consumed once: Alerted runs and both flags clear, so RayCasting
                    // must hit the player again to raise them.
                    if (alert)
                    {
                        enemy.Alerted();
                        spotted = false;
                        alert = false;
                    }
                }
            }
        }

        // The flag is static and shared by every instance; every instance handles it during the
        // step it is first seen, and it is cleared on the following step.
        if (RESET_VISION && resetVisionStep < 0f)
        {
            resetVisionStep = Time.fixedTime;
        }
        // Example: set before the step at fixed time 3.00, every instance resets at 3.00; at 3.02
        // the first instance to run clears the flag.
        if (RESET_VISION && Time.fixedTime > resetVisionStep)
        {
            RESET_VISION = false;
            resetVisionStep = -1f;
        }
        if (RESET_VISION)
        {
            // Pulling sightEnd back to targetOrigin shortens the line, so it must drift out toward
            // target again before it can reach the player.
            sightEnd.position = new Vector2(targetOrigin.position.x, targetOrigin.position.y);
            spotted = false;
            spotEnemy = false;
            alert = false;
            Debug.Log("reset visual jutsu");
        }



    }

    public void tweekVision()
    {
        // Called on every step of a turn or fall, so the line stays collapsed until that animation
        // ends.
        sightEnd.position = new Vector2(targetOrigin.position.x, targetOrigin.position.y) ;
        sightStart.position = new Vector2(targetOrigin.position.x, targetOrigin.position.y);
    }

    void RayCasting()
    {
        if (enemy.MIND_STATE_NEUTRAL && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD)
        {
            Debug.DrawLine(sightStart.position, sightEnd.position, Color.yellow);
            Debug.DrawLine(sightStart.position, targetPlayer.position, Color.green);

            // 1 << layer index selects just that layer; the returned hit converts to true only
            // when something was hit.
            spotted =
   Physics2D.Linecast(sightStart.position, sightEnd.position, 1 << LayerMask.NameToLayer("Player"));


            spotEnemy =
   Physics2D.Linecast(sightStart.position, sightEnd.position, 1 << LayerMask.NameToLayer("Enemies"));


        }


        // Outside the neutral state spotted is not recast above, so alert follows whatever value
        // spotted last held.
        if (spotted)
        {

            alert = true;
        }

        else
        {
            alert = false;
            visionCollideTimer = 0;
        }

    }


    // Infiltration reaction with other enemy
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "enemy")
        {
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();

            if (enemy.MIND_STATE_FRIENDLY && GlobalVars.EMOTE_FIGHT && !GlobalVars.PAUSE_HARD && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD)
            {
                if (otherEnemy.MIND_STATE_NEUTRAL
                  || otherEnemy.MIND_STATE_HOSTILE
                  || otherEnemy.MIND_STATE_ENEMY_VS_ENEMY)
                {
                    if (!otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO)
                    {
                        // RayCasting only refreshes spotEnemy while this enemy is neutral, so a
                        // friendly enemy casts its own sight line here.
                        spotEnemy =
   Physics2D.Linecast(sightStart.position, sightEnd.position, 1 << LayerMask.NameToLayer("Enemies"));
                        if (spotEnemy)
                        {
                            Debug.Log("collision SPOT ENEMY!!!!");
                            enemy.SpotEnemy();
                        }
                    }
                }
            }

            // A neutral enemy touching a downed enemy not in KO_mind_cage becomes alerted with
            // trust zeroed, but only while its own state is tagged can_attack.
            if (enemy.MIND_STATE_NEUTRAL && !enemy.ENEMY_KO && !enemy.ENEMY_DEAD)

            {
                if (otherEnemy.ENEMY_KO || otherEnemy.ENEMY_DEAD)

                {
                    if (!otherEnemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("KO_mind_cage"))
                    {
                        if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
                        {
                            enemy.Alerted();
                            enemy.TRUST_RATE = 0;
                        }
                    }
                }
            }
        }
    }
}
