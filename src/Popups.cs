/*
 * Runs one pop-up window, either a vendor robot (leave-me-be or buy) or a desktop pop-up, chosen
 * by inspector flags. Start and each respawn reset its animation and item stock. Update also lets
 * the Evade button close a playing video and give control back to the player. While the emote area
 * overlaps the pop-up in a popup_idle or popup_off state, player emotes schedule Yes, No, Off or
 * On responses. DO_RESPONSE blocks new responses until it is cleared. All sounds use one audio
 * channel, so each clip replaces the one before it.
 */
using UnityEngine;

public class Popups : MonoBehaviour 
{
     //===============SETUP
     [Header("SETUP")]
     [SerializeField]private PopupShell popParent;
     [SerializeField]private GameObject childObj;
     [SerializeField]private GameObject Vid;
     /// <summary>
     /// Public so PopupShell can play the pop-up animation when it opens this window.
     /// </summary>
     [HideInInspector] public Animator anim;
     [HideInInspector] private GameObject player;
     /// <summary>
     /// True while an emote response is pending or showing. It is cleared by No, Off, On, the
     /// leave-me-be Yes, Close, respawn, an idle-tagged state, and by Update once no dialogue shows
     /// and no Invoke is pending.
     /// </summary>
     [HideInInspector] private bool DO_RESPONSE;

    //===============SOUNDS & FX
    [Header("SOUNDS & FX")]
    [SerializeField] private AudioSource channel_00;
    [SerializeField] private AudioClip openSound;
    [SerializeField] private AudioClip closeSound;
    [SerializeField] private AudioClip advertSound;
    /// <summary>
    /// Set only by ShowVideo on desktop pop-ups. While it is true, Evade ends the video.
    /// </summary>
    [HideInInspector] public bool VIDEO_ACTIVE;


    //===============BEHAVIOUR
    [Header("BEHAVIOUR")]
    [SerializeField] public bool POPUP_LEAVE_ME_BE;
    [SerializeField] public bool POPUP_BUY;
    [SerializeField] public bool POPUP_DESKTOP;

   
    //===============ASSNETS
    [Header("ASSETS")]
    [SerializeField] private GameObject Window;
    [SerializeField] private TextAsset textAsset;
    [SerializeField] private string DIALOGUE_STRING;

    private bool btn_evade_active;

    [HideInInspector] private GameObject screen;
    /// <summary>
    /// Holds the starting stock copied in Start. It is put back into ITEM_COUNT on every respawn.
    /// </summary>
    [HideInInspector] private int ITEM_COUNT_RESPAWN;

    //===============VENDOR ITEMS
     [Header("VENDOR ITEMS")]
    [SerializeField] public int ITEM_COUNT;
    [HideInInspector] private CamFollowPlayer cam;


    

    // Use this for initialization
    void Start()
    {

        anim = GetComponent<Animator>();




        ITEM_COUNT_RESPAWN = ITEM_COUNT;


        if (POPUP_LEAVE_ME_BE == true || POPUP_BUY == true)
        {
            anim.Play("popup_mr_botbot_POPUP");
        }

     }


    /// <summary>
    /// Awake runs before Start and Update, so the camera and player references are set first. An
    /// object tagged MainCamera must exist at that time, or the GetComponent call fails.
    /// </summary>
    void Awake()
    {

        screen = GameObject.FindGameObjectWithTag("MainCamera");
        cam = screen.GetComponent<CamFollowPlayer>();

        player = GameObject.FindGameObjectWithTag("player");

    }

