/*
 * Sets up and runs the HQ rooms: where the player appears on entry, the skippable prologue
 * cutscene, and the voice clips and animations that go with each line of in-room dialogue. NLCO's
 * Awake and Start prepare the room from the static GlobalVars and GameManager flags, then Invoke
 * StartupPos after 0.5 s and unloadPreloader after 1 s; unloadPreloader may open the cutscene and,
 * 2 s later, allow skipping. NLCO's Update reads dialogueBox.dialogue_context and segment_count
 * every frame and uses DO_AUDIO_ONCE so each segment's clip starts only once. The two floor
 * classes only move the player to a left or right spawn point chosen by GlobalVars.ROOM_START_AT.
 */
using UnityEngine;
using TMPro;

/************************************
 * THIS SECTION DEALS WITH THE HQ
 ***********************************/
public class NLCO : MonoBehaviour
{
    /// <summary>
    /// Scene objects wired in the Inspector; Awake and Update use most of them without null checks,
    /// so each must be assigned in the scene.
    /// </summary>
    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField] GameObject playerOBJ;
    /// <summary>
    /// player supplies facing, flipping and the Animator, while playerOBJ is the GameObject that
    /// the skip re-enables and moves.
    /// </summary>
    [SerializeField] Player player;
    [SerializeField] GameObject preloader;

    /// <summary>
    /// Filled in Awake by tag lookup; screenHUD gives the position and parent for the clue icon in
    /// the friendly conversation.
    /// </summary>
    [HideInInspector] GameObject screen;
    [HideInInspector] GameObject screenHUD;

    [Header("Prefab Objects")]
    [SerializeField] public GameObject noteWorthyIcon;        
    /// <summary>
    /// Spawn marker that StartupPos uses when GlobalVars.ROOM_START_AT is "LEFT".
    /// </summary>
    [SerializeField] GameObject left_point;


    [Header("CUTSCENE REF")]
    [SerializeField] GameObject cutscene;
    [SerializeField] GameObject zDepthObj;
    [SerializeField] GameObject wideScreen;
    [SerializeField] GameObject cutDialogue;
    [SerializeField] GameObject whiteScreenAnimOBJ;     

    [Header("GENERAL REF")]
    [HideInInspector]GameObject cam;
    [SerializeField] GlobalAudio globalAudio;
    [SerializeField] GameObject tut_for_emote;
    [SerializeField] GameObject tut_audio_for_emote;
    [SerializeField] GameObject tut_for_health;
    /// <summary>
    /// Shown only on the "LEFT" entry branch in Awake.
    /// </summary>
    [SerializeField] GameObject room_name_obj;
    

    [Header("STAGE REF")]
    [SerializeField] GameObject investigate_door_00;
    /// <summary>
    /// Checked every frame; once a child Animator's current state carries the "opened" tag, the
    /// health tutorial is hidden.
    /// </summary>
    [SerializeField] GameObject health_00;
    [SerializeField] GameObject door_obj;

    [Header("NPC REFERENCES")]
    [SerializeField] NPC NPC_MR_BOTBOT;

    [Header("TEXT DIALOGUE & DIALOGUE AUDIO")]
    [SerializeField] DialogueBox dialogueBox;
    /// <summary>
    /// Turns true 2 s after unloadPreloader opens the prologue, and false after a skip or on any
    /// frame when no prologue is running.
    /// </summary>
    bool CAN_SKIP = false;
    /// <summary>
    /// Alternates with each played segment, so even segments need it false and odd segments need it
    /// true. Example: segment 0 with false plays clip 00 and sets true, so the next frame at
    /// segment 0 plays nothing; at segment 1 it plays 01 and sets false. This only lines up while
    /// segment_count rises one step at a time from 0.
    /// </summary>
    bool DO_AUDIO_ONCE = false;

    [Header("DIALOGUE AUDIO CHANNELS")]
    [SerializeField] public AudioSource channel_00;

    [Header("DIALOGUE AUDIO: Huru's Office Window")]
    [SerializeField] public AudioClip ac_cut_huru_office_window_00;
    [SerializeField] public AudioClip ac_cut_huru_office_window_01;

    [Header("DIALOGUE AUDIO: Huru's Pod")]
    [SerializeField] public AudioClip ac_inv_huru_pod_00;

    [Header("DIALOGUE AUDIO: Huru's  office Door")]
    [SerializeField] public AudioClip ac_inv_huru_door_00;

    [Header("DIALOGUE AUDIO: Huru's  journal")]
    [SerializeField] public AudioClip ac_inv_huru_journal_00;
    [SerializeField] public AudioClip ac_inv_huru_journal_01;
    [SerializeField] public AudioClip ac_inv_huru_journal_02;

    [Header("DIALOGUE AUDIO: MrBotBot")]
    [Header("MR. BOTBOT")]
    
    [Header("Neutral")]
    [SerializeField] public AudioClip ac_mr_botbot_conversation_00; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_01; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_02; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_03; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_04; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_05; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_06; 
    [SerializeField] public AudioClip ac_mr_botbot_conversation_07; 

    [Header("DIALOGUE AUDIO: MrBotBot")]
    [Header("Friendly")]
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_00;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_01;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_02;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_03;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_04;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_05;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_06;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_07;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_08;  
    [SerializeField] public AudioClip ac_mr_botbot_friednly_con_09;  
    
    [Header("Hostile")]
    [SerializeField] public AudioClip ac_mr_botbot_hostile_con_00;  
    [SerializeField] public AudioClip ac_mr_botbot_hostile_con_01;  
    [SerializeField] public AudioClip ac_mr_botbot_hostile_con_02;

    [Header("Aplogy")]
    [SerializeField] public AudioClip ac_mr_botbot_forgive_con_00;  
    [SerializeField] public AudioClip ac_mr_botbot_forgive_con_01;  
    [SerializeField] public AudioClip ac_mr_botbot_forgive_con_02;  
    [SerializeField] public AudioClip ac_mr_botbot_forgive_con_03;   

    [Header("Wait")]   
    [SerializeField] public AudioClip ac_mr_botbot_wait_con_00;  
     



    /// <summary>
    /// Runs before Start. It finds both cameras by tag and, on a "LEFT" entry, prepares the room
    /// objects so they are set before the first frame.
    /// </summary>
    void Awake()
    {
        /* INITIALIZING */
        screen = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");

        // A plain string comparison: any other value, including "RIGHT", leaves the preloader,
        // room name and door as placed in the scene.
        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            /******************************* TITLE SCREEN START *****************************/         
            preloader.SetActive(false);
            room_name_obj.SetActive(true);
            /********************************************************************************/
            door_obj.GetComponent<LockedDoor>().LOCKED = false;         
            investigate_door_00.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the shared globals each time this scene loads, then schedules the delayed steps.
    /// StartupPos runs at 0.5 s, before unloadPreloader at 1 s.
    /// </summary>
    void Start()
    {       
        /* **************
         * GLOBAL VARIABLE INITIALIZERS -these must run in start*
         * **************/
        GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX;
        GlobalVars.HOSTILITY = false;
        GlobalVars.PLAYER_CONTROLLER = true;        
        GlobalVars.STAGE_AREA_MUSIC = -1;


        /* INITIALIZING */        
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        /* WALL FADING: black screen */
        if (GameManager.Bscreen != null)
        {
            // Places the black screen 1 unit right of and 1 unit above the camera at z = 0, then
            // flags it to fade out.
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1f, cam.transform.position.y + 1f, 0f);
            GameManager.BLACK_SCREEN_FADE_OUT = true;
        }

        // A positive timer is replaced with 680, while zero or a negative value is left alone.
        if (GridScreenClass.screenTimer > 0)
        {
            GridScreenClass.screenTimer = 680;
        }

        SoundMixer.FADE_OUT_CHANNEL_04 = true;

        // Both calls find their method by name string, so renaming unloadPreloader or StartupPos
        // breaks them without a compile error.
        Invoke("unloadPreloader", 1f);
        Invoke("StartupPos", .5f);

    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame: the skip branch while the prologue flag is set, and otherwise a
        // cleanup that keeps the cutscene overlays hidden.
        if(GameManager.CUTSCENE_PROLOGUE)
        {
            /* SKIP */
            if (CAN_SKIP)
            {
                // Skipping needs CAN_SKIP, so a button press in roughly the first 3 s after Start
                // (1 s to unloadPreloader plus 2 s to skipCutscene) is ignored.
                if (Input.GetButtonDown("Start") || Input.GetButtonDown("Evade"))
                {
                    GlobalVars.PLAYER_CONTROLLER = true;

                    Debug.Log("SKIP CUTSCENE");

                    cutscene.SetActive(false);
                    globalAudio.MenuConfirm();
                    // Control returns and the camera is reset before the player is re-enabled and
                    // placed, so the camera starts from its reset state.
                    cam.GetComponent<CamFollowPlayer>().CamReset();
                    playerOBJ.SetActive(true);
                    // A fixed room coordinate rather than a spawn marker, so moving the room
                    // layout needs this value changed too.
                    playerOBJ.transform.position = new Vector2(10f, -2.04f);

                    cutDialogue.SetActive(false);
                    wideScreen.SetActive(false);

                    zDepthObj.transform.position = new Vector3(zDepthObj.transform.position.x, zDepthObj.transform.position.y, 0f);

                    // Spawned 3 units left of and 2 units above the camera as a flash over the
                    // cut.
                    GameObject whiteScreen = Instantiate(whiteScreenAnimOBJ,
                                                               new Vector2(cam.transform.position.x - 3f, cam.transform.position.y + 2f),
                                                               Quaternion.Euler(new Vector3(0f, 0f, 0f)));

                    // Clears any rotation the cutscene left on the camera.
                    cam.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));


                    // The player must face right before the get-up animation plays, so it is
                    // flipped only when facing left.
                    if (!player.facingRight)
                    {
                        player.FlipPlayer();
                    }

                    player.playerAnim.Play("STOCK_huru_birthed_get_up");                   

                    // Clearing the flag sends the next frame into the else branch, which repeats
                    // the overlay cleanup.
                    GameManager.CUTSCENE_PROLOGUE = false;
                    CAN_SKIP = false;
                }

            }
        }
        else
        {
            // Repeated every frame outside the prologue, so the widescreen bars and cutscene
            // dialogue stay off even if something else turns them on.
            CAN_SKIP = false;
            cutDialogue.SetActive(false);
            wideScreen.SetActive(false);

            zDepthObj.transform.position = new Vector3(zDepthObj.transform.position.x, zDepthObj.transform.position.y, 0f);

            GameManager.CUTSCENE_PROLOGUE = false;
        }
        /******************************** DIALOGUE CONTROL *****************************/
        if (DialogueBox.DIALOGUE_DISPLAY)
        {
            /****** HURU'S OFFICE WINDOW *************/
            if (dialogueBox.dialogue_context == "huru_office_window")
            {
                // Each context is a separate if on an exact string, so a context with a different
                // spelling plays no audio. Within one frame only one segment block can match,
                // because segment_count is fixed for the whole frame.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    channel_00.clip = ac_cut_huru_office_window_00;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }

                // Odd segment, so it needs the flag left true by segment 0.
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    channel_00.clip = ac_cut_huru_office_window_01;
                    channel_00.Play();

                    DO_AUDIO_ONCE = false;
                }
            }
            /*******************************************/

            /********************** I N V E S T I G A T E ***************************/
            if (dialogueBox.dialogue_context == "Ivestigation_pod" )
            {
                // Only segment 0 has a clip here; the flag stays true until the dialogue closes
                // and the else branch resets it.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_inv_huru_pod_00;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
            }

            if (dialogueBox.dialogue_context == "Ivestigation_hurus_door")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_inv_huru_door_00;
                    channel_00.Play();

                    // Hearing the door line turns on the emote tutorial and its audio trigger
                    // through their ACTIVE fields.
                    tut_for_emote.GetComponent<TriggerTutorial>().ACTIVE = true;                    
                    tut_audio_for_emote.GetComponent<TriggerAnims>().ACTIVE = true;

                    DO_AUDIO_ONCE = true;
                }
            }


            if (dialogueBox.dialogue_context == "Ivestigation_journal")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_inv_huru_journal_00;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }

                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_inv_huru_journal_01;
                    channel_00.Play();

                    DO_AUDIO_ONCE = false;
                }

                // Back to the even pattern, so this needs the false left by segment 1.
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_inv_huru_journal_02;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
            }
            /*********************************************************/

            /*************** MRBOTBOT NEUTRAL  ***************************/
            if (dialogueBox.dialogue_context == "MrBotBot_neutral")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_conversation_00;
                    channel_00.Play();
                    
                    // Mr. BotBot is started up only if his base-layer state is tagged "inactive",
                    // so an already awake NPC keeps its current animation.
                    if(NPC_MR_BOTBOT.anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive"))
                    {
                        NPC_MR_BOTBOT.anim.Play("NPC_activate");
                    }

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_conversation_01;
                    channel_00.Play();

                    // Base layer index 0 is not touched: layer 1 is fully weighted and layer 2
                    // turned off before the gesture plays, and nothing here restores them
                    // afterwards.
                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_conversation_02;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_conversation_03;
                    channel_00.Play();

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_conversation_04;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_hands_on_hips");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_conversation_05;
                    channel_00.Play();

                    // Segment 5 switches the NPC to the friendly idle and sets exactly one mood
                    // flag, friendly, with neutral and hostile cleared.
                    NPC_MR_BOTBOT.anim.Play("NPC_idle_friendly");
                    NPC_MR_BOTBOT.MOOD_STATE_FRIENDLY = true;
                    NPC_MR_BOTBOT.MOOD_STATE_NEUTRAL = false;
                    NPC_MR_BOTBOT.MOOD_STATE_HOSTILE = false;


                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_conversation_06;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_conversation_07;
                    channel_00.Play();

                    DO_AUDIO_ONCE = false;
                }
            }
            /*********************************************************/

            /*************** MRBOTBOT FRIENDLY  ***************************/
            if (dialogueBox.dialogue_context == "MrBotBot_friendly")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_friednly_con_00;
                    channel_00.Play();

                    // The NPC is forced into the friendly idle at the start, whatever state he was
                    // left in.
                    NPC_MR_BOTBOT.anim.Play("NPC_idle_friendly");

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_friednly_con_01;
                    channel_00.Play();

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_friednly_con_02;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_friednly_con_03;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_friednly_con_04;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_friednly_con_05;
                    channel_00.Play();

                    // CLUE_NLCO_HQ_01 is static, so replaying the friendly conversation does not
                    // spawn a second icon or repeat the clue sound.
                    if (GameManager.CLUE_NLCO_HQ_01 == false)
                    {
                        // Placed 4.4 units left of and 2.5 units above the HUD camera.
                        GameObject noteWorthyIcon_0 = Instantiate(noteWorthyIcon,
                                                           new Vector3(screenHUD.transform.position.x - 4.4f,
                                                           screenHUD.transform.position.y + 2.5f,
                                                           0f), Quaternion.Euler(new Vector3(0f, 0f, screenHUD.transform.position.z)));

                        // worldPositionStays true keeps the spawned position and then makes the
                        // icon move with the HUD camera.
                        noteWorthyIcon_0.transform.SetParent(screenHUD.transform, true);
                        globalAudio.Event_clue();
                        GameManager.CLUE_NLCO_HQ_01 = true;
                    }

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_why");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_friednly_con_06;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_friednly_con_07;
                    channel_00.Play();
                    
                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_hands_on_hips");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 8 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_friednly_con_08;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 9 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_friednly_con_09;
                    channel_00.Play();
                    
                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");

                    DO_AUDIO_ONCE = false;
                }

            }
            /*********************************************************/

            /*************** MRBOTBOT HOSTILE  ***************************/
            if (dialogueBox.dialogue_context == "MrBotBot_hostile")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_hostile_con_00;
                    channel_00.Play();

                    // Set Mood
                    NPC_MR_BOTBOT.anim.Play("NPC_idle_hostile");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_hostile_con_01;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_hostile_con_02;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
            }
            /*********************************************************/

            /*************** MRBOTBOT FORGIVE   ***************************/
            if (dialogueBox.dialogue_context == "MrBotBot_forgive")
            {                
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_forgive_con_00;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_forgive_con_01;
                    channel_00.Play();

                    // Mr. BotBot's reply in segment 1 returns him to the neutral idle.
                    NPC_MR_BOTBOT.anim.Play("NPC_idle_neutral");

                    DO_AUDIO_ONCE = false;
                }

                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false )
                {
                    dialogueBox.name_data.text = "Huru";

                    channel_00.clip = ac_mr_botbot_forgive_con_02;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true )
                {
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_forgive_con_03;
                    channel_00.Play();
                    
                    // The last forgive segment leaves the flag false, the same value the else
                    // branch resets it to.
                    DO_AUDIO_ONCE = false;                    
                }

                
             
            }
            /*********************************************************/

            /*************** MRBOTBOT WAIT   ***************************/
            if (dialogueBox.dialogue_context == "MrBotBot_wait")
            {
                // Before the wait line plays, the NPC is woken if inactive and taken out of a
                // hostile idle into the neutral idle.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false )
                {
                    if (NPC_MR_BOTBOT.anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive"))
                    {
                        NPC_MR_BOTBOT.anim.Play("NPC_activate");
                    }

                    // This compares the state tag, not the state name, so the hostile state must
                    // carry the tag "NPC_idle_hostile" for this to fire.
                    if(NPC_MR_BOTBOT.anim.GetCurrentAnimatorStateInfo(0).IsTag("NPC_idle_hostile"))
                    {
                        NPC_MR_BOTBOT.anim.Play("NPC_idle_neutral");
                    }

                    Debug.Log("DO_WAIT ON STAGE");
                    dialogueBox.name_data.text = "Mr. BotBot";

                    channel_00.clip = ac_mr_botbot_wait_con_00;
                    channel_00.Play();

                   

                    DO_AUDIO_ONCE = true;
                }
            }
            /*********************************************************/


        }
        else
        {            
            // Runs on every frame with no dialogue shown, so the next conversation always starts
            // from segment 0 with the flag false and the voice channel stopped.
            resetAduioDialogue();

            channel_00.Stop();
        }

        /* ******* check if health is activated *******/
        if(health_00.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("opened"))
        {           
            // Repeats every frame once the state is open; setting an inactive object inactive
            // again has no further effect.
            tut_for_health.SetActive(false);
        }

    }

    /// <summary>
    /// Freezes the player for the prologue: it takes away control, clears the fall-death flag and
    /// fall measurements, makes the player face right and shows the cutscene.
    /// </summary>
    void loadCutscene()
    {
        GlobalVars.PLAYER_CONTROLLER = false;
        player.PLAYER_FALL_DEATH = false;
        player.playerFallTimer = 0f;
        player.playerFallFar = 0f;
        if (player.facingRight == false)
        {
            player.FlipPlayer();
        }

        cutscene.SetActive(true);
    }

    /// <summary>
    /// Runs 1 s after Start and hides the preloader, which Awake may already have hidden on a
    /// "LEFT" entry.
    /// </summary>
    void unloadPreloader()
    {
        preloader.SetActive(false);

        if (GameManager.CUTSCENE_PROLOGUE)
        {
            loadCutscene();

            // Skipping opens 2 s after the cutscene appears; like the other Invoke calls, this one
            // depends on the method name string.
            Invoke("skipCutscene", 2f);
        }
    }

    /// <summary>
    /// Only opens the skip window; Update does the actual skip when a button is pressed.
    /// </summary>
    void skipCutscene()
    {
        CAN_SKIP = true;
    }

    /// <summary>
    /// Called every frame while no dialogue is displayed.
    /// </summary>
    void resetAduioDialogue()
    {
        DO_AUDIO_ONCE = false;
    }

    /// <summary>
    /// Runs 0.5 s after Start. On a "LEFT" entry it moves the player to left_point facing right,
    /// and any other entry leaves the player where the scene placed them.
    /// </summary>
    void StartupPos()
    {
        /* INITIALIZING */

        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            // The player's transform is moved directly, not playerOBJ's, so both fields must refer
            // to the same object for the skip and this placement to agree.
            player.transform.position = left_point.transform.position;
            if(player.facingRight == false)
            {
                player.FlipPlayer();
            }
        }
       

    }



}





