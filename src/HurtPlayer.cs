/*
 * A trigger hitbox that hurts whichever side is opposite its team. Each frame it copies its team
 * from the linked enemy. When a collider enters it, a team "B" hitbox hurts the player and a team
 * "A" hitbox hurts other sentient enemies. Either hit takes its knockback sign from the linked
 * enemy's facing, plays a hurt animation and a flesh-impact sound, can spawn up to three blood
 * effects, and can subtract DAMAGE_AMOUNT from health. Player health is a static field on Player,
 * so every hitbox reads and writes the same value.
 */
using UnityEngine;

public class HurtPlayer : MonoBehaviour
{

    //================================
    // VARIABLE LIST
    //================================ 
    [Header("Player hurt")] 
    [SerializeField] public bool DEDUCT_HEALTH_OF_PLAYER; 
    /// <summary>
    /// Used for both the player and enemy hits. DEDUCT_HEALTH_OF_PLAYER and
    /// DEDUCT_HEALTH_OF_ENEMIES decide separately whether it is applied.
    /// </summary>
    [SerializeField] public int DAMAGE_AMOUNT;
    /// <summary>
    /// Played on the player from normalized time 0 unless the player is in one of the special
    /// tagged states checked in OnTriggerEnter2D.
    /// </summary>
    [SerializeField] public string PLAYER_ANIM_STATE;

    [SerializeField] public bool DRAW_BLOOD;
    [SerializeField] public bool DRAW_BLOOD_SPLATTER;
    [SerializeField] public bool DRAW_BLOOD_SPLURT;

    /// <summary>
    /// Magnitude only. The sign comes from enemy.facingLeft, so 5 becomes -5 when the linked enemy
    /// faces left.
    /// </summary>
    [SerializeField] public int HIT_BACK_FORCE;

    [HideInInspector] public GameObject globalAudioObj; 
    [HideInInspector] public GlobalAudio globalAudio;
    [HideInInspector] public GameObject playerAudioObj;
    [HideInInspector] public PlayerAudio playerAudio;



    [HideInInspector] public GameObject playerObj;
    [HideInInspector] public Player player;



    /// <summary>
    /// Overwritten from enemy.TEAM on every Update, so the inspector value only lasts until the
    /// first frame.
    /// </summary>
    [Header("Initial Team")] [SerializeField] public string TEAM;

    [Header("Enemy hurt")]
    [SerializeField] public SentientEnemy enemy;
    /// <summary>
    /// Reassigned on every enemy_body trigger, so it always refers to the most recently struck
    /// enemy.
    /// </summary>
    [HideInInspector] private SentientEnemy otherEnemy;
    [HideInInspector] private EnemyAudio enemyAudio;
    [SerializeField] public bool DEDUCT_HEALTH_OF_ENEMIES;
    [SerializeField] public string ENEMY_ANIM_STATE;
    [SerializeField] public Collider2D thisEnemyCollider;
    [HideInInspector] private Collider2D ThisIgnore;
    //================================
    // FUNCTION UPDATE
    //================================

    void Awake()
    {
        // Needs an object tagged MainCamera in the scene; globalAudio is read from that object.
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
    }

    void Update()
    {
        // Keeps the hitbox on the same side as its owner, so a team change on the enemy flips who
        // this hitbox can hurt. Requires enemy to be assigned.
        TEAM = enemy.TEAM;

        //---------------------------------
        // PLAYER COLLIDER WITH ENEMY
        //---------------------------------

        if (ThisIgnore != null)
        {
            if (thisEnemyCollider != null)
            {
                // Called every frame while both colliders are set, telling the physics engine not
                // to resolve contacts between the pair.
                Physics2D.IgnoreCollision(ThisIgnore, thisEnemyCollider);
            }
        }
      

    }