	// Update is called once per frame
	void Update () 
    {

        // btn_evade_active is true only on the frame Evade is pressed. If a video is playing, the
        // press pauses global audio through the camera's GlobalAudio child, gives control back,
        // sets the player to idle and hides the video.
        if (Input.GetButtonDown("Evade"))
        {

            btn_evade_active = true;

           Debug.Log("atempt btn_evade_active: " + btn_evade_active);

            if(VIDEO_ACTIVE == true)
            {


                Debug.Log("btn_evade_active: " + btn_evade_active);
                screen.GetComponentInChildren<GlobalAudio>().MenuPause();
                GlobalVars.PLAYER_CONTROLLER = true;

                player.GetComponent<Player>().playerAnim.Play("idle");
                Vid.SetActive(false);
                VIDEO_ACTIVE = false;
                btn_evade_active = false;

            }


        }


        else

        {

            btn_evade_active = false;

        }
    


        if (Vid != null)
        {



            

        }


        // Respawn restores the stock, stops the channel and hides the video. This runs on every
        // frame the global flag stays set.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            ITEM_COUNT = ITEM_COUNT_RESPAWN;
            DO_RESPONSE = false;
            VIDEO_ACTIVE = false;
            Vid.SetActive(false);

            channel_00.loop = false;
            channel_00.Stop();

            // Vendor pop-ups go back to their pop-up animation and desktop ones to standby. In
            // both cases the window child is hidden.
            if (POPUP_LEAVE_ME_BE == true || POPUP_BUY == true)
            {
                anim.Play("popup_mr_botbot_POPUP");
                childObj.SetActive(false);
            }

            else if (POPUP_DESKTOP == true)
            {
                anim.Play("popup_standby");
                childObj.SetActive(false);
            }
        }


        // While any idle-tagged state plays, the video object is shown and the pending response is
        // cleared on every frame.
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle"))
        {
            Vid.SetActive(true);
            DO_RESPONSE = false;
        }