/************************************
 * THIS SECTION DEALS WITH HQ FLOOR TWO WHERE THE CALL CENTER AND 
 * GIRLFRIENDS ROOM ARE LOCATED
 ***********************************/
public class NLCO_HQ_FLOOR_TWO : MonoBehaviour
{
    /// <summary>
    /// Floor-two room setup: on entry it only places the player at a spawn point.
    /// </summary>
    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField] GameObject playerOBJ;
    [SerializeField] Player player;
    [SerializeField] GameObject preloader;

    [HideInInspector] GameObject screen;
    [HideInInspector] GameObject screenHUD;

    [SerializeField] GameObject left_point;
    [SerializeField] GameObject right_point;

    [Header("GENERAL REF")]
    [HideInInspector] GameObject cam;
    [SerializeField] GlobalAudio globalAudio;

    // Start is called before the first frame update
    void Start()
    {
        /* INITIALIZING */
        screen = GameObject.FindGameObjectWithTag("MainCamera");
        // Everything happens at once in Start with no Invoke delay, unlike the other two room
        // classes.
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");

        /* ASSIGNING TAGS */
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        // The lookup by the "player" tag replaces any playerOBJ and player set in the Inspector,
        // so a player object with that tag must exist when Start runs.
        playerOBJ = GameObject.FindGameObjectWithTag("player");

        player = playerOBJ.GetComponent<Player>();

        /* GLOBAL VARIABLE ASSIGNMENTS */       
        GlobalVars.STAGE_AREA_MUSIC = -1;  
        
        /* INITIALIZING */
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        // "LEFT" spawns at left_point facing right and "RIGHT" spawns at right_point facing left;
        // any other value leaves the player in place.
        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            /* ROOM POSITION -START */
            player.transform.position = left_point.transform.position;
            if (player.facingRight == false)
            {
                player.FlipPlayer();
            }
            /******************************* TITLE SCREEN END *****************************/
        }

        if (GlobalVars.ROOM_START_AT == "RIGHT")
        {
            /* ROOM POSITION -START */
            player.transform.position = right_point.transform.position;
            // Facing left is reached by flipping only when the player currently faces right.
            if (player.facingRight == true)
            {
                player.FlipPlayer();
            }
            /******************************* TITLE SCREEN END *****************************/
        }
    }    

    // Update is called once per frame
    void Update() { }    
}