    //================================
    // FUNCTION COLLISION
    //================================ 
    void OnTriggerEnter2D(Collider2D other)
    {

        //---------------------------------
        // PLAYER HIT DETECTED 
        //---------------------------------         
        if (other.tag == "player_area")
        {
            // Only team B hits the player, and only while health is above zero, so a dead player
            // is not hurt again.
            if (TEAM == "B" && Player.player_health > 0)
            {
                // Both components are looked up from the entered collider's parents on every hit,
                // not cached from playerObj.
                player = other.GetComponentInParent<Player>();
                playerAudio = other.GetComponentInParent<PlayerAudio>();

                // Facing left stores a negative KNOCK_BACK and facing right a positive one.
                if (enemy.facingLeft == true)
                {
                    player.KNOCK_BACK = -HIT_BACK_FORCE;
                }
                else if (enemy.facingLeft == false)
                {
                    player.KNOCK_BACK = HIT_BACK_FORCE;
                }

                //---------------------------------
                // PLAY PLAYER HIT ANIMATION
                //---------------------------------                         
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") ||
                    player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling") ||
                    player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") ||
                    player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker_air") ||
                    player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("onwall"))

                // IF IN SPECIAL STATE
                {
                    // For these five states the hurt reaction uses layer 1 at full weight and
                    // layer 2 at zero. It then plays hurt_minor in place of PLAYER_ANIM_STATE.
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.SetLayerWeight(2, 0);
                    player.playerAnim.Play("hurt_minor");
                }
                else
                {
                    // Layer -1 lets the Animator find the layer that holds the state. Time 0
                    // restarts the clip, so back-to-back hits replay it from the start.
                    player.playerAnim.Play(PLAYER_ANIM_STATE, -1, 0f);
                }


                //---------------------------------
                // PLAYER AUDIO
                //---------------------------------   
                playerAudio.FleshImpactSound();


                //---------------------------------
                // SPAWN BLOOD EFFECTS
                //---------------------------------         

                if (DRAW_BLOOD == true)
                {
                    // The three blood flags are independent, so any combination of effects can
                    // spawn from one hit.
                    player.DrawBloodPlayer();
                }

                if (DRAW_BLOOD_SPLURT == true)
                {
                    player.DrawBloodSplurtPlayer();
                }

                if (DRAW_BLOOD_SPLATTER == true)
                {
                    player.DrawBloodSplatterPlayer();
                }


                //---------------------------------
                // PLAYER HEALTH
                //---------------------------------         
                if (DEDUCT_HEALTH_OF_PLAYER == true)
                {
                    // The result is not clamped. With health 3 and damage 5 it becomes -2, and the
                    // check above then ignores further hits.
                    Player.player_health -= DAMAGE_AMOUNT;
                }
            }
        }


        //---------------------------------
        // ENEMY HIT DETECTED
        //---------------------------------   
        if (other.tag == "enemy_body")
        {
            // The enemy_body tag sits on a collider whose parent chain holds the SentientEnemy.
            otherEnemy = other.GetComponentInParent<SentientEnemy>();


            //---------------------------------
            // ENEMY IS HURT
            //---------------------------------         
            if (TEAM == "A" && otherEnemy.enemy_health > 0)
            {
                // Friendly enemies, where neither flag is set, get no sound, knockback, blood or
                // damage.
                if (otherEnemy.MIND_STATE_NEUTRAL == true || otherEnemy.MIND_STATE_HOSTILE == true)
                {
                    //---------------------------------
                    // PLAY AUDIO
                    //---------------------------------   
                    otherEnemy.enemyAudio.FleshImpactSound();

                    //---------------------------------
                    // CALCULATE HIT BACK FORCE
                    //---------------------------------         
                    if (enemy.facingLeft == true)
                    {
                        otherEnemy.KNOCK_BACK = -HIT_BACK_FORCE;
                        // EnemyHurtDynamic receives the signed force and ENEMY_ANIM_STATE. On this
                        // facing-left path KNOCK_BACK is also written directly.
                        otherEnemy.EnemyHurtDynamic(-HIT_BACK_FORCE, 0, ENEMY_ANIM_STATE, false);
                    }
                    else
                    {
                        otherEnemy.EnemyHurtDynamic(HIT_BACK_FORCE, 0, ENEMY_ANIM_STATE, false);
                    }

                    //---------------------------------
                    // DRAW BLOOD EFFECTS
                    //---------------------------------                         
                    if (DRAW_BLOOD == true)
                    {
                        otherEnemy.DrawBlood();
                    }

                    if (DRAW_BLOOD_SPLURT == true)
                    {
                        otherEnemy.DrawBloodSplurt();
                    }

                    if (DRAW_BLOOD_SPLATTER == true)
                    {
                        otherEnemy.DrawBloodSplatter();
                    }


                    //---------------------------------
                    // ENEMY HEALTH
                    //---------------------------------         
                    if (DEDUCT_HEALTH_OF_ENEMIES == true)
                    {
                        // Unclamped like the player case; the enemy_health > 0 check above stops
                        // hits once it reaches zero or less.
                        otherEnemy.enemy_health -= DAMAGE_AMOUNT;
                    }
                }
            }
        }
    }
    
}