        // Once the dialogue box closes and no response is pending, the pop-up can react to emotes again.
        if (DialogueBox.DIALOGUE_DISPLAY == false && !IsInvoking())
        {
            DO_RESPONSE = false;

        }
	}





     /// <summary>
     /// These checks run on every physics step while the emote area overlaps. Setting DO_RESPONSE
     /// stops one emote from scheduling a response on each step.
     /// </summary>
     void OnTriggerStay2D(Collider2D other)
    {
         if (other.tag == "emote_area")
         {


             //ONLY FOR MR BOTBOT STYLE POPUPS
             if (POPUP_LEAVE_ME_BE == true)
             {
                 if (anim.GetCurrentAnimatorStateInfo(0).IsTag("popup_idle") && DO_RESPONSE == false)
                 {


                     Debug.Log("EMOTED TO ADVERT!");

                     //FIGHT
                     if (GlobalVars.EMOTE_FIGHT)
                     {

                     }


                     // Stop and disrespect both answer No after half a second, and respect answers
                     // Yes. Separate ifs mean that if several emote flags are set at once, each
                     // matching Invoke is scheduled.
                     if (GlobalVars.EMOTE_STOP)
                     {
                         Invoke("No", 0.5f);
                         Debug.Log("EMOTED TO ADVERT!");
                         DO_RESPONSE = true;

                     }


                     if (GlobalVars.EMOTE_DISRESPECT)
                     {
                         Invoke("No", 0.5f);
                         Debug.Log("EMOTED TO ADVERT!");
                         DO_RESPONSE = true;

                     }


                     if (GlobalVars.EMOTE_RESPECT)
                     {
                         Invoke("Yes", 0.5f);
                         Debug.Log("EMOTED TO ADVERT!");
                         DO_RESPONSE = true;

                     }
                 }
             }

             if (POPUP_DESKTOP == true)
             {
                 if (anim.GetCurrentAnimatorStateInfo(0).IsTag("popup_idle") && DO_RESPONSE == false)

                 {

                     //OFF
                     if (GlobalVars.EMOTE_STOP == true)
                     {
                         // Desktop pop-ups turn off on stop after 0.1 s.
                         Invoke("Off", 0.1f);
                         Debug.Log("EMOTED off TO DESKTOP!");
                         DO_RESPONSE = true;
                     }


                     //YES 
                     if (GlobalVars.EMOTE_RESPECT == true)
                     {
                         Invoke("Yes", 0.1f);
                         Debug.Log("EMOTED YES TO DESKTOP!");
                         DO_RESPONSE = true;
                     }
                 }



                 // Once a desktop pop-up is in a popup_off state, respect turns it back on right
                 // away, with no Invoke delay.
                 if (anim.GetCurrentAnimatorStateInfo(0).IsTag("popup_off") && DO_RESPONSE == false)
                 {
                     
                     if (GlobalVars.EMOTE_RESPECT == true)
                     {
                         On();
                         Debug.Log("EMOTED YES TO DESKTOP!");
                         DO_RESPONSE = true;
                     }
                 }


             }

         }
    }

    /// <summary>
    /// Leave-me-be and desktop pop-ups both play the robot yes animation and the advert sound. Only
    /// the leave-me-be branch clears DO_RESPONSE. For desktop pop-ups it stays set until Update
    /// clears it.
    /// </summary>
    public void Yes()
    {
        if(POPUP_LEAVE_ME_BE == true)
        {

            anim.Play("popup_mr_botbot_YES");
            AdvertVendorSound();
            DO_RESPONSE = false;
        }

        if (POPUP_BUY == true)
        {
        }

        if (POPUP_DESKTOP == true)
        {
            anim.Play("popup_mr_botbot_YES");
            AdvertVendorSound();
        }
        
      
      

    }

    


    /// <summary>
    /// Works the same for every pop-up type: it plays the robot no animation and the close sound,
    /// and hides the video.
    /// </summary>
    public void No()
    {

            anim.Play("popup_mr_botbot_NO");

        CloseVendorSound();
        Vid.SetActive(false);
        DO_RESPONSE = false;

    }


    /// <summary>
    /// Plays the off animation and the close sound. The desktop pop-up then waits in a popup_off
    /// state until a respect emote calls On.
    /// </summary>
    public void Off()
    {
        anim.Play("popup_go_off");

        CloseVendorSound();
        Vid.SetActive(false);
        DO_RESPONSE = false;
    
    }

    /// <summary>
    /// Reopens with the pop-up animation and the open sound but keeps the video hidden. Update
    /// shows it again once an idle-tagged state plays.
    /// </summary>
    public void On()
    {
        anim.Play("popup_mr_botbot_POPUP");

        OpenVendorSound();
        Vid.SetActive(false);
        DO_RESPONSE = false;

    }



    /// <summary>
    /// Starts the advert sound for every pop-up type. Desktop pop-ups then show the video, take
    /// control from the player, replace the advert with the close sound on the shared channel and
    /// play the player's investigate_02 animation.
    /// </summary>
    public void ShowVideo()
    {



       AdvertVendorSound();

        if(POPUP_DESKTOP == true)
        {

            Vid.SetActive(true);
            GlobalVars.PLAYER_CONTROLLER = false;
            VIDEO_ACTIVE = true;
            CloseVendorSound();
            player.GetComponent<Player>().playerAnim.Play("investigate_02");
        }

    }

    /// <summary>
    /// Lowers stock but never below zero. For example, 1 becomes 0, and later calls leave it at 0.
    /// </summary>
    public void SellItem()
    {
        if (ITEM_COUNT > 0)
        {
            ITEM_COUNT--;

        }
    }

    /// <summary>
    /// Clears the pending response and hides the window child. It does not stop the sound or reset
    /// the animation.
    /// </summary>
    public void Close()
    {
        DO_RESPONSE = false;
        childObj.SetActive(false);
    }


    /// <summary>
    /// Only vendor pop-ups loop the open clip. For desktop pop-ups, loop keeps the value the
    /// channel already had.
    /// </summary>
    public void OpenVendorSound()
    {
        channel_00.clip = openSound;
        channel_00.Play();

        if (POPUP_LEAVE_ME_BE == true || POPUP_BUY == true)
        {
            channel_00.loop = true;
        }
    }

    /// <summary>
    /// loop is cleared after Play. The change still applies to the clip that is already playing.
    /// </summary>
    public void CloseVendorSound()
    {
        channel_00.clip = closeSound;
        channel_00.Play();
        channel_00.loop = false;

    }


    /// <summary>
    /// Like CloseVendorSound, this replaces any clip playing on the channel and plays the advert
    /// one time.
    /// </summary>
    public void AdvertVendorSound()
    {
        channel_00.clip = advertSound;
        channel_00.Play();
        channel_00.loop = false;

    }


}
