/*
 * Flies a team-tagged projectile like SparkBall, but bends its path after launch. FixedUpdate
 * applies direction times speed, then replaces the vertical part of direction with
 * projectile_move_Y, so only the first physics step uses the launch angle. initialized supplies
 * the direction and team. Start caches components and the GlobalAudio on the MainCamera object.
 * OnTriggerStay2D hurts the first opposing player or live enemy it touches, plays sound or blood
 * by BULLET_TYPE, spawns the impact prefab and destroys the projectile. ProjectileCollide tears it
 * down with impact sounds but deals no damage.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]

public class SpreadShot : MonoBehaviour
{
    /// <summary>
    /// Scales the unnormalised direction, so both the x value and projectile_move_Y grow with it.
    /// </summary>
    [SerializeField]
    public int projectile_speed;

    /// <summary>
    /// Vertical direction value used from the second physics step on, which sets each shot's
    /// lasting slope.
    /// </summary>
    [Header("Helps with the spreadhot effects")]
    [SerializeField]
    public float projectile_move_Y;

    /// <summary>
    /// Impact effect created at the projectile's position on a hit and removed after 4 seconds.
    /// </summary>
    [SerializeField] GameObject projectilePreFab;

    [HideInInspector]
    GameObject globalAudioObj;

    [HideInInspector]
    GlobalAudio globalAudio;

    SentientEnemy otherEnemy;
    
    int collision_timer_total = 140;

    Rigidbody2D projectileRB;
    Transform projectilePos;
    Animator projectileAnim;

    Vector2 ProjTrans;
    Vector2 direction;

    /// <summary>
    /// Hits happen only between "A" and "B"; an empty or other value never damages anything.
    /// </summary>
    public string TEAM = string.Empty;
    string team;

    bool facing;

    /// <summary>
    /// Set after the first hit so that trigger callbacks arriving before the deferred Destroy
    /// completes cannot deal damage again.
    /// </summary>
    bool HAS_COLLIDED;

    int collision_timer;

    public string BULLET_TYPE;
    // Start is called before the first frame update
    void Start()
    {
        this.projectileRB = GetComponent<Rigidbody2D>();
        this.projectilePos = GetComponent<Transform>();
        this.projectileAnim = GetComponent<Animator>();
        this.ProjTrans = new Vector2(this.projectilePos.position.x, this.projectilePos.position.y);

        // Without a MainCamera-tagged object this is null and the next line throws.
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
    }

    void FixedUpdate()
    {
        // Velocity is taken before the y overwrite. Example: initialized with (1, 0.5), speed 8
        // and projectile_move_Y 0.2 give (8, 4) on the first step and (8, 1.6) on every later
        // step.
        this.projectileRB.velocity = direction * projectile_speed;

        // Leaves direction.x untouched, so the horizontal heading from initialized persists.
        direction.y = projectile_move_Y;
    }


    void OnTriggerStay2D(Collider2D other)
    {
       

        if (other.tag == "player_evade_area")
        {

            // Reads the team from the parent Player of the evade-area collider.
            if( (TEAM == "A" && other.GetComponentInParent<Player>().TEAM == "B") ||
                (TEAM == "B" && other.GetComponentInParent<Player>().TEAM == "A"))
            {
                // Static flag, so one global alive state gates the hit for every player.
                if (Player.PLAYER_ALIVE == true)//Character Can Still Be Shot and Take Damage When In Evade
                {
                    if (HAS_COLLIDED == false && GlobalVars.PAUSE_HARD == false)
                    {
                        other.GetComponentInParent<Player>().HurtMinor();

                        // FIREBALL and LASER only play the spark effect. All other types play
                        // flesh impact audio and draw blood on the player.
                        if (BULLET_TYPE == "FIREBALL")
                        {
                            globalAudio.SparkBallFX();
                        }
                        else if (BULLET_TYPE == "LASER")
                        {
                            globalAudio.SparkBallFX();
                        }
                        else
                        {

                            other.GetComponentInParent<PlayerAudio>().FleshImpactSound();

                            //Draw Player Blood
                            other.GetComponentInParent<Player>().DrawBloodSplurtPlayer();
                            other.GetComponentInParent<Player>().DrawBloodSplatterPlayer();
                        }

                        // This call already destroys the projectile; the flag below stops any
                        // pending callbacks this frame.
                        ProjectileHitCharacter();
                        OnBecameInvisible();
                        HAS_COLLIDED = true;
                    }

                }
            }
        }

        if (other.tag == "player_area")
        {
            // Same opposing-team rule as the evade area: A hits B and B hits A.
            if ((TEAM == "A" && other.GetComponentInParent<Player>().TEAM == "B") ||
                (TEAM == "B" && other.GetComponentInParent<Player>().TEAM == "A"))
            {
                if (HAS_COLLIDED == false && GlobalVars.PAUSE_HARD == false)
                {
                    other.GetComponentInParent<Player>().HurtMinor();

                    if (BULLET_TYPE == "FIREBALL")
                    {
                        globalAudio.SparkBallFX();
                    }
                    else if (BULLET_TYPE == "LASER")
                    {
                        globalAudio.SparkBallFX();
                    }
                    else
                    {
                        other.GetComponentInParent<PlayerAudio>().FleshImpactSound();

                        //Draw Player Blood
                        other.GetComponentInParent<Player>().DrawBloodSplurtPlayer();
                        other.GetComponentInParent<Player>().DrawBloodSplatterPlayer();
                    }

                    ProjectileHitCharacter();
                    OnBecameInvisible();
                    HAS_COLLIDED = true;
                }
            }

        }

        if (other.tag == "enemy")
        {
            // Looks on the collider's own object, whereas the audio and blood calls below search
            // its parents.
            otherEnemy = other.GetComponent<SentientEnemy>();
            
            if ((TEAM == "A" && otherEnemy.TEAM == "B") ||
                (TEAM == "B" && otherEnemy.TEAM == "A"))
            {
                if (HAS_COLLIDED == false && GlobalVars.PAUSE_HARD == false)
                {
                    // Passes through dead or knocked-out enemies without being consumed.
                    if (otherEnemy.ENEMY_DEAD == false && otherEnemy.ENEMY_KO == false)
                    {

                        //Enemy Made to Enemy
                        otherEnemy.EnemyMinorHurt();
                        // Runs after EnemyMinorHurt, so the enemy's reaction to another enemy
                        // follows the damage.
                        otherEnemy.EnemyVsEnemy();

                        if (BULLET_TYPE == "FIREBALL")
                        {
                            globalAudio.SparkBallFX();
                        }
                        else if (BULLET_TYPE == "LASER")
                        {
                            globalAudio.SparkBallFX();
                        }
                        else
                        {
                            //Get The Sound
                            other.GetComponentInParent<EnemyAudio>().FleshImpactSound();

                            //Draw The Blood Effects
                            other.GetComponentInParent<SentientEnemy>().DrawBloodSplatter();
                            other.GetComponentInParent<SentientEnemy>().DrawBloodSplurt();

                        }

                        ProjectileHitCharacter();
                        OnBecameInvisible();
                        HAS_COLLIDED = true;
                    }
                }
            }
        }

    }
    /// <summary>
    /// Must run before physics steps begin, or the zero direction keeps the shot still. The y given
    /// here lasts only one step.
    /// </summary>
    public void initialized(Vector2 direction, string team)
    {
        this.direction = direction;
        this.TEAM = team;
    }

    public void ProjectileCollide()
    {
        GameObject fx = Instantiate(projectilePreFab, new Vector2(this.projectilePos.position.x, this.projectilePos.position.y), Quaternion.Euler( new Vector3(0,0,0)));

        // BULLET and SHOT_GUN share the bullet impact sound; other types make no sound here.
        if(BULLET_TYPE == "FIREBALL")
        {
            globalAudio.SparkBallFX();
        }else if(BULLET_TYPE == "BULLET" || BULLET_TYPE == "SHOT_GUN")
        {
            globalAudio.BulletImpactSound();
        }


        Destroy(fx, 4);

        //Destroy Projectile
        OnBecameInvisible();
    }

    public void ProjectileHitCharacter()
    {
        // Used only for character hits, so it plays no sound itself; the trigger code has already
        // played it.
        GameObject fx = Instantiate(projectilePreFab, new Vector2(this.projectilePos.position.x, this.projectilePos.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));


        Destroy(fx, 4);

        //Destroy Projectile
        OnBecameInvisible();

    }

    /// <summary>
    /// Unity calls this once no camera renders the shot, which also clears curved shots that drift
    /// off-screen.
    /// </summary>
    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
