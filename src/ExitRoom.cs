/*
 * Turns a trigger zone into a room exit. While the player stands in it and presses the matching
 * direction, it plays an exit animation, turns the player toward the exit and starts a delayed
 * transition. startLoadScene adds a screen fader, schedules gotoStage after timer_total seconds
 * and sets EXIT_SCENE. Update reads EXIT_SCENE every frame to drive the barrier and the cutscene,
 * and aborts a pending transition while GlobalVars.RESPAWN_ENEMIES is true. gotoStage then either
 * loads STAGE_AREA or teleports the player to portal in the same scene, recording COME_IN_FROM as
 * the entry side.
 */
using UnityEngine;

public class ExitRoom : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;
    [SerializeField]
    [Header("Audio")]
    public AudioSource Channel_00;
    [SerializeField]
    public AudioClip ac_door_open_and_close;

    [SerializeField]
    [Header("Timer of exit sequence")]
    public float timer_total;
    [HideInInspector]
    int timer;
    [HideInInspector]
    GameObject playerObj;
    Player player;
    [HideInInspector]
    GameObject screenOBJ;
    [SerializeField]
    GameObject fade_in_screen;
    [HideInInspector]
    Populous populous;

    [Header("player's anim state during sequence")]
    [Header("NOTE: only use EXIT ANIMATIONS or anims that loop!")]
    [SerializeField]
    public string PLAYER_ANIM_STRING;
    [SerializeField]
    [Header("Wall barrier to disappear - to prevent player being stock")]
    public GameObject barrier;
    [SerializeField]
    [Header("if TRUE, then make wall barrier disappear")]
    public bool EXIT_SCENE;

    [Header("EXIT LEFT or RIGHT? True: Left, False: Right")]
    public bool GO_LEFT;
    [Header("SCENE NAME TO LOAD")]
    public string STAGE_AREA;
    [SerializeField]
    [Header("Where should player come in NEXT ROOM from?")]
    public string COME_IN_FROM;
    [Header("Play short in-game cutscene whilst exiting?")]
    [SerializeField]
    bool SHOULD_FANCY_CAM;
    [Header("Should BGM FADE OUT?")]
    [SerializeField]
    bool FADE_OUT_MUSIC;
    [SerializeField]
    [Header("Cutscene to use")]
    GameObject cutscene;
    [SerializeField]
    [Header("Won't load new scene  will act as a portal to another area in same scene")]
    bool STAY_IN_SCENE;
    [SerializeField]
    [Header("If GO UPO is TRUE then - player must press UP")]
    bool GO_UP;

    [SerializeField]
    [Header("Won't load new scene but will act as a portal to another area in same scene")]
    Transform portal;
    
    [SerializeField]
    [Header("ACTIVE ARROW - this object appears and disappears on contact of player")]
    GameObject ARROW_OBJECT;

    private void Awake()
    {
        // Needs one object tagged "player" that has a Player component and one tagged
        // "MainCamera". FindGameObjectWithTag returns null when none exists, so GetComponent would
        // throw here.
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
        screenOBJ = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void Start()
    {
        anim = GetComponent<Animator>();
    }
    private void Update()
    {
        // Runs every frame, so the barrier follows EXIT_SCENE: it is hidden while an exit is under
        // way so the player can walk through, and shown again otherwise.
        if (EXIT_SCENE)
        {
            barrier.SetActive(false);
            if (SHOULD_FANCY_CAM && cutscene != null)
            {
                cutscene.SetActive(true);
            }
            
            
        }
        else
        {
            barrier.SetActive(true);
        }
        // While this flag stays true, each frame cancels any scheduled gotoStage, hides the
        // cutscene and clears EXIT_SCENE, so no exit can finish during that time.
        if(GlobalVars.RESPAWN_ENEMIES == true)
        {
            CancelInvoke("gotoStage");
            timer = 0;
            if(cutscene != null)
            {
                cutscene.SetActive(false);
            }
                
            EXIT_SCENE = false;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        
        // Input is checked on every physics step the player overlaps the trigger. The EXIT_SCENE
        // == false test keeps a held button from restarting the sequence once it has begun.
        if (other.gameObject.tag == "player")
        {
            if (GO_LEFT == true)
            {
                if(GO_UP == true)
                {
                    // Exits that go up also need the emote button to be released.
                    if ((player.btn_up_active == true && EXIT_SCENE == false) && player.btn_emote_active == false)
                    {
                        // Only animator states on layer 0 tagged can_attack, evaded or linker
                        // allow an exit, so the player cannot leave mid-action.
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker"))
                        {
                            player.playerAnim.Play(PLAYER_ANIM_STRING);

                            // Left exits flip a right-facing player so the exit animation faces
                            // the door.
                            if (player.facingRight == true)
                            {
                                player.FlipPlayer();
                            }


                            startLoadScene();

                        }
                    }
                }
                else
                {
                    if (player.btn_left_active == true && EXIT_SCENE == false)
                    {
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker"))
                        {
                            player.playerAnim.Play(PLAYER_ANIM_STRING);

                            if (player.facingRight == true)
                            {
                                player.FlipPlayer();
                            }


                            startLoadScene();

                            EXIT_SCENE = true;
                        }
                    }
                }
            }

            else // the "false" case
            {
                if(GO_UP == true)
                {
                    if ((player.btn_up_active == true && EXIT_SCENE == false) && player.btn_emote_active == false)
                    {
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker"))
                        {
                            player.playerAnim.Play(PLAYER_ANIM_STRING);

                            // Right exits are the mirror case: a left-facing player is flipped.
                            if (player.facingRight == false)
                            {
                                player.FlipPlayer();
                            }


                            startLoadScene();


                        }
                    }
                }
                else
                {
                    if (player.btn_right_active == true && EXIT_SCENE == false )
                    {
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") )
                        {
                            player.playerAnim.Play(PLAYER_ANIM_STRING);


                            if (player.facingRight == false)
                            {
                                player.FlipPlayer();
                            }


                            startLoadScene();

                            EXIT_SCENE = true;
                        }
                    }
                }
                
            }

        }

        // The arrow stays visible while the player's area collider overlaps the trigger, and
        // OnTriggerExit2D hides it.
        if(other.gameObject.tag == "player_area" && ARROW_OBJECT != null)
        {
            ARROW_OBJECT.SetActive(true);
        }

        
        // A denizen gets CAN_RESET when it faces the exit's direction. For example, FACING_RIGHT
        // true with GO_LEFT false (a right exit) sets it. The flag is never cleared here.
        if(other.gameObject.tag == "denizen")
        {
            populous = other.gameObject.GetComponent<Populous>();
            if(populous.FACING_RIGHT == true && GO_LEFT == false)
            {
                populous.CAN_RESET = true;
            }

            if(populous.FACING_RIGHT == false && GO_LEFT == true)
            {
                populous.CAN_RESET = true;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Any collider leaving the trigger hides the arrow, not only the player's area collider.
        if(ARROW_OBJECT != null)
        {
            ARROW_OBJECT.SetActive(false);
        }
    }

    void startLoadScene()
    {
        // For scene loads the fader spawns 3 units above the camera. It is parented with
        // worldPositionStays true, so it keeps that spot and then moves with the camera.
        if(STAY_IN_SCENE == false)
        {
            GameObject fadein = Instantiate(fade_in_screen, (new Vector2(screenOBJ.transform.position.x, screenOBJ.transform.position.y + 3.0f)), Quaternion.Euler(new Vector3(0, 0, 00)));                   // screen fader, the white square to disappear the current scene
            fadein.transform.SetParent(screenOBJ.transform, true);
        }
        

        // Repeats every second, but gotoStage cancels itself at its end, so it runs once. For
        // example, timer_total 2 makes gotoStage run 2 seconds later.
        InvokeRepeating("gotoStage", timer_total, 1f);

        if (FADE_OUT_MUSIC == true)
        {
            // Sets a static flag on SoundMixer.
            SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        }
        
        EXIT_SCENE = true;
    }

    void gotoStage()
    {
        if(STAY_IN_SCENE == false)
        {
            // Both boxes must exist under the camera, or these calls throw before the stage loads.
            screenOBJ.GetComponentInChildren<TutorialBox>().HideDialogue();
            screenOBJ.GetComponentInChildren<DialogueBox>().HideDialogue();


            // The grid screen timer is changed only when it is already positive, and then it is
            // set to 680.
            if (GridScreenClass.screenTimer > 0)
            {
                GridScreenClass.screenTimer = 680;
            }

            // The checkpoint resets to 0, and the entry side is stored before loading so the next
            // room can read it.
            GlobalVars.CHKPT_CURRENT = 0;
            GlobalVars.ROOM_START_AT = COME_IN_FROM;
            GameManager.GoToStage(STAGE_AREA);
        }
        else
        {
            GlobalVars.ROOM_START_AT = COME_IN_FROM;

            // In portal mode the fader is spawned here, at arrival time, not in startLoadScene.
            GameObject fadein = Instantiate(fade_in_screen, (new Vector2(screenOBJ.transform.position.x, screenOBJ.transform.position.y + 3.0f)), Quaternion.Euler(new Vector3(0, 0, 00)));                   // screen fader, the white square to disappear the current scene
            fadein.transform.SetParent(screenOBJ.transform, true);
            player.playTransForm.position = portal.position;
            player.playerAnim.Play("STOCK_huru_enter_room");
            // GetComponentInChildren checks the camera object itself first, so this moves the
            // camera itself onto the player's full position.
            screenOBJ.GetComponentInChildren<Transform>().position = player.playTransForm.position;

            Channel_00.clip = ac_door_open_and_close;
            Channel_00.Play();
            timer = 0;
            if(cutscene != null)
            {
                cutscene.SetActive(false);
            }

            // The entry side decides facing. "LEFT" makes the player face right, "RIGHT" makes the
            // player face left, and any other value keeps the current facing.
            GlobalVars.ROOM_START_AT = COME_IN_FROM;
            if (GlobalVars.ROOM_START_AT == "LEFT")
            {
                if (player.facingRight == false)
                {
                    player.FlipPlayer();
                }
            }
            if (GlobalVars.ROOM_START_AT == "RIGHT")
            {
                if (player.facingRight == true)
                {
                    player.FlipPlayer();
                }
            }
            // Clearing EXIT_SCENE brings the barrier back on the next Update and lets this trigger
            // be used again.
            EXIT_SCENE = false;
        }

        // Stops the InvokeRepeating started in startLoadScene, so each exit calls gotoStage once.
        CancelInvoke("gotoStage");
    }
}
