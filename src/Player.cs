using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {


    // Global Vars
    private GlobalVars globalvars;


    // Set Team
    public string TEAM = "A";  // Used for creating strcutacture

    /// <summary>
    /// Static, so every Player instance shares one alive flag. resetPlayer and the death methods
    /// are the only places that change it here.
    /// </summary>
    public static bool PLAYER_ALIVE = true;

    /// <summary>
    /// Static, so the health total survives across instances. Update starts a death when it drops
    /// to 0 or below while PLAYER_ALIVE is still true.
    /// </summary>
    public static int player_health;

    // Player max health
    public int player_max_health = 3;

    // Player start pos
    public Vector2 playerPosX;

    // Assasin Claw Falling
    public bool player_is_falling;

    [HideInInspector]
    public int KNOCK_BACK;
  




    //
    public float jog__speed = 10f;
    public int jog_max_speed = 10;

    // Swim speed
    public int swim_speed = 8;

    [Header("Player Parent Object - this is used if player needs to be reattached to it")]
    [SerializeField] private GameObject ParentObj;

    // Gravity Y strength - 15
    [SerializeField] public int gravity_total = 15;

    // Fall timer
    public float playerFallTimer;
    public float playerFallFar;
    private float playerFall_time_total = 4f;
    public float playerFall_far_total = 30f;
    public float playerFall_too_far = 50f;

    // Jump
    public float jump_timer;
    public float jump_timer_total = 20f;
    public float jump_mid_total = 10f;
    [SerializeField] public float PLAYER_JUMP_FORCE = 1200f;
    [SerializeField] public float PLAYER_JUMP_FORCE_MID = 500f;

    // Crawl timer
    public float crawl_timer;
    private float crawl_timer_total = 4f;
    public float crawl_speed = 3f;

    // Cover timer
    public float cover_timer;
    private float cover_timer_total = 4f;


    // Player animation state tracker
    public string playerAnimState;

    //Get climb up force
    private float PLAYER_CLIMB_UP_X = 8f;
    private float PLAYER_CLIMB_UP_Y = 9f;

    // Get jump up force
    private float PLAYER_VAULT_UP_Y = 18f;
    private float PLAYER_VAULT_UP_X = 8f;

    //Get crawl vault up force
    private float PLAYER_CRAWL_UP_Y = 17f;

    // Hit - player
    private int PLAYER_HIT_X = 8;
    private int PLAYER_HIT_Y = 14;

    // Attack close - player
    private int PLAYER_CLOSE_ATTACK_X = 8;
    private int PLAYER_CLOSE_ATTACK_X_TOTAL = 8;

    // Evade speeds
    private int EVADE_SPEED = 8;
    private int EVADE_SPEED_2 = 12;

    // Barefoot for landing animation selection
    public int PLAYER_FEET_BARE_FOOT;

    // Wait timer
    private int PLAYER_IDLE_WAIT_TIMER;
    private int PLAYER_IDLE_WAIT_TIMER_TOTOL = 500;

    // Attack timer
    private int player_attack_timer;

    // Attack close cooldown timer
    private int player_random;

    // wall push timer
    [HideInInspector]
    public int push_timer;

    // Set Mind Bond particles state
    public bool MIND_PARTICLE_ACTIVE;


    // SIDE CHARACTERS
    // Skeleton Animator
    public Spine.Unity.SkeletonAnimator pSkeleton;

    // Hunter skins
    public int SKIN_HUNTER;

    // Player crouch state
    public bool PLAYER_CROUCH;

    // Player collider setting
    private float playerColliderX;
    private float playerColliderY;
    private float playerColOffsetX;
    private float playerColOffsetY;

    private float playerColCrawlOffsetX = 0.04342148f;
    private float playerColCrawlOffsetY = 0.499769f;

    private float playerColCrawlX = 0.5265276f;
    private float playerColCrawlY = 1.009262f;

    // Player Angle
    public bool PLAYER_ANGLE;
    public int angle_timer;
    private int angle_timer_total = 4;

    // Player Swim
    public bool PLAYER_SWIM;
    public int swim_timer;
    public int swim_timer_total = 4;




    [Header("Player prefab particles")]
    [SerializeField] public GameObject bloodParticle;
    public GameObject bloodSplatterParticle;
    public GameObject bloodSplurtParticle;
    public GameObject mindParticles;
    public GameObject mindParticlesParent;
    public GameObject rejectedSoul;

    [Header("Projectile prefabs/prefabs")]
    public GameObject projectile_01;
    public GameObject projectile_02;


    [Header("Stink prefabs/prefabs")]
    public GameObject stink_projectile_01;

    [SerializeField] private GameObject explodePreFab;

    [SerializeField] public bool PLAYER_START_RIGHT;
    public bool PLAYER_START_RIGHT_RESPAWN;
    [SerializeField] public bool KILL_PLAYER;

    [SerializeField] public PlayerAudio playerAudio;
    [HideInInspector] private GameObject cam;


    // EXTERNAL DRIVERS
    // HUD
    public bool PLAYER_START_FALL_TIMER;
    public bool PLAYER_FALL_DEATH;
    [SerializeField]public bool PLAYER_JUMP_TIMER;

    // Player upthrust
    private int PLAYER_UPTHRUST;

    // SKELETON ANIMATOR CONTROLLER

    // THIS IS MAIN/STANDARD HUTU SKIN MODE
    [Header("SKELETON ANIMATOR CONTROLLERS")]
    [SerializeField] public RuntimeAnimatorController HuruController;
    [SerializeField] private AnimatorOverrideController DynastyHuru;
    [SerializeField] private AnimatorOverrideController NoirHuru; // Noir Huru ANIMATOR

    // Body Material Color to White Occlude
    [HideInInspector]
    public Material playerMat;

    // Visible Player Mesh
    [HideInInspector]
    private MeshRenderer playerVisible;

    // Player Controller
    public Rigidbody2D playerRB;
    public Animator playerAnim;
    public Transform playTransForm;
    public BoxCollider2D playerCollider;
    public Collider2D pCollider2D;
    public Transform playerTransData;


    // Player direction facing
    public bool facingRight;

    // Player animation Bools
    public bool playerIsRunning;
    public bool playerCasual;

    // Button States
    public bool btn_right_active;
    public bool btn_left_active;
    public bool btn_jump_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_attack_one_active;
    public bool btn_stance_active;
    public bool btn_stance_TAP_active;
    public bool btn_evade_active;
    public bool btn_mind_active;
    public bool btn_emote_active;
    public bool btn_reject_active;
    public bool btn_swap_active;

    void Start() {
        // The components are cached once here. Later code assumes Rigidbody2D, BoxCollider2D,
        // Animator, SkeletonAnimator and MeshRenderer are all on this object.
        globalvars = GetComponent<GlobalVars>();


        // Grab player's components
        playerRB = GetComponent<Rigidbody2D>();
        playerCollider = GetComponent<BoxCollider2D>();
        pCollider2D = GetComponent<Collider2D>();
        playerAnim = GetComponent<Animator>();
        pSkeleton = GetComponent<Spine.Unity.SkeletonAnimator>();
        playTransForm = GetComponent<Transform>();

        // Grab camera basic
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        // Keep track of player starting position to allow respawns
        playerPosX = playTransForm.position;
        playerPosX = new Vector2(playTransForm.position.x, playTransForm.position.y);

        // Set a few things
        playerTransData = playTransForm;

        // Highlights
        playerFallTimer = 0;

        facingRight = false;

        

        playerCasual = true;

        // Ensure full health
        player_health = player_max_health;


        // Ensure that the player is facing the right direction at start. We need this 
        // because player sprite is opposite facing the "right" when facing right.
        if (PLAYER_START_RIGHT) {
            FlipPlayer();
        }
        PLAYER_START_RIGHT_RESPAWN = PLAYER_START_RIGHT;


        // The standing collider is captured once so crawl states can shrink it and later restore
        // it.
        playerColliderX = playerCollider.size.x;
        playerColliderY = playerCollider.size.y;
        playerColOffsetX = playerCollider.offset.x;
        playerColOffsetY = playerCollider.offset.y;


        playerVisible = GetComponent<MeshRenderer>();

        // A skin kept from an earlier scene is applied again; 0 keeps the standard skin.
        if (GlobalVars.GLOBAL_SKIN > 0) {
            SKIN_HUNTER = GlobalVars.GLOBAL_SKIN;
            if (SKIN_HUNTER == 1) {
                
                DynastySkin();
                

            }
            if (SKIN_HUNTER == 2) {
                
                NoirSkin();
               
            }
            if (SKIN_HUNTER == 3) {

                DetectiveSkin();

            }
        }
    }

    void Update() {

        // DEATH_EVENT_COMPLETE is cleared in the same frame, so each completed death schedules the
        // two resets only once. Enemies reset at 4 s and the player at 4.3 s, so enemies are
        // already respawning when the player reappears.
        if (GlobalVars.DEATH_EVENT_COMPLETE) {
            Invoke("resetEnemies", 4f);
            Invoke("resetPlayer", 4.3f);
            GlobalVars.DEATH_EVENT_COMPLETE = false;
        }


        //-- CONTROLLER START: EXTERNAL DRIVERS

        if (GlobalVars.PLAYER_CONTROLLER) {

            // Jump

            if (Input.GetButtonDown("Jump")) {

                // btn_jump_active is set even while PAUSE_HARD is on. FixedUpdate reads it for
                // climbing out of a hang, so that still reacts to the press.
                if (!GlobalVars.PAUSE_HARD) {

                    if (!btn_emote_active) {

                        PlayerJump();

                    }

                }
                btn_jump_active = true;
            }
            else {
                btn_jump_active = false;
            }

            // Attack Close
            if (Input.GetButtonDown("AttackOne")) {

                if (!GlobalVars.PAUSE_HARD) {

                    if (!btn_emote_active) {

                        PlayerAttackOne();

                    }

                }
                btn_attack_one_active = true;
            }
            else {
                btn_attack_one_active = false;
            }


            // EVADE
            if (Input.GetButtonDown("Evade")) {

                if (!GlobalVars.PAUSE_HARD) {

                    if (!btn_emote_active) {

                        Evade();

                    }

                }
                btn_evade_active = true;
            }
            else {
                btn_evade_active = false;
            }

            // STANCE
            if (Input.GetButton("Tendril")) {

                if (!GlobalVars.PAUSE_HARD) {

                    if (!btn_emote_active) {

                        HunterStance();

                    }
                    
                }
                btn_stance_active = true;
            }
            else {
                playerAnim.SetBool("do_h_stance", false);
                btn_stance_active = false;
            }
            // Separate one-frame tap flag for the same button; btn_stance_active stays true for as
            // long as the button is held.
            if(Input.GetButtonDown("Tendril")) {
                btn_stance_TAP_active = true;
            } else {
                btn_stance_TAP_active = false;
            }
            // Mind Bond
            if (Input.GetButton("MindBond")) {

                if (!GlobalVars.MIND_BOND_SEDUCE_CONFIRM) {

                    if (!GlobalVars.FORCE_M_BOND_SCREEN_VANISH) {

                        if (!GlobalVars.PAUSE_HARD) {

                            if (!btn_emote_active) {

                                MindBond();

                                btn_mind_active = true;

                            }

                        }
                    }
                }

            }
            else {

                // While a seduce confirm is pending, releasing the button leaves do_mind_bond set,
                // so the bond animation is not cut off.
                if (!GlobalVars.MIND_BOND_SEDUCE_CONFIRM) {

                    playerAnim.SetBool("do_mind_bond", false);

                }

                btn_mind_active = false;
            }


            // Emote - Provocation
            float emoteInput = Input.GetAxis("Emote");
            // Emote is read as an axis, so any positive deflection counts as pressed.
            // btn_emote_active then blocks jump, attack, evade, stance, mind bond, running and
            // turning.
            if (emoteInput > 0) {

                if (!GlobalVars.PAUSE_HARD) {

                    Emote();
                    btn_emote_active = true;
                }

            }
            else {
                btn_emote_active = false;

            }


            // EMOTE KEY (prepare to draw sword)
            if (Input.GetButton("EmoteKey")) {

            }


            // Reject - Noir & Dynasty Huru
            if (Input.GetButton("Reject")) {

                // btn_reject_active works as a latch: RejectSoul fires once per press and can fire
                // again only after release. The latch is set only when not paused, so a press made
                // during a pause is retried every frame until the pause ends.
                if (!btn_reject_active) {

                    if (!GlobalVars.PAUSE_HARD) {



                        // Only skins 1 and 2 can reject. Skin 0 and skin 3 still set the latch but
                        // do nothing.
                        if (SKIN_HUNTER == 1 || SKIN_HUNTER == 2) {

                            RejectSoul();
                            

                            Debug.Log("reject skin");
                        }

                        btn_reject_active = true;
                    }
                }

            }
            else {
                playerAnim.SetBool("do_reject", false);
                btn_reject_active = false;
            }


            // Character Swap - Bunraku
            float swapInput = Input.GetAxis("Swap");

            if (swapInput > 0) {

                if (!GlobalVars.PAUSE_HARD) {

                    Debug.Log("swap button pressed!");

                btn_swap_active = true;
                }

            }
            else {
                btn_swap_active = false;


            }

        }
        // -- CONTROLLER END: EXTERNAL DRIVERS




        // PLayer Death enter state
        if (player_health <= 0 && PLAYER_ALIVE == true) {

            // Death is not entered during a hard pause; health 0 stays pending and fires on the
            // first unpaused frame.
            if (!GlobalVars.PAUSE_HARD) {


                PlayerDeath();

            }
        }



        // HUNTER: Player Skin Attack 3 Layers

        if (SKIN_HUNTER == 0) {

            // Layer 7 carries the skin-1 attack overlay. It is fully off for skin 0 and fully on
            // for skin 1; skins 2 and 3 leave whatever weight it last had.
            playerAnim.SetLayerWeight(7, 0);

        }
        else if (SKIN_HUNTER == 1) {

            playerAnim.SetLayerWeight(7, 1);


            // Between 10% and 40% of a base attack clip, skin 1 replaces it with its own attack.
            // Since that replacement is no longer the named state, the swap happens once per
            // attack.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fatter_cut")) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4) {



                        playerAnim.Play("dynasty_upper_cut");

                    }
                }

            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one")) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4) {



                        playerAnim.Play("dynasty_attack_right");

                    }
                }

            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_two")) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4) {

                        playerAnim.Play("dynasty_attack_left");

                    }
                }
            }

            // stance_attack_one starts its swap window at 20% instead of 10%.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one")) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4) {

                        playerAnim.Play("dynasty_upper_cut");

                    }
                }
            }


        }
    }





    void FixedUpdate() {

        //Disable Move Neutral when JoyStick is present
        float horizontalInput = Input.GetAxis("Horizontal");
        float horizontalDpadInput = Input.GetAxis("DpadX");
        // moveNeutral clears both horizontal flags whenever either the stick or the d-pad reads
        // zero. The checks below then set a flag again from whichever source is pushed, so the
        // flags only reflect this physics step.
        if (horizontalInput == 0 || horizontalDpadInput == 0) {

            moveNeutral();

        }

        float verticalInput = Input.GetAxis("Vertical");
        float verticalDpadInput = Input.GetAxis("DpadY");
        // The same rule applies on the vertical axis: clear both flags, then let the stick or
        // d-pad set them again.
        if (verticalInput == 0 || verticalDpadInput == 0) {

            moveNeutralY();

        }

        // Player Controller: X (Horizontal) and Y (vertical)

        if (GlobalVars.PLAYER_CONTROLLER) {
            // Player Left X: ling joystick Disabled
            if (horizontalInput < 0 || horizontalDpadInput < 0) {

                moveLeft();

            }

            // Player Right X: ling joystick Disabled
            if (horizontalInput > 0 || horizontalDpadInput > 0) {

                moveRight();

            }

            // Player Down X: ling joystick Disabled
            if (verticalInput < 0 || verticalDpadInput < 0) {

                moveDown();

            }

            // Player Up X: ling joystick Disabled
            if (verticalInput > 0 || verticalDpadInput > 0) {

                moveUp();

            }
        }





        //-- CONTROLLER END: EXTERNAL DRIVERS





        // Run Turn Animation state
        if (!PLAYER_ANGLE) {

            // While no angle is requested, rotation eases back to upright at 30 × deltaTime per
            // step. At a 0.02 s step that is 60% of the remaining angle each step.
            Quaternion newRotation = transform.rotation;
            Quaternion upRotation = Quaternion.Euler(0, 0, 0);

            transform.rotation = Quaternion.Lerp(newRotation, upRotation, Time.deltaTime * 30);

        }

        // Player Angle Lerp Angle Recovery
        if (PLAYER_ANGLE) {
            // PLAYER_ANGLE holds for angle_timer_total physics steps (4) before the upright
            // recovery above resumes.
            angle_timer++;

            if (angle_timer >= angle_timer_total) {
                angle_timer = 0;
                PLAYER_ANGLE = false;
            }
        }



        // Jog Movements Left and Right
        // Invulernerable to damage at (PLAYER_ALIVE) == true

        if (PLAYER_ALIVE && !GlobalVars.PAUSE_HARD) {


            // Jog rules.
            if (btn_left_active) {

                // facingRight false means the player is moving left. Velocity is driven only in
                // turn or run; idle-like states just request the run animation.
                if (!facingRight) {

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("turn") ||
                       playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {
                        playerRB.velocity = new Vector2(-jog__speed, 0);
                    }

                    // Animator state rules: You can't change movement direction in this animator state.  
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {

                        playerRun();
                    }

                    // Player has landed on feet from fall test. Animation to show one foot hits first, making run look bad.
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land")) {

                        // Landing straight into a run goes through run_stumble with layer 1 at
                        // full weight, so the landing clip does not blend into the run.
                        playerAnim.SetLayerWeight(1, 1);
                        playerAnim.Play("run_stumble");
                        playerRun();



                    } 


                }
                else if (facingRight) {

                    // Animator state rules: You can't change movement direction in this animator state.  
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall") || playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land") || 
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall") || playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {

                        TurnPlayer();
                    }

                }



                // Run turn back if running
                if (facingRight) {


                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {

                        // This inner check never matches while the outer "run" check holds,
                        // because layer 0 is in one state at a time. Only TurnRunPlayer runs here.
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall")) {

                            playerAnim.SetLayerWeight(1, 1);
                            playerAnim.SetTrigger("do_run_stumble");

                            
                        }
                        TurnRunPlayer();
                        

                    }
                    

                }




            }

            // Right rules
            else if (btn_right_active) {


                if (facingRight) {


                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("turn") ||
                       playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {
                        playerRB.velocity = new Vector2(jog__speed, 0);
                    }

                    // Animator state rules: You can't change movement direction in this animator state.  
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {

                        playerRun();
                    }

                    // Player has landed on feet from fall test. Animation to show one foot hits first, making run look bad.
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land")) {

                        // Set all layers to blank to get move funciona

                        playerAnim.SetLayerWeight(3, 0);
                        playerAnim.SetLayerWeight(1, 1);
                        RunStumble();
                        playerRun();



                    }


                }
                else if (!facingRight) {


                    // Animator state rules: You can't change movement direction in this animator state.
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land") ||
                        playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")) {

                        TurnPlayer();

                    }

                }



                if (!facingRight) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {

                        TurnRunPlayer();

                    }
                }
            }

            // STOPPER
            if (!btn_left_active && !btn_right_active || btn_left_active && btn_right_active) {

                playerRB.velocity = Vector2.zero;

                // Running animation
                playerAnim.SetBool("do_jog_l", false);

                // Crawling
                playerAnim.SetBool("do_crawl_walk", false);

                // Swimming
                playerAnim.SetBool("do_swim_forward", false);





                btn_left_active = false;
                btn_right_active = false;
            }


            if (btn_down_active) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2")) {

                    // Dropping from a hang waits until 30% into the hang clip, and only when
                    // neither a climb nor a release is already in progress. LET_GO then blocks a
                    // second release.
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3) {
                        if (!GlobalVars.CLIMB_UP) {
                            if (!GlobalVars.LET_GO) {
                                playerAnim.Play("fall");


                                playerAnim.SetLayerWeight(4, 0);
                                playerAnim.SetLayerWeight(3, 0);
                                playerAnim.SetLayerWeight(2, 0);
                                playerAnim.SetLayerWeight(1, 0);

                                // Both fall counters are reset before gravity is restored, so the
                                // drop starts a fresh fall measure rather than adding to an
                                // earlier one.
                                playerFallTimer = 0;
                                playerFallFar = 0f;
                                playerRB.gravityScale = gravity_total;
                                PLAYER_START_FALL_TIMER = false;
                                playerFallTimer = 0;
                                playerFallFar = 0f;
                                GlobalVars.LET_GO = true;

                            }
                        }
                    }
                }
            }


            if (btn_up_active) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang")) {
                    if (!GlobalVars.LET_GO) {
                        if (!GlobalVars.CLIMB_UP) {
                            // Climbing up also waits for 30% of the hang. CLIMB_UP is set so later
                            // steps do not restart the climb.
                            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3) {

                                playerAnim.SetLayerWeight(2, 0);
                                playerAnim.SetLayerWeight(1, 0);
                                playerAnim.Play("hang_climb_up");
                                GlobalVars.CLIMB_UP = true;

                            }
                        }
                    }
                }
            }

            if (btn_up_active) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2")) {
                    if (!GlobalVars.LET_GO) {
                        if (!GlobalVars.CLIMB_UP) {
                            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3) {

                                playerAnim.SetLayerWeight(2, 0);
                                playerAnim.SetLayerWeight(1, 0);
                                playerAnim.Play("hang_climb_up_2");
                                GlobalVars.CLIMB_UP = true;

                            }
                        }
                    }
                }
            }



            // Can also climb up by pressing spacebar
            if (btn_jump_active) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang")) {



                    // The jump-to-climb path ignores LET_GO and the 30% wait, and it does not set
                    // CLIMB_UP. Until the state changes, it replays hang_climb_up on every step
                    // where jump reads as pressed.
                    if (!GlobalVars.CLIMB_UP) {

                        playerAnim.SetLayerWeight(2, 0);
                        playerAnim.SetLayerWeight(1, 0);
                        playerAnim.Play("hang_climb_up");

                    }
                }
            }

            // Can also climb up by pressing spacebar (for behind hang 2)
            if (btn_jump_active) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2")) {



                    if (!GlobalVars.CLIMB_UP) {

                        playerAnim.SetLayerWeight(2, 0);
                        playerAnim.SetLayerWeight(1, 0);
                        playerAnim.Play("hang_climb_up_2");

                    }
                }
            }


        }


        //Disable Jump  
        if (PLAYER_ALIVE && !GlobalVars.PAUSE_HARD) {

            // Animate Crouch to Jog
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                if (btn_left_active) {

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                        playerRB.velocity = new Vector2(-jog__speed, 0);

                    }

                }
                else if (btn_right_active) {


                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                        playerRB.velocity = new Vector2(jog__speed, 0);

                    }

                }
            }






            // If jump on ground the state can be changed or overridden to midair speed value
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_forward") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_neutral") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_jump")) {




                // In jump states the whole velocity vector is overwritten, so holding a direction
                // zeroes the vertical speed. The jump rise comes from the forces added in the jump
                // timer block below.
                playerRB.gravityScale = gravity_total;

                if (btn_left_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        FlipPlayer();

                    }
                    else if (!facingRight) {

                        playerRB.velocity = new Vector2(-jog__speed, 0);

                    }
                }

                if (btn_right_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        playerRB.velocity = new Vector2(jog__speed, 0);

                    }
                    else if (!facingRight) {

                        FlipPlayer();

                    }
                }
            }

            // If in falling animation state made player speed mobility less
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling")) {

                // Falling uses gravity_total + 2 (15 + 2 = 17) and only 4 units of sideways speed.
                // A press against the facing direction flips the player before any speed is
                // applied.
                playerRB.gravityScale = gravity_total + 2;

                if (btn_left_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        FlipPlayer();

                    }
                    else if (!facingRight) {

                        playerRB.velocity = new Vector2(-4f, 0);

                    }
                }

                if (btn_right_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        playerRB.velocity = new Vector2(4f, 0);


                    }
                    else if (!facingRight) {

                        FlipPlayer();

                    }
                }
            }



            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_land")) {

                // swim_land moves at swim_speed instead of jog speed, and pressing jump there
                // starts a swim jump.
                playerRB.gravityScale = gravity_total;

                if (btn_left_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        FlipPlayer();

                    }
                    else if (!facingRight) {

                        playerRB.velocity = new Vector2(-swim_speed, 0);

                    }
                }

                if (btn_right_active) {

                    // if player is facing the wrong way
                    if (facingRight) {

                        playerRB.velocity = new Vector2(swim_speed, 0);


                    }
                    else if (!facingRight) {

                        FlipPlayer();

                    }
                }

                if (btn_jump_active) {


                    SwimJump();

                }
            }
        }


        // Jump timer - triggered from PlayerJump() in player.cw
        if (PLAYER_JUMP_TIMER == true) {


            // If jump button is pressed and timer count begind a slow jump follows until jump_mid_total seconds
            jump_timer++;
            // Force is added only while a jump state is current. If the jump is interrupted, the
            // timer keeps counting to its total but adds nothing.
            if (jump_timer < jump_mid_total) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_neutral") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_forward")) {

                    playerRB.AddForce(new Vector2(0, PLAYER_JUMP_FORCE));

                }
            }

            if (jump_timer >= jump_mid_total) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_neutral") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("jump_forward")) {

                    playerRB.AddForce(new Vector2(0, PLAYER_JUMP_FORCE_MID));

                }
            }



            if (jump_timer >= jump_timer_total) {

                jump_timer = 0;
                PLAYER_JUMP_TIMER = false;



            }
        }




        // Determine animator state falling timers
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") ||
           playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") ||
           playerAnim.GetCurrentAnimatorStateInfo(0).IsName("vulnerable_fall") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("mind_bonding") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("just_landed") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding")) {


            PLAYER_START_FALL_TIMER = true;

        }
        else {
            playerFallTimer = 0;
            PLAYER_START_FALL_TIMER = false;




        }

        // Animation fall start timer - KEEP DISABLED PAUSE_HARD triggers true to quickly in 3 sequence frames. Using PAUSE_SOFT which is the built in delay
        if (PLAYER_START_FALL_TIMER) {

            // The counter counts only when PAUSE_SOFT is off, because PAUSE_HARD switches on too
            // quickly to gate it.
            if (!GlobalVars.PAUSE_SOFT) {

            playerFallTimer++;


            }

        }
        else {

            playerAnim.SetBool("do_fall_timer", false);
            playerFallTimer = 0;

        }



        // Start fall timer
        if (playerFallTimer >= playerFall_time_total) {


            // Animator Set - Setup fall

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("mind_bonding") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("just_landed") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding")) {



                playerAnim.SetLayerWeight(3, 0);
                playerAnim.SetLayerWeight(2, 0);
                playerAnim.SetLayerWeight(1, 0);

                playerAnim.SetBool("do_jog_l", false);

                // Don't roll into crawl if falling
                playerAnim.SetBool("do_crawl_walk", false);

                playerAnim.Play("fall");
                player_is_falling = true;

                playerRB.gravityScale = gravity_total;


            }


        }

        // Fall Death - Far Fall - Could be -4 y from floor position
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling")) {
            // playerFallFar goes up by 1 for each unpaused physics step spent in a falling state.
            // Ground clears it on landing, and so do the climb, vault, swim, cinematic, takedown,
            // death-air, crawl-climb, hang-drop and respawn paths.
            if (!GlobalVars.PAUSE_HARD) {

                playerFallFar++;


            }

        }


        // Fall Far death
        if (playerFallFar >= playerFall_too_far) {

            // Set player data regarding falling dead.
            // Used to verify player is dead and falling dead
            PLAYER_FALL_DEATH = true;


        }



        //--- Idle Animation State stuff
        //Disable speed in Idle animation state
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
            playerRB.velocity = new Vector2(0, 0);



            // The idle timer counts physics steps. After 500 steps (10 s at 0.02 s), skin 0 plays
            // an idle wait. Other skins keep counting without resetting.
            PLAYER_IDLE_WAIT_TIMER++;

            // Just standing around wait animation play - Only for hunter
            if (PLAYER_IDLE_WAIT_TIMER >= PLAYER_IDLE_WAIT_TIMER_TOTOL) {

                if (SKIN_HUNTER == 0) {


                    idleWait();
                    PLAYER_IDLE_WAIT_TIMER = 0;

                }

            }
        }
        else {
            PLAYER_IDLE_WAIT_TIMER = 0;
        }


        // Disable speed and movement in hanging animation state
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_2")) {

            // This is to prevent player going back to running in animation
            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(6, 0);

            playerRB.velocity = new Vector2(0, 0);
            playerRB.AddForce(new Vector2(0, 0));
        }


        // Climbing up the pipe
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hang_climb_up_2")) {

            playerFallFar = 0f;
            playerFallTimer = 0;
            PLAYER_FALL_DEATH = false;

            // Climb velocity starts halfway through the clip. Before that the player stays put
            // from the hang freeze.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5) {

                if (facingRight) {

                    playerRB.velocity = new Vector2(PLAYER_CLIMB_UP_X, PLAYER_CLIMB_UP_Y);

                }
                else {

                    playerRB.velocity = new Vector2(-PLAYER_CLIMB_UP_X, PLAYER_CLIMB_UP_Y);

                }
            }
        }


        // Vaulting up the pipe
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("vault_up")) {

            playerFallFar = 0f;
            playerFallTimer = 0;
            PLAYER_FALL_DEATH = false;

            // The vault pushes only between 10% and 70% of the clip and holds the player still at
            // both ends, so the arc is set by the clip timing.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7) {
                    if (facingRight) {

                        playerRB.velocity = new Vector2(PLAYER_VAULT_UP_X, PLAYER_VAULT_UP_Y);

                    }
                    else {

                        playerRB.velocity = new Vector2(-PLAYER_VAULT_UP_X, PLAYER_VAULT_UP_Y);

                    }
                }
                else {
                    playerRB.velocity = new Vector2(0, 0);
                }
            }
            else {

                playerRB.velocity = new Vector2(0, 0);


            }
        }


        // Wall Jump detection
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_on")) {

            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(6, 0);

            // Clinging to the wall holds a constant upward 7, which cancels gravity instead of
            // leaving the player at rest.
            playerRB.velocity = new Vector2(0, 7);
            playerRB.AddForce(new Vector2(0, 0));


            // Jump left off wall
            if (!facingRight) {

                // The jump off the wall goes away from it: facing left plays wall_jump_off_left,
                // which the block below launches to the right (+jog speed).
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1 && btn_jump_active) {

                    playerAnim.Play("wall_jump_off_left");
                    playerFallTimer = 0f;

                }
            }

            // Jump right off wall
            if (facingRight) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.1 && btn_jump_active) {

                    playerAnim.Play("wall_jump_off_right");
                    playerFallTimer = 0f;

                }

            }

            // Attack
            if (btn_attack_one_active) {

                playerAnim.Play("attack_air");

            }


            // Go back to fall
            if (!facingRight) {

                if (btn_right_active) {

                    playerAnim.Play("fall");

                }
            }
            if (facingRight) {

                if (btn_left_active) {

                    playerAnim.Play("fall");

                }
            }
        }



        // Wall Jump off --- The wall jump forces are taking place here. Easier since we have not moved outside the animator state for the jumping off the wall. We are only animating  No move logic done in this script.
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_left") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_right")

            ) {


            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(6, 0);

            // In the first half of the clip the launch velocity (±jog, 15) is reapplied on every
            // step. In the second half, the stick can steer at 4 units and flip the facing.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("wall_jump_off_left")) {
                    
                        playerRB.velocity = new Vector2(jog__speed, 15);
                    

                } else {
                    playerRB.velocity = new Vector2(-jog__speed, 15);
                }
            }



            // Player may change direction in the second half of the jump
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5f) {




                if (btn_right_active) {


                        playerRB.velocity = new Vector2(4, 0);
                        
                        if (!facingRight) {

                            FlipPlayer();
                        
                        
                        }

                }
                else if (btn_left_active) {


                        playerRB.velocity = new Vector2(-4, 0);
                        if (facingRight) {

                            FlipPlayer();

                        }

                }

            }

        }


        // Player when in cinematic animation state - Discussion - Move Player in Animator controller instead or parent object
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cinematic")) {
            playerFallTimer = 0f;
            playerFallFar = 0f;
            PLAYER_FALL_DEATH = false;
            playerRB.velocity = new Vector2(0, 0);

        }


        // Level complete walkout walk east
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("exit")) {

            if (!facingRight) {

                playerRB.velocity = new Vector2(-jog__speed, 0);

            }
            else {
                playerRB.velocity = new Vector2(jog__speed, 0);
            }
        }


        // Push Wall
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")) {

            playerAnim.SetLayerWeight(3, 0);
            playerRB.velocity = new Vector2(0, 0);



        }


        // Player lands
        // Player lands after a double jump and a fall is 
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land")) {

            playerAnim.SetLayerWeight(3, 0);
            // land and land_fall are left immediately for idle_hunter_ease. The run-stumble check
            // in the jog block only sees them if it runs in the same step.
            playerAnim.Play("idle_hunter_ease");

            playerRB.velocity = new Vector2(0, 0);

            // Evade when landing
            if (btn_evade_active) {

                Evade();

            }


        }

        // Player lands after a double jump and a fall is 
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("land_fall")) {

            playerAnim.SetLayerWeight(3, 0);
            playerAnim.Play("idle_hunter_ease");

            playerRB.velocity = new Vector2(0, 0);

            // Evade when landing
            if (btn_evade_active) {

                Evade();

            }


        }

        // Player/parent object set to 0 speed to eliminat ego sliding away from hanging animation state
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("warping")) {

            playerRB.velocity = new Vector2(0, 0);


        }

        // Player sliding and button release
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding")) {

            playerAnim.SetLayerWeight(1, 0);
            playerAnim.SetLayerWeight(2, 0);

            playerRB.velocity = new Vector2(0, 0);

            // Sliding Jump
            if (btn_jump_active) {

                PlayerJump();

            }


        }


        // Player take some one down - Standing
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("take_down_1") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("take_down_air")) {

            
            playerFallTimer = 0f;
            playerFallFar = 0f;
            PLAYER_FALL_DEATH = false;
            
            playerRB.velocity = new Vector2(0, 0);


        }

        // Player Attack One - Close in player drift forward to target, then retreat attack back. Costs tendril energy to perform
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")) {

            playerAnim.SetLayerWeight(6, 0);


            // The combo logic in PlayerAttackOne also runs every physics step during linker
            // states, so follow-up attacks chain while the button flag is set.
            PlayerAttackOne();


        }




        // Player Swim Controller
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming")) {

            playerFallFar = 0f;
            playerFallTimer = 0;
            PLAYER_FALL_DEATH = false;

            // Vertical speed is held at 0 while swimming, so the player stays on the surface and
            // keeps their horizontal drift.
            playerRB.velocity = new Vector2(playerRB.velocity.x, 0f);

        }

        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_jump")) {

            // A swim jump ends swim mode at once so the swim block does not pull the player back.
            swim_timer = 0;
            PLAYER_SWIM = false;

            playerFallFar = 0f;
            playerFallTimer = 0;
            PLAYER_FALL_DEATH = false;

            // The swim jump is held still up to 20%, gets the full jump force from 20% to 60%, and
            // gets the mid force from 60% on.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.2) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.6) {

                    playerRB.AddForce(new Vector2(0, PLAYER_JUMP_FORCE));



                }
            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6) {

                playerRB.AddForce(new Vector2(0, PLAYER_JUMP_FORCE_MID));

            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.2) {
                playerRB.velocity = new Vector2(0, 0);

            }

            playerAnim.SetBool("do_swim_jump", false);

        }


        // Player initiates attack on another unit
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")) {

            playerAnim.SetLayerWeight(4, 0);

            // Normal attack closing in - player sprint
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.2) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_two") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_three") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_four") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_double_dutch") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_skipping_rope") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one") && SKIN_HUNTER == 0 ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one") && SKIN_HUNTER == 3

                    ) {

                    if (!facingRight) {

                        // PLAYER_UPTHRUST is never assigned here, so it keeps its default of 0 and
                        // the dash stays level unless another script sets it.
                        playerRB.velocity = new Vector2(-PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                    }
                    else {

                        playerRB.velocity = new Vector2(PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                    }

                }
            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_four")) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.4) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7) {

                        if (!facingRight) {

                            playerRB.velocity = new Vector2(-PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                        }
                        else {

                            playerRB.velocity = new Vector2(PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                        }
                    }
                }

            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_triple_mantis")) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.2) {
                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7) {

                        if (!facingRight) {

                            // During fat_triple_mantis the stick can flip the facing mid-attack,
                            // and the dash follows the new side from the next step.
                            if (btn_right_active) {

                                FlipPlayer();
                            }

                            playerRB.velocity = new Vector2(-PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                        }
                        else {

                            if (btn_left_active) {

                                FlipPlayer();


                            }

                            playerRB.velocity = new Vector2(PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                        }
                    }
                }

            }


            // In any linker state, an evade may cancel the attack from 40% on.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4) {


                if (btn_evade_active) {

                    Evade();

                }



            }




        }

        // Player initiates ground attack on another unit
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_air")) {

            playerAnim.SetLayerWeight(4, 0);

            // Normal attack closing in - player sprint
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.2) {

                if (!facingRight) {

                    // The air attack only pops straight up (PLAYER_HIT_Y = 14) for its first 20%,
                    // then it stops dead. The facing has no effect.
                    playerRB.velocity = new Vector2(0, PLAYER_HIT_Y);

                }
                else {

                    playerRB.velocity = new Vector2(0, PLAYER_HIT_Y);

                }
            }
            else {
                playerRB.velocity = new Vector2(0, 0);

            }
        }




        // Player Evade
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded")) {

            // The evade moves along the facing for 80% of the clip. evade_2 uses 12 instead of 8.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8) {

                // Move player back on evade
                if (!facingRight) {

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade_2")) {

                        playerRB.velocity = new Vector2(-EVADE_SPEED_2, 0);

                    }
                    else {

                        playerRB.velocity = new Vector2(-EVADE_SPEED, 0);

                    }
                }
                else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("evade_2")) {

                    playerRB.velocity = new Vector2(EVADE_SPEED_2, 0);

                }
                else {

                    playerRB.velocity = new Vector2(EVADE_SPEED, 0);

                }


            }

            // Player Control while in evade
            // Player Jump
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.6) {

                // A jump can cancel the evade only in its first 60%.
                if (btn_jump_active) {

                    PlayerJump();

                }
            }

            // Turn player around while mid evade if you want
            if (!facingRight) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.3) {
                    if (btn_right_active) {

                        // this is lame
                        FlipPlayer();


                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3) {
                    if (btn_left_active) {

                        playerRun();

                    }
                }
            }

            // Turn player around while mid evade if you want
            if (facingRight) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3) {
                    if (btn_right_active) {

                        playerRun();
                    }
                }
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3) {
                    if (btn_left_active) {

                        // this is lame
                        FlipPlayer();
                    }
                }
            }
        }




        // Disable speed in Stance animation state
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("stance_attack_one")) {

            playerAnim.SetLayerWeight(4, 0);

        }


        // Player final fatty attack
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fatter_cut")) {
            playerAnim.SetLayerWeight(4, 0);

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8f) {

                if (!facingRight) {

                    playerRB.velocity = new Vector2(-PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                }
                else {

                    playerRB.velocity = new Vector2(PLAYER_CLOSE_ATTACK_X, PLAYER_UPTHRUST);

                }

            }
        }





        // Player Death controls
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("death")) {

            // Turn player's movement off completely.
            playerRB.velocity = new Vector2(0, 0);

        }

        // Player Death falling controls
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("death_hit_air")) {

            // Turn player's movement off completely.
            playerFallFar = 0f;
            playerFallTimer = 0f;
            PLAYER_FALL_DEATH = false;

            // Hit in the air, the body is thrown away from the facing and upward until 50%, then
            // downward from 60%. Between the two, the velocity from the step before is kept.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {


                if (facingRight) {

                    playerRB.velocity = new Vector2(-PLAYER_HIT_X, PLAYER_HIT_Y);

                }

                if (!facingRight) {

                    playerRB.velocity = new Vector2(PLAYER_HIT_X, PLAYER_HIT_Y);

                }
            }
            else if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f) {

                if (facingRight) {

                    playerRB.velocity = new Vector2(-PLAYER_HIT_X, -PLAYER_HIT_Y);

                }
                else if (!facingRight) {

                    playerRB.velocity = new Vector2(PLAYER_HIT_X, -PLAYER_HIT_Y);

                }
            }

        }

        // Player Death land controls
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("death_land")) {

            // Turn player's movement off completely.
            playerRB.velocity = new Vector2(0, 0);

        }



        // Player mind bond exit state
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("mind_bond_exit")) {

            // From 60% into mind_bond_exit, an evade restarts "evade" from frame 0.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6) {

                if (btn_evade_active) {

                    playerAnim.Play("evade", -1, 0f);

                }
            }
        }


        // Player Emote - Victory Pose Achievement 
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_fight")) {

            // The emote counts as finished at 80% of its clip, and only then is the global flag
            // raised.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8) {

                GlobalVars.EMOTE_FIGHT = true;
            }
        }






        // Player Brain Fatigue
            if (GlobalVars.ENEMIES_SEDUCED_TALLEY > GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX) {

                playerAnim.SetLayerWeight(5, 1);

                playerAnim.Play("brain_fatigued");


            }
            else {

                playerAnim.Play("brain_state_default");
                playerAnim.SetLayerWeight(5, 0);

            }



        // Player Near Death
        if (player_health == 1) {

            playerAnim.SetLayerWeight(6, 1);

            playerAnim.SetBool("do_near_death", true);

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {

                playerAnim.SetLayerWeight(6, 1);

            } else {

                playerAnim.SetBool("do_near_death", false);
                playerAnim.SetLayerWeight(6, 0);

            }
        }
        else {

            playerAnim.SetLayerWeight(6, 0);
            playerAnim.SetBool("do_near_death", false);
        }



        // Player Crawl
        // ************** CRAWL START ***************************************************








        // Player Crouch
        if (PLAYER_CROUCH) {

            // Overide the hang momentum so if player drifts off edge fall timer will not trigger, 
            // because ledges are executed by s multistate call.
            crawl_timer++;


            // This stops player shaking crouch momentum
            playerAnim.SetLayerWeight(1, 0);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(3, 0);

            if (crawl_timer >= crawl_timer_total) {
                crawl_timer = 0;
                // If player is in air behind ledge and animation needs finishing, button press is held here and canceled
                if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling")) {

                    PLAYER_CROUCH = false;
                    crawl_timer = 0;
                    playerAnim.Play("crawl_ease_out");

                }
                else {
                    PLAYER_CROUCH = false;
                    crawl_timer = 0;

                }

             }


            // If player is running and you want them to get into crawling mode without sliding
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {

                // Running straight into a crouch skips the slide by jumping to crawl_ease_in.
                playerAnim.Play("crawl_ease_in");

            }



            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_idle") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_walk")) {
                // Player can roll if crouching - Behavior for all enemies is built into enemy lib
                // The enemy lib tracks the collision to avoid player roling into enemies

                playerRB.gravityScale = gravity_total;

                playerRB.AddForce(new Vector2(0, 0));








                if (btn_evade_active) {

                    CrawlEvade();

                }








            }

        }






        // Player not crouching - restore standing collider
        else if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_ease_out") ||
            !playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_roll") ||
            !playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover")) {



            // This restores the standing box captured in Start. The crawl states below write the
            // crawl box again later in the same step, so the final size depends on block order.
            playerCollider.offset = new Vector2(playerColOffsetX, playerColOffsetY);
            playerCollider.size = new Vector2(playerColliderX, playerColliderY);

        }




        // Player Crawl Ease Out Animation
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_ease_out")) {

            playerRB.gravityScale = gravity_total;

            playerRB.AddForce(new Vector2(0, 0));





            // The crawl box has its X offset negated from the stored value (-0.0434), while its Y
            // offset, width and height are used as stored.
            playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
            playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);



            // Getting speed tracker - Continue forward run where you left off
            if (!facingRight) {

                playerRB.velocity = new Vector2(-crawl_speed, 0);

            }
            else {

                playerRB.velocity = new Vector2(crawl_speed, 0);

            }



        }



        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_roll")) {






            playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
            playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);



            playerRB.AddForce(new Vector2(0, 0));

            // Get some rolling - roll under obstacles or enemies








            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f) {

                // The roll moves at full jog speed from 20% of the clip, under the shrunk crawl
                // box.
                if (!facingRight) {

                    playerRB.velocity = new Vector2(-jog__speed, 0);

                }
                else {

                    playerRB.velocity = new Vector2(jog__speed, 0);

                }

            }
        }



        // Player Crawl Ease In Animation
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_ease_in")) {

            playerRB.velocity = new Vector2(0, 0);

            // Layer 8 is checked here. A pick_up on that layer is switched to its idle pose while
            // the base layer eases into the crawl.
            if (playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up")) {
                
                playerAnim.Play("pick_up_idle");
                
            }


        }



        if (PLAYER_CROUCH) {
            // Player crawl movement state
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_idle") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_walk") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_push_wall")) {

                playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
                playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);

                if (facingRight) {

                    if (btn_right_active) {

                        playerCrawl();
                        playerRB.velocity = new Vector2(crawl_speed, 0);

                    }
                    else if (btn_left_active) {

                        playerCrawlTurn();

                    }

                }
                else if (!facingRight) {

                    if (btn_left_active) {

                        playerCrawl();
                        playerRB.velocity = new Vector2(-crawl_speed, 0);

                    }
                    else if (btn_right_active) {

                        playerCrawlTurn();

                    }
                }
            }
        }
        else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")) {

            PLAYER_CROUCH = false;
            crawl_timer = 0;
            playerAnim.Play("crawl_ease_out");

        }

        // ************** CRAWL END ***************************************************
        //
        //

        // Player Crawl Vault Over
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_vault")) {

            playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
            playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);

            crawl_timer = 0;
            playerFallTimer = 0;
            playerFallFar = 0;
            PLAYER_FALL_DEATH = false;

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.8) {
                    if (!facingRight) {

                        // The crawl vault uses asymmetric horizontal speeds: 11 to the left, 12 to
                        // the right.
                        playerRB.velocity = new Vector2(-11, PLAYER_CRAWL_UP_Y);

                    }
                    else {

                        playerRB.velocity = new Vector2(12, PLAYER_CRAWL_UP_Y);

                    }
                }
            }
        }

        // Player Crawl Climb pipe
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_climb_up")) {

            playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
            playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);

            crawl_timer = 0;
            playerFallTimer = 0;
            playerFallFar = 0;
            PLAYER_FALL_DEATH = false;

            // Below 50% the player is held still. The inner "< 0.7" check never limits anything,
            // because every value under 0.5 is also under 0.7.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.5f) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7) {

                    playerRB.velocity = new Vector2(0, 0);

                }
            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.7f) {
                    if (!facingRight) {

                        playerRB.velocity = new Vector2(-6, 15.1f);

                    }
                    else {

                        playerRB.velocity = new Vector2(6f, 15.1f);

                    }
                }

                // Getting speed tracker - Continue forward run where you left off
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.7f) {
                    if (!facingRight) {

                        playerRB.velocity = new Vector2(-4, 0);

                    }
                    else {

                        playerRB.velocity = new Vector2(4, 0);

                    }
                }

            }
        }







        // Player Swimming 
        // ************** SWIM START ***************************************************

        if (PLAYER_SWIM) {

            // if hit player will exit swimming
            if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming")) {
                if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming_air")) {


                    SwimLand();
                    playerAnim.SetLayerWeight(2, 0);
                    playerAnim.SetLayerWeight(3, 0);


                }
            }
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_idle")) {

                if (facingRight && btn_right_active) {

                    SwimForward();

                }
                else if (!facingRight && btn_left_active) {

                    SwimForward();

                }
                else if (btn_left_active || btn_right_active) {

                    // Pressing against the facing from swim_idle plays the turn and also ends swim
                    // mode. Swim mode only lasts while it keeps being set from outside.
                    SwimTurn();
                    swim_timer = 0;
                    PLAYER_SWIM = false;

                }


            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_idle") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_forward")) {

                if (btn_jump_active) {

                    playerAnim.Play("swim_jump");

                }

                playerAnim.SetLayerWeight(2, 0);
                playerAnim.SetLayerWeight(3, 0);

            }

            // Swim mode expires after swim_timer_total (4) physics steps. The next block then
            // drops any remaining swimming state into fall.
            swim_timer++;
            // Reset swim
            if (swim_timer >= swim_timer_total) {
                swim_timer = 0;
                PLAYER_SWIM = false;

            }

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_forward")) {

                // Start gaining swim speed
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f) {
                    if (!facingRight) {

                        playerRB.velocity = new Vector2(-swim_speed, 0);

                    }
                    else {

                        playerRB.velocity = new Vector2(swim_speed, 0);

                    }
                }

                // Turn player around while in forward animation
                if ((facingRight && btn_left_active) || (!facingRight && btn_right_active)) {

                    SwimTurn();

                }



            }


            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_turn")) {

                //hit it too fast - exits swim
                if (btn_jump_active) {

                    playerAnim.Play("swim_jump");


                }

            }




        }
        else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming") && PLAYER_SWIM == false) {
            playerAnim.Play("fall");

        }





        // ************** SWIM END ***************************************************



        // Player Emote
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_stop")) {

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {

                GlobalVars.EMOTE_STOP = true;
            }
        }

        // Player respect
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_2") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_3") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_4")) {

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f) {

                GlobalVars.EMOTE_RESPECT = true;
            }
        }

        // Player disrespect
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_3") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4")) {

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8f) {

                GlobalVars.EMOTE_DISRESPECT = true;
            }
        }

        // Player emote is interrupted by jump
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting")) {

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.4f) {

                if (btn_jump_active) {

                    PlayerJump();
                }
            }

            // Player emote blocks evade after first few seconds
            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {

                if (btn_evade_active) {

                    Evade();

                }



            }

        }


        // Player investigating
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {

            // Face opposite direction to see alert_investigate
            if (!facingRight) {

                if (btn_right_active) {

                    TurnPlayer();

                }

                if (btn_left_active) {

                    playerRun();

                }
            }
            // Player D-pad Left with player facing R
            else {

                if (btn_left_active) {

                    TurnPlayer();

                }

                if (btn_right_active) {

                    playerRun();

                }

            }

        }


        // Player in take down animation - Freeze Movement speed
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("is_taken_down")) {

            playerRB.velocity = new Vector2(0, 0);

        }


        // Player pushing wall - force movement reset animation
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall")) {

            // Count frames in animation
            push_timer++;

            // Fke a delay in animation state by counting number of rounds in animation state
            if (push_timer >= 4) {

                playerAnim.SetBool("do_jog_l", false);

                // Force animator reset
                playerAnim.Play("run");

                push_timer = 0;

            }
        }
        else {

            push_timer = 0;
        }

        // Player anim state cover
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover")) {

            // Cover ends after cover_timer_total (4) steps, with the exit clip picked by the cover
            // type. The counter does not reset when cover is left.
            cover_timer++;
            if (cover_timer >= cover_timer_total) {

                // Force animator reset
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("cover_type_desk_idle")) {

                    playerAnim.Play("cover_type_desk_out");
                }
                else {

                    playerAnim.Play("cover_type_wall_out");

                }

                cover_timer = 0;


            }


            // Crawl code - new player collider after crawl unit been coded separately
            playerCollider.offset = new Vector2(-playerColCrawlOffsetX, playerColCrawlOffsetY);
            playerCollider.size = new Vector2(playerColCrawlX, playerColCrawlY);


            //
            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(4, 0);

        }


        // Knock player back arrow or bullet hit
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hit_medium") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("hurt_major")) {

            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.8f) {

                // KNOCK_BACK is a signed X speed set from outside. The sign picks the direction,
                // and it is applied for 80% of the hit clip.
                playerRB.velocity = new Vector2(KNOCK_BACK, 0);

            }

        }



        // Cape Chooser
        if (SKIN_HUNTER == 2 || SKIN_HUNTER == 3) {

            // For skins 2 and 3 the cape layer follows the base state. The order of the checks
            // decides ties between tags, and states not listed fall back to the idle trigger.
            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("is_taken_down") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("ko")) {

                playerAnim.Play("cape_hang");

            }
            else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down_air") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("warping")) {

                playerAnim.Play("cape_fall");

            }
            else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("death_in_air") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("death_hit_ground") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsName("mind_bond_enter") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover")) {

                playerAnim.Play("cape_run");

            }
            else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("just_landed") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("mind_bonding") ||
                playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("mind_bonding")) {

                playerAnim.Play("cape_crawl");

            }
            else {
                playerAnim.SetTrigger("do_cape_idle");
            }
        }



    }





    //-- CONTROLLER START: STATE PRIORITIES -- 
    private void moveLeft() {

        btn_left_active = true;

    }

    private void moveRight() {

        btn_right_active = true;
    }

    private void moveNeutral() {

        btn_left_active = false;
        btn_right_active = false;

    }

    private void moveUp() {

        btn_up_active = true;

    }

    private void moveDown() {

        btn_down_active = true;

    }

    private void moveNeutralY() {

        btn_up_active = false;
        btn_down_active = false;
    }

    //-- CONTROLLER END: STATE PRIORITIES -- 

    // Run animation
    private void playerRun() {

        if (!btn_emote_active) {

        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetBool("do_jog_l", true);


        }

    }

    // Crawl animation
    public void playerCrawl() {

        playerAnim.SetLayerWeight(1, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetBool("do_crawl_walk", true);

    }

    // Crawl animation
    public void playerCrawlTurn() {

        playerAnim.SetLayerWeight(1, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.Play("crawl_turn");



    }

    // Turn animation
    private void TurnPlayer() {

        if (!btn_emote_active) {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.Play("turn");

        }

    }


    private void TurnRunPlayer() {

        playerAnim.SetLayerWeight(2, 0);
        playerAnim.Play("run_turn");


    }

    // Player forward
    private void SwimForward() {

        playerAnim.SetBool("do_swim_forward", true);


    }

    // Player idle
    private void SwimIdle() {

        playerAnim.Play("swim_idle");

    }

    // Player swim land to go from swim to land
    private void SwimLand() {

        playerAnim.Play("swim_land");

    }

    // Player swim turn, jump or attack triggers
    private void SwimTurn() {

        playerAnim.Play("swim_turn");

    }

    private void SwimJump() {

        playerAnim.SetBool("do_swim_jump", true);

    }


    public void FlipPlayer() {

        // Multiple player transform by -1
        Vector3 theScale = transform.localScale;
            // Flipping mirrors the whole transform on X, so children and colliders mirror too.
            theScale.x *= -1;
            transform.localScale = theScale;

        // Deciding if you are facing the correct way
        if (facingRight == true) {

            facingRight = false;
        }

        else if (facingRight == false) {

            facingRight = true;
        }



        // Overruling isFacingRight data based on implied sprite orientation.
        // This was added to offset a bug
        if (facingRight == true) {
            if (transform.localScale.x == 1) {
                facingRight = false;
            }
        }

        if (facingRight == false) {
            if (transform.localScale.x == -1) {
                facingRight = true;
            }
        }

    }


    // Animate left arm to start jump
    public void PlayerJump() {

        // Flip Jump Animation if Player is Running
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {

            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(2, 0);

            // States outside both lists ignore the jump. The run and the linker, evaded and
            // emoting tags match both lists, and the second Play wins, so those states end in
            // jump_forward.
            playerAnim.Play("jump_neutral");

            if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                playerAnim.Play("jump_neutral");

                // A jump during the first 60% of run_turn also flips the facing, completing the
                // turn. The flip is checked after Play, while the state info still reports the
                // pre-jump state.
                if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.6f) {

                    FlipPlayer();
                }
            }

            jump_timer = 0;


            // Player Jump or double jump boolean
            PLAYER_JUMP_TIMER = true;
        }




        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting")
            ) {


            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(1, 0);
            playerAnim.Play("jump_forward");


            // Player Jump or double jump boolean
            jump_timer = 0;
            PLAYER_JUMP_TIMER = true;

        }



    }


    // Take down animation
    public void TakeDownOne() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);
        playerAnim.Play("take_down_1");
        playerAnimState = "take_down_1";
    }

    // Take down animation by state name
    public void TakeDownDynamic(string animState) {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);

        playerAnim.Play(animState);
    }

    public void TakeDownAir() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);
        playerAnim.Play("take_down_air");
        playerAnimState = "take_down_air";
    }



    // Animate player attack with a weapon
    private void PlayerAttackOne() {

        playerAnim.SetLayerWeight(6, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);




        if (PLAYER_ALIVE) {
            if (player_health > 0) {



                // Hold stance player fatti attack
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && btn_stance_active) {

                    // if you are not taking someone down
                    if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down")) {

                        playerAnim.Play("stance_attack_one");

                    }



                }
                else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {

                    // if you are not taking someone down
                    if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down")) {


                        // Attacking early in run_turn (≤50%) flips the player to finish the turn
                        // first. Play is called again below with the same state.
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {

                                playerAnim.Play("attack_close_one");

                                FlipPlayer();

                            }
                        }

                        playerAnim.Play("attack_close_one");

                    }


                }


                // Final fatty attack attack
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && btn_stance_active && btn_up_active && GlobalVars.PLAYER_FATTY_CUT > 0) {

                    // if you are not taking someone down
                    if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down")) {


                        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run_turn")) {

                            if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {

                                FlipPlayer();

                            }
                        }

                        playerAnim.Play("fatter_cut");


                    }


                }










                // The combo chain goes one → three → two → four, each step from 30% of the current
                // clip. Passing frame 0 restarts a clip even when it is the same state.
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")) {

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one")) {

                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {

                            if (btn_attack_one_active) {

                                playerAnim.Play("attack_close_three", -1, 0f);

                            }

                            
                        }



                    }

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_three")) {

                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {

                            if (btn_attack_one_active) {

                                playerAnim.Play("attack_close_two", -1, 0f);

                            }

                            
                        }



                    }

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_two")) {

                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f) {

                            if (btn_attack_one_active) {

                                playerAnim.Play("attack_close_four", -1, 0f);
                            }

                            
                        }
                    }



                    // Final fatty attack attack
                    if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fatter_cut") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f &&
                        btn_attack_one_active && btn_up_active && btn_stance_active && GlobalVars.PLAYER_FATTY_CUT > 0) {

                        playerAnim.Play("fatter_cut", -1, 0f);
                    }

                    // Learned attacks - Open for ALL players
                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_skipping_rope") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f &&
                        btn_attack_one_active && btn_stance_active) {

                        playerAnim.Play("stance_attack_one", -1, 0f);

                    }

                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_triple_mantis") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f &&
                        btn_attack_one_active && btn_stance_active) {

                        playerAnim.Play("stance_attack_one", -1, 0f);

                    }

                    // Learned attacks - Open for ALL players
                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_three") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f &&
                        btn_attack_one_active && btn_stance_active && GlobalVars.PLAYER_DOUBLE_DUTCH > 0) {

                        playerAnim.Play("fat_double_dutch", -1, 0f);

                    }

                    // Learned attacks - Open for ALL players
                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_two") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f &&
                        btn_attack_one_active && btn_stance_active && GlobalVars.PLAYER_DOUBLE_DUTCH > 0) {

                        playerAnim.Play("fat_double_dutch", -1, 0f);

                    }

                    // Learned attacks - Open for ALL players
                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_double_dutch") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f &&
                        btn_attack_one_active) {

                        playerAnim.Play("fat_around_the_world", -1, 0f);

                    }

                    // Learned attacks - Open for ALL players
                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_around_the_world") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f &&
                        btn_attack_one_active) {

                        playerAnim.Play("attack_close_four", -1, 0f);

                    }

                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("attack_close_one") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f &&
                        btn_attack_one_active && btn_stance_active && GlobalVars.PLAYER_SKIPPING_ROPE > 0) {

                        playerAnim.Play("fat_skipping_rope", -1, 0f);

                    }

                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_skipping_rope") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f &&
                        btn_attack_one_active && GlobalVars.PLAYER_TRIPLE_MANTIS > 0) {

                        playerAnim.Play("fat_triple_mantis", -1, 0f);

                    }

                    else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fat_triple_mantis") &&
                        playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f &&
                        btn_attack_one_active && !btn_stance_active) {

                        playerAnim.Play("attack_close_four", -1, 0f);

                    }





                    // 

                    if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f) {

                        if (btn_jump_active) {

                            PlayerJump();

                        }

                    }

                    // Turn player around while mid evade if you want
                    if (!facingRight) {
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.3f) {
                            if (btn_right_active) {

                                // this is lame
                                FlipPlayer();


                            }
                        }
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3f) {
                            if (btn_left_active) {

                                playerRun();

                            }
                        }
                    }

                    // Turn player around while mid evade if you want
                    if (facingRight) {
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3f) {
                            if (btn_right_active) {

                                playerRun();


                            }
                        }
                        if (playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.3f) {
                            if (btn_left_active) {

                                // this is lame
                                FlipPlayer();

                            }
                        }
                    }
                }


                // Air Attack Protocol
                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsName("fall")) {

                    // if you are not taking someone down while in air
                    if (!playerAnim.GetCurrentAnimatorStateInfo(0).IsName("take_down_air")) {

                        playerAnim.Play("attack_air");

                    }
                }

            }
        }
    }



    // Allow a damage evade - animation plus small free movement off an attack
    public void Evade() {

        // The evade starts only from these tags, and restarting at frame 0 lets a new evade cut
        // into the one before.
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("just_landed") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")

            ) {

            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(1, 0);
            playerAnim.Play("evade", -1, 0f);

        }


    }

    // Allow a damage evade - animation plus small free movement off an attack
    public void CrawlEvade() {

        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")) {

            playerAnim.SetLayerWeight(3, 0);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(1, 0);
            playerAnim.Play("crawl_roll", -1, 0f);

        }


    }



    private void AttackAreaActive() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);
        // The value 0 is overwritten at once, so the timer ends at 4.
        player_attack_timer = 0;
        player_attack_timer = 4;


    }



    // Hunter stance
    public void HunterStance() {

        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {

            playerAnim.SetLayerWeight(4, 1);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(1, 0);

            playerAnim.SetBool("do_h_stance", true);
        }
    }







    // Mind bond
    public void MindBond() {

        playerAnim.SetLayerWeight(4, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);

        playerAnim.SetBool("do_mind_bond", true);
    }

    // Player instantiate the mind bond particles and flip when player flips
    public void MindBondParticles() {

        if (facingRight == true) {

            // Particles spawn 2 units ahead of the facing and 2 up, and are sent back toward the
            // player: facing right spawns at +2 and moves left.
            mindParticlesParent = Instantiate(mindParticles, new Vector2(playTransForm.position.x + 2, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            mindParticlesParent.GetComponent<MindParticles>().initialized(Vector2.left);
            mindParticlesParent.GetComponent<ParticleSystem>().Play();

        }
        else {

            mindParticlesParent = Instantiate(mindParticles, new Vector2(playTransForm.position.x - 2, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            mindParticlesParent.GetComponent<MindParticles>().initialized(Vector2.right);
            mindParticlesParent.GetComponent<ParticleSystem>().Play();

        }
    }




    // Player Emote
    // Achievement: 10 - player emote - Triggers player to culminate all prior emots
    public void Emote() {

        if (player_health > 0) {
            if (!GlobalVars.BTN_CONFIRM) {

                if (playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") ||
                    playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {



                    // Emote only replays idle from idle or investigating states, and only when
                    // health is positive and no confirm is pending.
                    playerAnim.Play("idle");

                }
            }
        }
    }

    // Player Emote
    public void EmoteFight() {

        playerAnim.SetLayerWeight(1, 1);
        playerAnim.SetLayerWeight(2, 0);

        playerAnim.Play("emote_fight");
    }

    // Player Emote
    public void EmoteStop() {

        playerAnim.SetLayerWeight(1, 1);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(3, 0);

        playerAnim.Play("emote_stop");


    }

    // Player Emote
    public void Respect() {

        // Random.Range with ints excludes the top value, so this gives 0–3, one per respect clip.
        player_random = Random.Range(0, 4);

        if (player_random == 0) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);

            playerAnim.Play("emote_respect");

        }

        if (player_random == 1) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);

            playerAnim.Play("emote_respect_2");
        }

        if (player_random == 2) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);

            playerAnim.Play("emote_respect_3");
        }

        if (player_random == 3) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);

            playerAnim.Play("emote_respect_4");
        }
    }

    // Player Emote
    public void Disrespect() {

        player_random = Random.Range(0, 4);


        if (player_random == 0) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);
            // Layer 3 is cleared for three of the variants, but not for emote_disrespect_4.
            playerAnim.SetLayerWeight(3, 0);

            playerAnim.Play("emote_disrespect");

        }

        if (player_random == 1) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(3, 0);

            playerAnim.Play("emote_disrespect_2");
        }

        if (player_random == 2) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);
            playerAnim.SetLayerWeight(3, 0);

            playerAnim.Play("emote_disrespect_3");
        }

        if (player_random == 3) {

            playerAnim.SetLayerWeight(1, 1);
            playerAnim.SetLayerWeight(2, 0);

            playerAnim.Play("emote_disrespect_4");
        }
    }



    // Idle wait random
    public void idleWait() {

        // This gives 0–2. A roll of 2 plays nothing, so about one wait in three is skipped.
        // Nothing plays while layer 1 is in a "stock" state.
        player_random = Random.Range(0, 3);

        if (!playerAnim.GetCurrentAnimatorStateInfo(1).IsTag("stock")) {
            if (player_random == 0) {

                playerAnim.SetLayerWeight(2, 1);

                playerAnim.Play("idle_wait");

            }
            else if (player_random == 1) {

                playerAnim.SetLayerWeight(2, 1);

                playerAnim.Play("idle_wait_2");

            }

        }
    }

    // Player Death - Far Fall
    public void DeathByFall() {

        // PLAYER_ALIVE and health are set first, so Update's health check does not start a second,
        // generic death.
        PLAYER_ALIVE = false;
        player_health = 0;

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);


        playerAnim.Play("death_fall");

        // Each death type sets its own sequence length. The fall death uses 3 and shakes the
        // camera if one is found.
        GlobalVars.DO_DEATH_SEQUENCE_TIMER_TOTAL = 3;
        GlobalVars.DEATH_EVENT = true;


        if (cam != null) {
            StartCoroutine(cam.GetComponent<CamFollowPlayer>().Shake(.8f, .4f));
        }
    }

    // Player Death - Assasin Claw
    public void DeathByAssasinClaw() {

        PLAYER_ALIVE = false;
        player_health = 0;

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);


        playerAnim.Play("death_assassin_claw");

        GlobalVars.DO_DEATH_SEQUENCE_TIMER_TOTAL = 5;
        GlobalVars.DEATH_EVENT = true;

    }


    // Player Death - Neon Heart
    public void DeathByNeonHeart() {

        PLAYER_ALIVE = false;
        player_health = 0;

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);


        playerAnim.Play("Huru_death_by_Neon");

        GlobalVars.DO_DEATH_SEQUENCE_TIMER_TOTAL = 6;
        GlobalVars.DEATH_EVENT = true;

    }

    // Player interaction object

    public void DrawBloodPlayer() {

        if (facingRight == false) {

            GameObject playerBlood = Instantiate(bloodParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 3), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerBlood.GetComponent<BloodPlayerSmall>().initialized(Vector2.left);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }
        else {

            // Facing right, the particle is rotated -190° so it sprays toward the other side.
            GameObject playerBlood = Instantiate(bloodParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 3), Quaternion.Euler(new Vector3(0, 0, -190)));
            playerBlood.GetComponent<BloodPlayerSmall>().initialized(Vector2.right);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }

    }


    public void DrawBloodSplurtPlayer() {

        if (facingRight == false) {

            GameObject playerBlood = Instantiate(bloodSplurtParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 3), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerBlood.GetComponent<BloodPlayerSplurt>().initialized(Vector2.left);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }
        else {

            GameObject playerBlood = Instantiate(bloodSplurtParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 3), Quaternion.Euler(new Vector3(0, 0, -190)));
            playerBlood.GetComponent<BloodPlayerSplurt>().initialized(Vector2.right);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }

    }

    public void DrawBloodSplatterPlayer() {

        if (facingRight == false) {

            GameObject playerBlood = Instantiate(bloodSplatterParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 1), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerBlood.GetComponent<BloodPlayer>().initialized(Vector2.left);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }
        else {

            GameObject playerBlood = Instantiate(bloodSplatterParticle, new Vector2(playTransForm.position.x, playTransForm.position.y + 1), Quaternion.Euler(new Vector3(0, 0, -190)));
            playerBlood.GetComponent<BloodPlayer>().initialized(Vector2.right);
            playerBlood.GetComponent<ParticleSystem>().Play();

        }

    }

    // Dynasty -Spark ball attack
    private void DynastySparkBall(string value) {

        if (facingRight == true) {

            // The shot spawns 1 unit ahead of the facing and 2 up, and is initialized with team
            // "A".
            GameObject playerSparkBall = Instantiate(projectile_01, new Vector2(playTransForm.position.x + 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, -190)));
            playerSparkBall.GetComponent<SparkBall>().BULLET_TYPE = value;
            playerSparkBall.GetComponent<SparkBall>().initialized(Vector2.right, "A");

        }
        else {

            GameObject playerSparkBall = Instantiate(projectile_01, new Vector2(playTransForm.position.x - 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerSparkBall.GetComponent<SparkBall>().BULLET_TYPE = value;
            playerSparkBall.GetComponent<SparkBall>().initialized(Vector2.left, "A");

        }
    }

    // Noir - Noir bullet ball attack
    private void NoirBullet(string value) {

        if (facingRight == true) {

            GameObject playerSparkBall = Instantiate(projectile_02, new Vector2(playTransForm.position.x + 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, -190)));
            playerSparkBall.GetComponent<SparkBall>().BULLET_TYPE = value;
            playerSparkBall.GetComponent<SparkBall>().initialized(Vector2.right, "A");

        }
        else {

            GameObject playerSparkBall = Instantiate(projectile_02, new Vector2(playTransForm.position.x - 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerSparkBall.GetComponent<SparkBall>().BULLET_TYPE = value;
            playerSparkBall.GetComponent<SparkBall>().initialized(Vector2.left, "A");

        }
    }




    // Dynasty -Stink Cloud
    private void StinkCloud() {

        if (facingRight == true) {

            GameObject playerStink = Instantiate(stink_projectile_01, new Vector2(playTransForm.position.x - 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, -190)));
            // The cloud spawns 1 unit behind on both facings and carries team "B".
            playerStink.GetComponent<Stink>().TEAM = "B"; 
            playerStink.GetComponent<Stink>().STINK_DURATION = 12;
        }
        else {

            GameObject playerStink = Instantiate(stink_projectile_01, new Vector2(playTransForm.position.x - 1, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
            playerStink.GetComponent<Stink>().TEAM = "B"; 
            playerStink.GetComponent<Stink>().STINK_DURATION = 12;
        }
    }

    // Reject Soul Noir & Dynasty Huru setps into latent state animations here
    public void RejectSoul() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetBool("do_reject", true);
    }



    // Reject Soul, Noir or Dynasty Huru, steps into main animator state here, and exits back into Huru standard skin
    public void RejectSoulComplete() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(9, 0);

        // Skin Changer
        pSkeleton.Skeleton.SetSkin("Huru_hunter");
        SKIN_HUNTER = 0;
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;

        // Status Changer
        player_health = player_max_health;

        // Animation controller change (Base)
        playerAnim.Play("cape_hidden");
        pSkeleton.skeleton.SetToSetupPose();
        playerAnim.runtimeAnimatorController = HuruController;
        Invoke("RejectSoulController", 0.1f);

        // Spawn Dark Liberated Soul

        if (facingRight == false) {

            // Target back
            GameObject rejectSoul = Instantiate(rejectedSoul, new Vector2(playTransForm.position.x - 3, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));

        }
        else {

            // Target forward
            GameObject rejectSoul = Instantiate(rejectedSoul, new Vector2(playTransForm.position.x + 4, playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));

        }

    }


    // Reject Soul Controller
    public void RejectSoulController() {

        playerAnim.Play("reject_complete");

    }



    // Reject Soul Complete
    public void ResetApparel() {
        
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(9, 0);


        pSkeleton.Skeleton.SetSkin("Huru_hunter");
        SKIN_HUNTER = 0;

        playerAnim.Play("cape_hidden");

        pSkeleton.skeleton.SetToSetupPose();

        // Staying standard skin
        playerAnim.runtimeAnimatorController = HuruController;

        // global skin
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;

    }

    // Run stumble - Runs into current run cycle after a fall.
    public void RunStumble() {

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.Play("run_stumble");

    }

    // Emote adjust
    public void EmoteAdjust() {

        playerAnim.SetLayerWeight(1, 1);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.Play("emote_adjust");

    }


    // Player hurt by hazard
    public void HurtMinor() {

        if (player_health > 0) {
            // Health never goes below 0 here. Reaching 0 lets Update run PlayerDeath on the next
            // unpaused frame.
            player_health--;
        }

        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 1);
        playerAnim.Play("hurt_minor");

    }

    // Player death event
    public void PlayerDeath() {

        playerAnim.SetLayerWeight(6, 0);
        playerAnim.SetLayerWeight(5, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);

        // player death ground
        if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("mind_bonding") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") ||
            playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")

            ) {

            playerAnim.Play("death");
            PLAYER_ALIVE = false;
            player_health = 0;

            // overide crouch
            PLAYER_CROUCH = false;
            crawl_timer = 0;

        }
        // player crawling death ground
        else if (playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")) {

            playerAnim.Play("death_land");
            PLAYER_ALIVE = false;
            player_health = 0;
            PLAYER_CROUCH = false;
            crawl_timer = 0;

        }
        else {

            playerAnim.Play("death_hit_air");
            PLAYER_ALIVE = false;
            player_health = 0;

            // overide crouch
            PLAYER_CROUCH = false;
            crawl_timer = 0;

        }

            GlobalVars.DO_DEATH_SEQUENCE_TIMER_TOTAL = 3;
            GlobalVars.DEATH_EVENT = true;



    }


    // Player death event
    public void PlayerDeathByLaser() {

        PLAYER_ALIVE = false;
        player_health = 0;

        // overide crouch
        PLAYER_CROUCH = false;
        crawl_timer = 0;

        playerAnim.SetLayerWeight(6, 0);
        playerAnim.SetLayerWeight(5, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);

        // Passing 1 as the normalized time starts warp at its last frame, and the mesh is hidden
        // before the explosion spawns.
        playerAnim.Play("warp", -1, 1f);
        PlayerInvisible();

        Instantiate(explodePreFab, new Vector2(transform.position.x - 2, transform.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
        playerAudio.DeathByLaserSound();


        GlobalVars.DO_DEATH_SEQUENCE_TIMER_TOTAL = 3;
        GlobalVars.DEATH_EVENT = true;

    }

    // Player invisible
    public void PlayerInvisible() {

        playerVisible.enabled = false;
        Debug.Log("player goes invisible");
    }

    // Player visible
    public void PlayerVisible() {

        playerVisible.enabled = true;
        Debug.Log("player  visible");
    }

    // Called from the level manager to pick up after the player
    private void resetEnemies() {

        // Tell enemies to respawn
        GlobalVars.RESPAWN_ENEMIES = true;

    }


    





    // Call these skins from other scripts
    public void DetectiveSkin() {

        pSkeleton.skeleton.SetSkin("DetectiveSkin");
        pSkeleton.skeleton.SetAttachment("Bone_hat", "hat");
        pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_left", "dress_overlay_left");
        pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_right", "dress_overlay_right");

        playerAnim.SetLayerWeight(9, 1);
        playerAnim.Play("cape_idle");

        // Skin ids: 0 is the standard skin, 1 Dynasty, 2 Noir, 3 Detective. The id is stored
        // globally so Start can apply it again in the next scene.
        SKIN_HUNTER = 3; // 1 is Dynasty, Noir is 2, Detective is 3

        

        // Store Detective status in global vars for transition back to other levels
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;



    }

    // Call these skins from other scripts
    public void DynastySkin() {


        // Dynasty starts at 4 health, above player_max_health (3). The surplus lasts only until a
        // respawn or reject restores the max.
        player_health = 4; // beginning health for Dynasty Huru
        playerAnim.SetLayerWeight(6, 0);


        pSkeleton.skeleton.SetSkin("DynastySkin");


        playerAnim.runtimeAnimatorController = DynastyHuru; // Dynasty ANIMATOR

        // Reset dynasty skins
        pSkeleton.skeleton.SetAttachment("DynastySkin/Dynasty_claw", "DynastySkin/Dynasty_claw");
        pSkeleton.skeleton.SetAttachment("DynastySkin/Dynasty_claw2", "DynastySkin/Dynasty_claw");


        SKIN_HUNTER = 1; // 1 is Dynasty, Noir is 2

        // Store Dynasty status in global vars for transition back to other levels
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;
    }



    // Call these skins from other scripts
    public void NoirSkin() {
        

        // Noir starts at 2 health. Its override controller replaces the base controller set just
        // before it.
        player_health = 2; // 2 beginning for Noir Huru
        playerAnim.SetLayerWeight(6, 0);


        pSkeleton.skeleton.SetSkin("NoirDressSkin");
        pSkeleton.skeleton.SetToSetupPose();


        playerAnim.runtimeAnimatorController = HuruController; // Base ANIMATOR
        playerAnim.runtimeAnimatorController = NoirHuru; // Noir ANIMATOR

        pSkeleton.skeleton.SetAttachment("Bone_hat", "hat");
        pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_left", "dress_overlay_left");
        pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_right", "dress_overlay_right");


        playerAnim.SetLayerWeight(9, 1);
        playerAnim.Play("cape_idle");
        
        SKIN_HUNTER = 2; // 1 is Dynasty, Noir is 2


        // Store Noir status in global vars for transition back to other levels
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;


    }

    // This just triggers the reject soul method refer to head notes   ResetApparel
    public void StandardSkin() {
        ResetApparel();
    }

    // Respawn Player after all animation triggers are complete
    public void resetPlayer() {

        playerVisible.enabled = true;
        playerFallFar = 0f;
        PLAYER_FALL_DEATH = false;

        PLAYER_ALIVE = true;

        PLAYER_CROUCH = false;

        // Clear detecting manager or enemies will not react to you for a round or two.
        GlobalVars.ENEMIES_SEDUCED_TALLEY = 0;

        // Make the body dynamic again
        playerRB.bodyType = RigidbodyType2D.Dynamic;


        // Fix player direction
        if (PLAYER_START_RIGHT && facingRight == false) {

            FlipPlayer();

        }
        else if (PLAYER_START_RIGHT == false && facingRight == true) {

            FlipPlayer();

        }



        // Remove Scan Lines
        SightOfField.RESET_VISION = true;

        playerAnim.SetBool("do_jog_l", false);



        playerAnim.SetBool("do_crawl_walk", false);

        playerIsRunning = false;


        // Reset skin back to standard unless this is the detective
        if (SKIN_HUNTER != 3) {

        
        // Reset skin
        pSkeleton.Skeleton.SetSkin("Huru_hunter");
        playerAnim.runtimeAnimatorController = HuruController;

        // Clear Drill Suit
        playerAnim.SetLayerWeight(9, 0);

        // Clear apparel
        pSkeleton.skeleton.SetToSetupPose();
        SKIN_HUNTER = 0;
        GlobalVars.GLOBAL_SKIN = SKIN_HUNTER;
        
    }


        // Respawn HP
        player_health = player_max_health;

        // Player repopus to start position
        playTransForm.position = new Vector2(playerPosX.x, playerPosX.y);


        // Spawn player right or left as selected in windom inspector
        PLAYER_START_RIGHT = PLAYER_START_RIGHT_RESPAWN;


        // Reset animation layers to blend player body parts when player dies with his hands in abnormal position
        playerAnim.SetLayerWeight(8, 0);
        playerAnim.SetLayerWeight(3, 0);
        playerAnim.SetLayerWeight(2, 0);
        playerAnim.SetLayerWeight(1, 0);

        // Reser player animator controller
        playerAnim.Play("fall");

        playerAnim.Play("tendril_default");

        // Turn player back on
        GlobalVars.PAUSE_HARD = false;

        // Turn back on Respawn timer - Solves respawn glooop on respawn player state
        GlobalVars.DO_RESPAWN_TIMER = true;

        // Restart 
        GlobalVars.DEATH_EVENT = false;
        GlobalVars.DO_DEATH_SEQUENCE_TIMER = 0;
        GlobalVars.DEATH_EVENT_COMPLETE = false;
        GlobalVars.DO_BLACK_SCREEN = false;

        // Turn off alert mode
        GlobalVars.ALERT_ENEMIES = false;


        // Clear detecting manager or enemies will not react to you for a round or two.
        GlobalVars.ENEMIES_SEDUCED_TALLEY = 0;

        // Trun black screen off
        FadeToBlack.RESET_BLACK_SCREEN = true;



        Debug.Log("PlAYER RESPAWNED");


        // The camera snaps to the player at z = -8 so it does not pan back from the death spot.
        cam.transform.position = new Vector3(
            gameObject.transform.position.x,
            gameObject.transform.position.y,
            -8);
    }
}
