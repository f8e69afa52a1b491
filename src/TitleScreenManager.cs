/*
 * Plays the intro sequence: black fade, disclaimer, logo, presents, credits and then the menu.
 * Each step fades its screen, activates the next one and schedules the next step by name with
 * Invoke. Counting from Awake, the disclaimer fades at 10 s, the logo at 20 s and presents at 32
 * s; the title track starts at 41 s, credits at 42 s and the menu appears at 43 s. Pressing
 * confirm or start between the disclaimer fade and the menu cancels the pending steps and opens
 * the menu 2 s later.
 */
using UnityEngine;

public class TitleScreenManager : MonoBehaviour
{

    [SerializeField]
    public GameObject blackScreenObj;
    [SerializeField]
    public Animator blackScreenAim;

    [SerializeField]
    TitleScreen titleScreenMenu;

    [SerializeField]
    public GlobalAudio globalAudio;

    /// <summary>
    /// Because it is static, the value is shared by every instance and kept after this object is
    /// destroyed. FadeDisclaimer sets it, and FadeMenu or SkipButton clears it.
    /// </summary>
    [HideInInspector]
    public static bool INTRO_SKIP = false;

    [HideInInspector]
    public bool btn_confirm_active;

    [Header("DISCLAIMER SCREEN SETUP")]
    [SerializeField]
    public GameObject disclaimerScreenObj;

    [SerializeField]
    public FadeImage disclaimerScreen;

    [Header("LOGO SCREEN SETUP")]
    [SerializeField]
    public GameObject logoScreenObj;

    [SerializeField]
    public FadeImage logoScreen;



    [Header("PRESENT SCREEN SETUP")]
    [SerializeField]
    public GameObject presentsScreenObj;

    [SerializeField]
    public FadeImage presentsScreen;

    [Header("TITLE SCREEN SETUP")]
    [SerializeField]
    public GameObject titleScreenObj;

    [SerializeField]
    public FadeImage titleScreen;

    [Header("CREDIT SCREEN SETUP")]
    [SerializeField]
    public GameObject creditScreenObj;

    [SerializeField]
    public FadeImage creditScreen;

    [Header("TITLE SCREEN SETUP")]
    [SerializeField]
    public GameObject menuScreenObj;

    [SerializeField]
    public FadeImage menuScreen;

    private void Awake()
    {
        //start black screen fade out
        blackScreenObj.SetActive(true);
        // The two delays both run from Awake instead of one after the other: the black screen
        // fades at 2 s and the disclaimer at 10 s.
        Invoke("FadeOutBlackScreen", 2.0f);


        //start disclaimer screen fade out
        disclaimerScreenObj.SetActive(true);
        Invoke("FadeDisclaimer", 10.0f);
    }

    //start black screen fade out
   
    public void FadeOutBlackScreen()
    {

       
            blackScreenAim.Play("black_screen_fade_out");
            SoundMixer.PLAY_TRACK_INTRO = true;


    }


    //START DISCLAIMER  SCEREN BELOW
    public void FadeDisclaimer()
    {
        disclaimerScreen.START_FADING = true;

        logoScreenObj.SetActive(true);
        Invoke("FadeLogo", 10.0f);

       // Opens the skip window that Update checks.
       INTRO_SKIP = true;
        
    }

    public void FadeLogo()
    {

        logoScreen.START_FADING = true;

        disclaimerScreenObj.SetActive(false);

        //START PRESENTS SCREEN BELOW 
        presentsScreenObj.SetActive(true);
        Invoke("FadePresents", 12.0f);
    }

    public void FadePresents()
    {
        presentsScreen.START_FADING = true;

        logoScreenObj.SetActive(false);

        //START CREDITS BELOW
        creditScreenObj.SetActive(true);
        Invoke("FadeCredits", 10.0f);
        // TitleMusic is queued one second before FadeCredits, so the title track is already set to
        // start when the credits begin.
        Invoke("TitleMusic", 9.0f);

    }

   
    public void FadeCredits()
    {
        creditScreen.START_FADING = true;

        presentsScreenObj.SetActive(false);
        logoScreenObj.SetActive(false);



        //START TITLE BELOW
        titleScreenObj.SetActive(true);
        Invoke("FadeTitle", 12f);

        // FadeMenu runs 1 s after the credits begin; it hides the credits and shows the menu well
        // before FadeTitle runs 12 s later.
        Invoke("FadeMenu", 1f);

   

    }

    public void FadeTitle()
    {
    }

    public void TitleMusic()
    {
        SoundMixer.PLAY_TRACK_TITLE = true;


    }

    public void FadeMenu()
    {
        INTRO_SKIP = false;

        creditScreenObj.SetActive(false);
        presentsScreenObj.SetActive(false);
        menuScreenObj.SetActive(true);
    }

    //Quit the other potential screens
    void Update()
    {
        // Input is read only while INTRO_SKIP is set, so presses before the disclaimer fade or
        // after the menu appears do nothing here.
        if (INTRO_SKIP == true)
        {
            if (Input.GetButtonDown("AttackOne") || Input.GetButtonDown("Start"))
            {

                SkipButton();
                btn_confirm_active = true;
                Debug.Log("confirm SKIP");
            }
            else
            {
                btn_confirm_active = false;

            }
        }
    }

    public void SkipButton()
    {

        globalAudio.MenuConfirm();
        // TitleMusic is called directly, because its queued call is cancelled below.
        TitleMusic();

        creditScreenObj.SetActive(false);
        presentsScreenObj.SetActive(false);
        disclaimerScreenObj.SetActive(false);
        logoScreenObj.SetActive(false);

        // Cancels the remaining queued steps by name, so the menu opens once and the title track
        // is not started again.
        CancelInvoke("FadePresents");
        CancelInvoke("FadeCredits");
        CancelInvoke("FadeLogo");
        CancelInvoke("FadeDisclaimer");
        CancelInvoke("FadeMenu");
        CancelInvoke("TitleMusic");

        titleScreenObj.SetActive(true);

       // INTRO_SKIP is cleared right away, so further presses during the 2 s wait do not run
       // SkipButton again.
       Invoke("FadeMenu", 2f);
        INTRO_SKIP = false;


    }


}
