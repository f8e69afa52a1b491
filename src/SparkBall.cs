/*
 * Moves a team-tagged projectile at a steady velocity and hurts the first opposing player or enemy
 * it overlaps. A spawner calls initialized to set the direction and team. Start caches components
 * and the GlobalAudio found on the MainCamera object, and FixedUpdate drives the Rigidbody2D on
 * every physics step. OnTriggerStay2D checks the overlapped collider's tag and team, damages the
 * target, and plays sound or blood by BULLET_TYPE. It then spawns the impact prefab and destroys
 * the projectile. ProjectileCollide does the same teardown with impact sounds but no damage.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class SparkBall : MonoBehaviour
{
    /// <summary>
    /// Multiplies the raw direction vector without normalising it, so the direction's length also
    /// scales the speed.
    /// </summary>
    [SerializeField]
    public int projectile_speed;

    /// <summary>
    /// Impact effect spawned at the projectile's position on every hit; each copy is destroyed 4
    /// seconds later.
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
    /// Only "A" and "B" can ever hit anything, and only each other. The empty default matches
    /// neither, so a projectile that never gets initialized passes through every target harmlessly.
    /// </summary>
    public string TEAM = string.Empty;
    string team;

    bool facing;

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so trigger callbacks can run again before
    /// the object is gone. This flag keeps one projectile from damaging twice.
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

        // FindGameObjectWithTag returns null when no object carries the tag, so the GetComponent
        // call below would throw. The scene needs a MainCamera with GlobalAudio.
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
    }

    void FixedUpdate()
    {
        // Re-applied every physics step, so collisions or gravity cannot change the course.
        // Example: direction (1, 0) and speed 12 give velocity (12, 0), while direction (2, 0)
        // would give (24, 0).
        this.projectileRB.velocity = direction * projectile_speed;
    }


    void OnTriggerStay2D(Collider2D other)
    {
       

        if (other.tag == "player_evade_area")
        {

            // The team comes from the Player on the parent of the evade-area collider, so that
            // collider must sit under a Player object.
            if( (TEAM == "A" && other.GetComponentInParent<Player>().TEAM == "B") ||
                (TEAM == "B" && other.GetComponentInParent<Player>().TEAM == "A"))
            {
                // A static flag shared by all players, so this checks the global alive state
                // rather than the player that was touched.
                if (Player.PLAYER_ALIVE == true)//Character Can Still Be Shot and Take Damage When In Evade
                {
                    if (HAS_COLLIDED == false && GlobalVars.PAUSE_HARD == false)
                    {
                        other.GetComponentInParent<Player>().HurtMinor();

                        // FIREBALL and LASER hits only play the spark effect. Any other type,
                        // including an empty one, plays the flesh sound and draws blood on the
                        // player.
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

                        // Spawns the impact prefab and destroys the projectile; HAS_COLLIDED is
                        // then set so that any callback before the end-of-frame destroy does
                        // nothing.
                        ProjectileHitCharacter();
                        OnBecameInvisible();
                        HAS_COLLIDED = true;
                    }

                }
            }
        }

        if (other.tag == "player_area")
        {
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
            // Reads SentientEnemy from the collider's own object, while audio and blood below look
            // it up from the parents.
            otherEnemy = other.GetComponent<SentientEnemy>();
            
            if ((TEAM == "A" && otherEnemy.TEAM == "B") ||
                (TEAM == "B" && otherEnemy.TEAM == "A"))
            {
                if (HAS_COLLIDED == false && GlobalVars.PAUSE_HARD == false)
                {
                    // Dead or knocked-out enemies soak up nothing: the projectile keeps flying
                    // through them.
                    if (otherEnemy.ENEMY_DEAD == false && otherEnemy.ENEMY_KO == false)
                    {

                        //Enemy Made to Enemy
                        otherEnemy.EnemyMinorHurt();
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
    /// Must be called before the first FixedUpdate. Until then the direction stays zero and the
    /// projectile sits still.
    /// </summary>
    public void initialized(Vector2 direction, string team)
    {
        this.direction = direction;
        this.TEAM = team;
    }

    public void ProjectileCollide()
    {
        GameObject fx = Instantiate(projectilePreFab, new Vector2(this.projectilePos.position.x, this.projectilePos.position.y), Quaternion.Euler( new Vector3(0,0,0)));

        // LASER and any unlisted type spawn the effect with no impact sound here.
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
        GameObject fx = Instantiate(projectilePreFab, new Vector2(this.projectilePos.position.x, this.projectilePos.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));


        Destroy(fx, 4);

        //Destroy Projectile
        OnBecameInvisible();

    }

    /// <summary>
    /// Unity also calls this when no camera renders the object any more, so off-screen projectiles
    /// are removed automatically. The other methods call it directly as their destroy step.
    /// </summary>
    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