/************************************
 * THIS SECTION DEALS WITH HQ - SECOND FLOOR WHERE THE RECEPTION FRONT AND 
 * HURU'S OFFICE ARE LOCATED
 ***********************************/
public class NLCO_HQ_second_floor : MonoBehaviour
{
    /// <summary>
    /// Second-floor room setup: it finds the player by tag, ends any prologue and places the player
    /// after a short delay.
    /// </summary>
    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField] GameObject playerOBJ;
    [SerializeField] Player player;
    [SerializeField] GameObject preloader;

    [HideInInspector] GameObject screen;
    [HideInInspector] GameObject screenHUD;

    [SerializeField] GameObject left_point;
    [SerializeField] GameObject right_point;

    [Header("GENERAL REF")]
    [HideInInspector] GameObject cam;
    [SerializeField] GlobalAudio globalAudio;

    // Start is called before the first frame update
    void Start()
    {
        /* INITIALIZING */
        screen = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");

        /* ASSIGNING TAGS */
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        playerOBJ = GameObject.FindGameObjectWithTag("player");

        player = playerOBJ.GetComponent<Player>();

        /* GLOBAL VARIABLE ASSIGNMENTS */
        
        GlobalVars.STAGE_AREA_MUSIC = -1;        

        // The prologue flag is cleared here and again in StartupPos, so NLCO cannot start the
        // prologue cutscene after the player passes through this room.
        GameManager.CUTSCENE_PROLOGUE = false;

        cam = GameObject.FindGameObjectWithTag("MainCamera");

        // StartupPos is found by its name string and runs 0.5 s after Start.
        Invoke("StartupPos", .5f);
    }

    private void Awake()
    {       
       
    }

    // Update is called once per frame
    void Update()
    {
       
       
    }

    /// <summary>
    /// Clears the prologue flag again, then uses the same LEFT and RIGHT placement and facing rules
    /// as floor two.
    /// </summary>
    void StartupPos()
    {
        GameManager.CUTSCENE_PROLOGUE = false;

        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            player.transform.position = left_point.transform.position;
            if (player.facingRight == false)
            {
                player.FlipPlayer();
            }
        }

        // These are separate ifs, not else-if, but one string cannot equal both values, so at most
        // one branch runs.
        if (GlobalVars.ROOM_START_AT == "RIGHT")
        {
            player.transform.position = right_point.transform.position;
            if (player.facingRight == true)
            {
                player.FlipPlayer();
            }
        }
    }
}
