/*
 * Drives a conversational NPC in a 2D scene. When the player emotes inside a trigger tagged
 * "emote_area", the NPC walks the player into place, changes its mood flags according to which
 * emote global is raised, and 0.2 s later loads the matching text into the shared DialogueBox.
 * While DialogueBox.DIALOGUE_DISPLAY stays true, FixedUpdate pins the player beside the NPC and
 * cycles random camera shots. Once the box reports it has closed, Update schedules
 * ResetConversation, which hides the camera and may open a vendor. State is shared through static
 * flags on GlobalVars and DialogueBox, and a GlobalVars.RESPAWN_ENEMIES pass restores the mood
 * flags recorded in Start.
 */
using UnityEngine;

/// <summary>
/// Needs an Animator on the same object, an object tagged "dialogue" with a DialogueBox, a main
/// camera with CamFollowPlayer and an object tagged "player" with a Player; each lookup result is
/// used without a null check.
/// </summary>
public class NPC : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;

    /// <summary>
    /// Shot index drawn by CinematicCamShots: 0 and 1 each pick an animation, while 2 leaves the
    /// camera enabled without playing a new state.
    /// </summary>
    [HideInInspector]
    public int random_01;
    
    //NPC walk towards player
    Vector3 lookDirection;

    //defines how close you want to get to the Target
    const float EPSION = 0.5f;   


    /// <summary>
    /// Each asset's text is split on newlines into DialogueBox.textLines; the choice depends on the
    /// mood flags and, for the two hostile assets, on the player's disrespect animation.
    /// </summary>
    [Header("DIALOGUE")]
    public TextAsset text_asset_neutral;
    public TextAsset text_asset_friendly;
    public TextAsset text_asset_hostile;
    public TextAsset text_asset_hostile_2;
    public TextAsset text_asset_forgive;
    public TextAsset text_asset_wait;
    

    /// <summary>
    /// Found by tag in Awake; StartConversation fetches its DialogueBox component afresh on every
    /// access.
    /// </summary>
    [HideInInspector]
    public GameObject dialogueObj; 

    /// <summary>
    /// Each string goes to DialogueBox.DisplayDialogue along with its text asset; the WAIT string
    /// replaces the mood's own string whenever MOOD_STATE_WAIT is set.
    /// </summary>
    [Header("conversation strings")]

    [SerializeField]
    string DIALOGUE_STRINGS_NEUTRAL;

    [SerializeField]
    string DIALOGUE_STRINGS_FRIENDLY;

    [SerializeField]
    string DIALOGUE_STRINGS_HOSTILE;

    [SerializeField]
    string DIALOGUE_STRINGS_FORGIVE;

    [SerializeField]
    string DIALOGUE_STRINGS_WAIT;

    /// <summary>
    /// Set by StartConversation and cleared by ResetConversation or a respawn pass; together with
    /// DialogueBox.DIALOGUE_DISPLAY it tells "dialogue showing" (both true) from "dialogue just
    /// closed" (this true, display false).
    /// </summary>
    [HideInInspector]
    public bool OPEN_DIALOGUE;

    [Header("CAMERA SETUP")]
    //cinecam setup    
    [HideInInspector]
    GameObject camObj;

    /// <summary>
    /// Cached in Awake from the object tagged MainCamera.
    /// </summary>
    [HideInInspector]
    public CamFollowPlayer cam;

    /// <summary>
    /// Enabled for each camera shot and disabled on reset, on respawn and on every physics step
    /// without displayed dialogue; its child Animator plays the shot states.
    /// </summary>
    [Header("Camera that animates during dialogue using cinemachine")]
    [SerializeField]
    GameObject cinecam;   

    /// <summary>
    /// Counts FixedUpdate steps while dialogue is displayed; reset to 0 after each new shot and
    /// whenever dialogue is not displayed.
    /// </summary>
    [HideInInspector]
    int do_cam_shot;

    /// <summary>
    /// Steps between shots: at Unity's default fixed timestep of 0.02 s, a value of 150 changes the
    /// shot every 3 seconds; 0 or 1 picks a new shot every step.
    /// </summary>
    [SerializeField]
    public int do_cam_shot_total;
  
    [Header("SETUP")]
    [SerializeField]
    NPC_shell shellParent;
    
    [SerializeField]
    GameObject childObj;

    /// <summary>
    /// Vendor object shown by OpenVendor.
    /// </summary>
    [SerializeField]
    GameObject Vid;    

    /// <summary>
    /// Walk targets before dialogue: this one when the player faces right or the NPC cannot turn,
    /// the _R one when a turning NPC finds the player facing left.
    /// </summary>
    [Header("where player's position should be in conversation")]
    [SerializeField]
    GameObject player_move_here;

    [SerializeField]
    GameObject player_move_here_R;

    [HideInInspector]
    GameObject playerOBJ;

    [HideInInspector]
    Player player;

    /// <summary>
    /// Set when an emote response is queued so later trigger steps queue no other; cleared by
    /// StartConversation's mood blocks.
    /// </summary>
    [HideInInspector]
    bool DO_RESPONSE; 


 /// <summary>
 /// channel_00 is the single source for activateSound and OpenVendor, so each assignment replaces
 /// the clip set before.
 /// </summary>
 [Header("SOUNDS & FX")]

    [SerializeField]
    AudioSource channel_00;

    [SerializeField]
    AudioClip openSound;

    [SerializeField]
    AudioClip activate_sound;


    [SerializeField]
    AudioClip closeSound_positive;

    [SerializeField]
    AudioClip closeSound_negative;
   

 [Header("CLASS TYPE enemy classs or unique NPC")]
   
    [SerializeField]
    SentientEnemy npc_01; //enemy class if applicable 
    NPC npc_02; //useful when referring to unique npc behaviours compared to npc's

    /// <summary>
    /// Mood flags are not exclusive: emotes can set several at once, and StartConversation tests
    /// each with its own if.
    /// </summary>
    [Header("BEHAVIOURS")]

    [Header("dialogues differs depending on NPC's mood state")]
    [SerializeField]
    public bool IS_ENEMY;

    [SerializeField]
    public bool MOOD_STATE_NEUTRAL;

    [SerializeField]
    public bool MOOD_STATE_FRIENDLY;

    [SerializeField]
    public bool MOOD_STATE_HOSTILE;

    [SerializeField]
    public bool MOOD_STATE_FORGIVE;

    [SerializeField]
    public bool MOOD_STATE_WAIT;

    //used for 'DO_RESPAWN'

    bool MOOD_STATE_NEUTRAL_RESPAWN;
    bool MOOD_STATE_FRIENDLY_RESPAWN;
    bool MOOD_STATE_HOSTILE_RESPAWN;
    bool MOOD_STATE_FORGIVE_RESPAWN;
    bool MOOD_STATE_WAIT_RESPAWN;

    /// <summary>
    /// When true, a GlobalVars.RESPAWN_ENEMIES pass copies the Start snapshots back into the mood
    /// flags and plays "NPC_inactive".
    /// </summary>
    [Header("Should NPC respawn/reset during player's death?")]
    [SerializeField]
    bool DO_RESPAWN;

    //adjust player if turning is permitted
    [HideInInspector]
    bool ADJUST_PLAYER;

    /// <summary>
    /// When true, closing the dialogue sets GlobalVars.SHOP_CONTROLLER and ResetConversation calls
    /// OpenVendor.
    /// </summary>
    [Header("Should NPC open VENDOR after cobversation TRUE: yes, FALSE: no")]
    [Header("note that if VENDOR_TYPE, player will not move until it's off!!!")]      
    [SerializeField]
    public bool VENDOR_TYPE;

    bool KEEP_PLAYER_FOCUSED;

    /// <summary>
    /// OpenVendor reads these flags alone, not against the current mood flags.
    /// </summary>
    [Header("opens vendor (menu screen) depending on mood states")]  
    [SerializeField]
    public bool VENDOR_ON_NEUTRAL;

    [SerializeField]
    public bool VENDOR_ON_FRIENDLY;

    [SerializeField]
    public bool VENDOR_ON_HOSTILE;

    [SerializeField]
    public bool VENDOR_ON_FORGIVE;

    /// <summary>
    /// Target facing for the player in dialogue; it also picks the left or right camera shot and
    /// the side the player is pinned to.
    /// </summary>
    [Header("PLAYER'S BEHHAVIOUR")]

    [Header("Note: should only be used if 'IS_ENEMY' is set false")]
    [SerializeField]
    public bool PLAYER_FACING_RIGHT;

    [Header("player's anim state")]
    [SerializeField]
    public string PLAYER_ANIM;

    /// <summary>
    /// When false, the player is flipped on emote and walks to player_move_here until within
    /// EPSION; when true, the walk lasts about one second toward a target chosen by the player's
    /// facing.
    /// </summary>
    [Header("NPC Has turning ability? Note: some npc will only face one direction")]
    [SerializeField]
    bool NPC_CAN_TURN;

    /// <summary>
    /// When true no camera shots start, neither at conversation start nor from the step counter.
    /// </summary>
    [Header("KILLS CAMERA fancy movements - useful for controlling cam mid-dialogue")]
    [SerializeField]
    public bool KILL_CINEMA_CAM;

    /// <summary>
    /// Units per second, scaled by Time.deltaTime; inside FixedUpdate that is the fixed step, so 10
    /// moves 0.2 units per 0.02 s step.
    /// </summary>
    float speed = 10f;


    /// <summary>
    /// Runs before any Start; the player lookup is left to Start.
    /// </summary>
    private void Awake()
    {
        dialogueObj = GameObject.FindGameObjectWithTag("dialogue");

        camObj = GameObject.FindGameObjectWithTag("MainCamera");
        cam = camObj.GetComponent<CamFollowPlayer>();
       
    }


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();

       
        // Mood flags as set in the Inspector are recorded before any emote changes them, so a
        // respawn can restore them.
        MOOD_STATE_NEUTRAL_RESPAWN = MOOD_STATE_NEUTRAL;
        MOOD_STATE_FRIENDLY_RESPAWN = MOOD_STATE_FRIENDLY;
        MOOD_STATE_HOSTILE_RESPAWN = MOOD_STATE_HOSTILE;
        MOOD_STATE_FORGIVE_RESPAWN = MOOD_STATE_FORGIVE;
        MOOD_STATE_WAIT_RESPAWN = MOOD_STATE_WAIT;
       
    }

    // Update is called once per frame
    void Update()
    {
        
        // The box has finished while the conversation is still marked open, so the dialogue has
        // just closed; this stays true until ResetConversation runs, so the branch repeats each
        // frame until then.
        if(OPEN_DIALOGUE && !DialogueBox.DIALOGUE_DISPLAY)
        {
            if(VENDOR_TYPE)
            {
                GlobalVars.SHOP_CONTROLLER = true;  
            }
            
           // One-second delay before the camera is hidden and any vendor opens.
           Invoke("ResetConversation", 1);
           
        }

       
      // Handled on every frame the global respawn signal stays set.
      if(GlobalVars.RESPAWN_ENEMIES)
      {
             if(DO_RESPAWN)
             {
             MOOD_STATE_NEUTRAL = MOOD_STATE_NEUTRAL_RESPAWN;
             MOOD_STATE_FRIENDLY = MOOD_STATE_FRIENDLY_RESPAWN;
             MOOD_STATE_HOSTILE = MOOD_STATE_HOSTILE_RESPAWN;
             MOOD_STATE_FORGIVE = MOOD_STATE_FORGIVE_RESPAWN;
             MOOD_STATE_WAIT = MOOD_STATE_WAIT_RESPAWN;
             anim.Play("NPC_inactive"); 
             }

            // These resets run whether or not DO_RESPAWN is set, so any open conversation is
            // dropped.
            cinecam.SetActive(false); 
            OPEN_DIALOGUE = false;
            KEEP_PLAYER_FOCUSED = false;
            do_cam_shot = 0;
      }


        
    }


    /// <summary>
    /// Each physics step does two separate jobs: holding the player during displayed dialogue, and
    /// walking the player into place after an emote.
    /// </summary>
    private void FixedUpdate() 
    {  
        
         //displays dialogue options on screen
         if(OPEN_DIALOGUE && DialogueBox.DIALOGUE_DISPLAY)
         {
             if(!KILL_CINEMA_CAM)
             {
                // With a total of 150, the counter reaches 150 after 150 steps, a new shot plays
                // and the count restarts at 0.
                do_cam_shot++; 

                if(do_cam_shot >= do_cam_shot_total)
                {
          
                    CinematicCamShots(); 

                    do_cam_shot = 0;
                }
                 
             }
             
             // Called every step, but it flips only on a mismatch, so after the first step it
             // changes nothing.
             FlipPlayer();
             //moves player into position
        
             if(PLAYER_FACING_RIGHT)
             {  
                // Only x is overwritten, so the player keeps its height: 2 units left of the NPC
                // when facing right, 4 units right otherwise.
                player.transform.position = new Vector2(transform.position.x - 2, player.transform.position.y); 
             }
                else
             {
                player.transform.position = new Vector2(transform.position.x + 4, player.transform.position.y); 
             }


         }
         else
         {
                // Reached whenever dialogue is not displayed, so the camera is hidden on every
                // step outside conversation.
                do_cam_shot = 0;
                cinecam.SetActive(false);
         }

         

          // The walk-in runs only while no dialogue box is displayed.
          if(ADJUST_PLAYER && !DialogueBox.DIALOGUE_DISPLAY)
         {
               

                // Turning NPCs have no distance check; the walk ends when a scheduled KillAdjust
                // fires.
                if(NPC_CAN_TURN)
                {
                    //walk towards targer before flip
                    if(player.facingRight)
                    {
                    // Normalised, so the step length depends only on speed and time, not on
                    // distance to the target.
                    lookDirection = (player_move_here.transform.position - player.transform.position).normalized;
           
                    player.transform.Translate(lookDirection * Time.deltaTime * speed);
                    player.EmoteAdjust();
            
                    // Scheduled on each walking step; the earliest pending call fires about one
                    // second after the walk began.
                    Invoke("KillAdjust", 1);
            
                    }
                    else if(!player.facingRight)
                    {
                    lookDirection = (player_move_here_R.transform.position - player.transform.position).normalized;
           
                    player.transform.Translate(lookDirection * Time.deltaTime * speed);
                    player.EmoteAdjust();
                    
                    Invoke("KillAdjust", 1);
                

                    }
                    else
                    {
                    ADJUST_PLAYER = false;
                    }
                }
                else if((player.transform.position - player_move_here.transform.position).magnitude > EPSION) 
                {


                // Non-turning NPCs stop on distance: within 0.5 units of player_move_here the else
                // branch clears the flag, unless the scheduled KillAdjust does so first.
                lookDirection = (player_move_here.transform.position - player.transform.position).normalized;
           
                player.transform.Translate(lookDirection * Time.deltaTime * speed);
                
                Invoke("KillAdjust", 1);
                player.EmoteAdjust();
            

                }
                else
                {
                ADJUST_PLAYER = false;
                }
 
         }
   
        
    
    }//END OF FIXED UPDATE

    /// <summary>
    /// Runs each physics step while a collider stays in the trigger; only the "emote_area" tag is
    /// handled.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) //emote trigger
    {
       if(other.tag == "emote_area")
       {
            // Emotes count only while the NPC's base-layer state is tagged "inactive" or "active".
            if(anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive") || anim.GetCurrentAnimatorStateInfo(0).IsTag("active")) 
            {
          
                // While the player is in an emoting state and no dialogue is up, the walk-in
                // starts; non-turning NPCs flip the player first.
                if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting") && (!DialogueBox.DIALOGUE_DISPLAY))
                {    
                    if(NPC_CAN_TURN == false)
                    {
                        FlipPlayer();
                    }
                        
                    ADJUST_PLAYER = true;
                }//end of emoting


            // The three emote checks run in order within one call, and the first to fire sets
            // DO_RESPONSE, blocking the rest. Respect turns a hostile NPC forgiving and leaves
            // other moods as they are.
            if(GlobalVars.EMOTE_RESPECT && !DO_RESPONSE) 
            {        
                if(MOOD_STATE_HOSTILE)
                {
                MOOD_STATE_HOSTILE = false;
                MOOD_STATE_FRIENDLY = false;
                MOOD_STATE_NEUTRAL = false;
                MOOD_STATE_FORGIVE = true;
                }
                
            Invoke("StartConversation", 0.2f); 
                  
            Debug.Log("EMOTED POSTIIVE TO NPC!"); 
                                           
            DO_RESPONSE = true;
            }

            // Disrespect or fight makes the NPC hostile from any mood; MOOD_STATE_WAIT is left
            // untouched.
            if((GlobalVars.EMOTE_DISRESPECT == true && DO_RESPONSE == false) || (GlobalVars.EMOTE_FIGHT == true && DO_RESPONSE == false)) //fights
                {
                MOOD_STATE_HOSTILE = true;
                MOOD_STATE_FRIENDLY = false;
                MOOD_STATE_NEUTRAL = false;  
                MOOD_STATE_FORGIVE = false;

                Invoke("StartConversation", 0.2f); 
            
                Debug.Log("EMOTED NEGATIVE TO NPC!");

                DO_RESPONSE = true; 
                }

            // Stop moves a hostile NPC to both WAIT and FORGIVE, so the forgive block shows the
            // wait text and keeps FORGIVE set; any other mood just gains WAIT.
            if(GlobalVars.EMOTE_STOP && !DO_RESPONSE)
            {           
                if(MOOD_STATE_HOSTILE)
                {
                MOOD_STATE_HOSTILE = false;
                MOOD_STATE_FRIENDLY = false;
                MOOD_STATE_NEUTRAL = false;
                MOOD_STATE_WAIT = true;
                MOOD_STATE_FORGIVE = true;
                }
                else
                {    
                MOOD_STATE_WAIT = true;
                }  

                Invoke("StartConversation", 0.2f); 
              
                Debug.Log("EMOTED 'STOP' TO NPC!");  
                DO_RESPONSE = true;    
            }//end of better


            }
        }

    }
   

    /// <summary>
    /// Invoked 0.2 s after an emote. Each dialogue load sets text_invest, splits its text on '\n'
    /// and sets segment_count_total to the last line index: "A\nB\nC" gives three lines and a total
    /// of 2, and a trailing newline adds an empty last line.
    /// </summary>
    public void StartConversation() //starting conversation with all mood states
    {


        // Enemy NPCs take this branch; the camera, player-control and dialogue steps below apply
        // only to non-enemies.
        if(IS_ENEMY)
        {


         if(npc_01 != null)
         {
         }
       
          
        }
        else //NPC's
        {

         if(!KILL_CINEMA_CAM)
         {  
                     //plays cinecam animation at random
         CinematicCamShots(); 
         }

         GlobalVars.PLAYER_CONTROLLER = false;
         OPEN_DIALOGUE = true;

     
         //dialogue 
        
        if(MOOD_STATE_NEUTRAL)
        {
            // WAIT replaces the mood's own text with text_asset_wait and is cleared once shown.
            if(!MOOD_STATE_WAIT)
            {                
            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_neutral;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n'));             
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_NEUTRAL); 

            Debug.Log("NPC RESPONDED WITH A NEUTRAL GREETING..."); 
            }
            else
            {               
            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_wait;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n')); 
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_WAIT);

            Debug.Log("NPC RESPONDED WITH A NEUTRAL WAIT GREETING...");
            MOOD_STATE_WAIT = false;
            }

            DO_RESPONSE = false;
        }

        // A separate if, not else: an NPC flagged both neutral and friendly runs both blocks, and
        // friendly's DisplayDialogue call comes second.
        if(MOOD_STATE_FRIENDLY)
        {
            if(!MOOD_STATE_WAIT)
            {
            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_friendly;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n'));            
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_FRIENDLY);

            Debug.Log("NPC RESPONDED WITH A FRIENDLY GREETING...");
            }
            else
            {
            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_wait;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n')); 
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_WAIT);

            Debug.Log("NPC RESPONDED WITH A FRIENDLY  WAIT GREETING...");
            MOOD_STATE_WAIT = false;
            }

            DO_RESPONSE = false;
        }

        // A disrespect emote shows text_asset_hostile unless the player's base layer is in
        // "emote_disrespect_2" or "emote_disrespect_4", which switch to text_asset_hostile_2.
        // Without the disrespect flag (as with a fight emote) hostile_2 is used. The WAIT branch
        // picks the asset the same way but passes the wait strings.
        if(MOOD_STATE_HOSTILE)
        {            
            if(!MOOD_STATE_WAIT)
            {
             if(GlobalVars.EMOTE_DISRESPECT)
             {
                 if(!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2")
                  && !player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4"))
                 {
                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile; 
                 }
                 else
                 {
                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile_2; 
                 }
                 
             }
               else
             {
                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile_2; 
             }
            
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n')); 
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_HOSTILE); 
            DO_RESPONSE = false;
            }
            else
            {
                 if(GlobalVars.EMOTE_DISRESPECT)
             {
                 if(!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2")
                 && !player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4"))
                 {
                 dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile; 
                 }
                 else
                 {
                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile_2; 
                 }
                 
             }
                else
             {
                 dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_hostile_2; 
             }

             dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n')); 
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_WAIT); 
            MOOD_STATE_WAIT = false;
            DO_RESPONSE = false;
            }
        }

        // Reached after a respect emote on a hostile NPC, or after a stop emote on one (then with
        // WAIT also set).
        if(MOOD_STATE_FORGIVE)
        {
            
            if(!MOOD_STATE_WAIT)
            {
            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_forgive;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n')); 
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1;        
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_FORGIVE); 
            DO_RESPONSE = false;
            }
            else
            {
            

            dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset_wait;
            dialogueObj.GetComponent<DialogueBox>().textLines = (dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n'));         
            dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1; 
            dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS_WAIT);

            MOOD_STATE_FORGIVE = true;
            MOOD_STATE_WAIT  = false;
            DO_RESPONSE = false;
            }       
        }

        } //end of NPC dialogue
    }//end of conversation



     /// <summary>
     /// Random.Range(0,3) on integers excludes its upper bound, so it yields 0, 1 or 2. The camera
     /// is then enabled, and 0 plays the npc shot while 1 plays the centre shot, each in the left
     /// or right variant per PLAYER_FACING_RIGHT. For 2 the camera keeps whatever its animator was
     /// playing.
     /// </summary>
     public void CinematicCamShots()
     {

        //oN START OF AN ANIMATION...

        random_01 = Random.Range(0,3);    

        cinecam.SetActive(true);  
        KEEP_PLAYER_FOCUSED = true;     
        
         if(random_01 == 0)
         {

            if(PLAYER_FACING_RIGHT == false)
            {
             cinecam.GetComponentInChildren<Animator>().Play("CinematiC_npc_left");
            }

            if(PLAYER_FACING_RIGHT == true)
            {
             cinecam.GetComponentInChildren<Animator>().Play("CinematiC_npc_right");
            }
         }
         

         if(random_01 == 1)
         {

            if(PLAYER_FACING_RIGHT == false)
            {
             cinecam.GetComponentInChildren<Animator>().Play("CinematiC_centre_shot_left");
            }

            if(PLAYER_FACING_RIGHT == true)
            {
             cinecam.GetComponentInChildren<Animator>().Play("CinematiC_centre_shot_right");
            }
         }
     }
   

      /// <summary>
      /// Assigns activate_sound to the shared channel and plays it.
      /// </summary>
      void activateSound()
    {
        channel_00.clip = activate_sound;   
        channel_00.Play();
    }

    /// <summary>
    /// Called only from ResetConversation on vendor NPCs. Each flag is checked on its own: neutral
    /// and friendly show Vid and play openSound, hostile plays the sound without Vid, and forgive
    /// shows Vid silently.
    /// </summary>
    void OpenVendor()
     {
      
      if(VENDOR_ON_NEUTRAL)
      {   
          Vid.SetActive(true);  
          
          channel_00.clip = openSound;  

          // Skipped while the channel reports it is playing, so with several flags set Play is
          // called at most once.
          if(!channel_00.isPlaying)
          {
          channel_00.Play();
          }   
      }

      if(VENDOR_ON_FRIENDLY)
      {   
          Vid.SetActive(true);  
          
          channel_00.clip = openSound;  

          if(!channel_00.isPlaying)
          {
          channel_00.Play();
          }   
      }

      if(VENDOR_ON_HOSTILE)
      {

          channel_00.clip = openSound; 

          if(!channel_00.isPlaying)
          {
          channel_00.Play();
          }  
      }

       if(VENDOR_ON_FORGIVE)
      {   
          Vid.SetActive(true);  
      }

     }


    /// <summary>
    /// Calls Player.FlipPlayer only when the player's facingRight differs from PLAYER_FACING_RIGHT,
    /// so repeated calls have no further effect.
    /// </summary>
    public void FlipPlayer()
    {
      if(PLAYER_FACING_RIGHT && !player.facingRight)
      {
        player.FlipPlayer();    
      }

      if(!PLAYER_FACING_RIGHT && player.facingRight)
      {
        player.FlipPlayer();    
      }
    }


    /// <summary>
    /// Target of the delayed calls from the walk-in in FixedUpdate.
    /// </summary>
    public void KillAdjust()
    {
        ADJUST_PLAYER = false;
    }


    /// <summary>
    /// Scheduled by Update one second after the dialogue box closes; vendor opening happens only
    /// here, after the camera is hidden and the conversation flag cleared.
    /// </summary>
    public void ResetConversation()
    {
        cinecam.SetActive(false); 
        OPEN_DIALOGUE = false;
            
        do_cam_shot = 0;

        if(VENDOR_TYPE)
        {
           OpenVendor();    
        }
            
    }


}
