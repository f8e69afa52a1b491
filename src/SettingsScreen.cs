/*
 * Drives a settings list whose rows change option indexes held in MenuResolution and MenuGraphics
 * statics. Each frame it turns stick, d-pad and keys into direction flags, steps the row cursor
 * MENU_COUNT or the current row's option under a cooldown, and returns to the pause menu whenever
 * the player's evade flag is set. GlobalVars.MENU_SETTINGS gates that cooldown; ShowSettingsScreen
 * sets it and HideSettingsScreen clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsScreen : MonoBehaviour
{
    [SerializeField] public GameObject globalAudio;
    [SerializeField] public GameObject globalvars;
    [SerializeField] public GameObject pauseScreen;
    [SerializeField] public GameObject settingsScreen;
    [SerializeField] public GameObject player;
    public Transform menuTrans;
    /// <summary>
    /// Highest row index: MENU_COUNT runs 0..2; row 0 moves MenuResolution.MENU_LIST, row 1 moves
    /// MenuGraphics.MENU_LIST, and row 2 does nothing.
    /// </summary>
    public static int MENU_TOTAL = 2;
    public static int MENU_COUNT;

    //buttons
    public bool btn_start_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_right_active;
    public bool btn_left_active;

    public static bool BTN_CONFIRM;
    public static int BTN_CONFIRM_TIMER;
    /// <summary>
    /// The cooldown lasts twenty Update calls between steps, counted only while
    /// GlobalVars.MENU_SETTINGS is true.
    /// </summary>
    private int BTN_CONFIRM_TIMER_TOTAL = 20;

    public static bool BTN_TIME_SCALE_CONFIRM;
    public static int SCALE_TIMER;
    private int SCALE_TIMER_TOTAL = 100;

    void Awake()
    {
        // Both the audio and vars references are set to the object tagged MainCamera, replacing
        // any Inspector values; GetComponent<GlobalAudio> below is read from it.
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        globalvars = GameObject.FindGameObjectWithTag("MainCamera");
        pauseScreen = GameObject.FindGameObjectWithTag("pause_screen");
        player = GameObject.FindGameObjectWithTag("player");
        menuTrans = GetComponent<Transform>();
    }

    void Update ()
    {
        //confirm button COOLDOWN
        if (BTN_CONFIRM && GlobalVars.MENU_SETTINGS) //if restock is true
        {
            // If the settings flag is cleared mid-cooldown, the timer freezes at its value and
            // stays nonzero, so no step happens until the flag is set again and the count
            // finishes.
            BTN_CONFIRM_TIMER++;
            if (BTN_CONFIRM_TIMER >= BTN_CONFIRM_TIMER_TOTAL)
            {
                BTN_CONFIRM_TIMER = 0;
                BTN_CONFIRM = false;
            }
        }

        //menu movement
        float horiz = Input.GetAxis("Horizontal");
        float dPad = Input.GetAxis("DpadX");
        
        //left-right menu
        if (horiz == 0 || dPad == 0)
        {
            moveNeutral();
        }
        // Unlike the pause menu, left and right here also accept arrow and A/D key presses, each
        // lasting one frame.
        if (horiz < 0 || dPad < 0 || Input.GetKeyDown("left") || Input.GetKeyDown("a"))
        {
            moveLeft();
        }
        if (horiz > 0 || dPad > 0 || Input.GetKeyDown("right") || Input.GetKeyDown("d"))
        {
            moveRight();
        }
        
        //up-down menu controls
        float vert = Input.GetAxis("Vertical");
        float dPadY = Input.GetAxis("DpadY");
        if (vert == 0 || dPadY == 0)
        {
            moveNeutralY();
        }
        if (vert < 0 || dPadY < 0 || Input.GetKeyDown("down") || Input.GetKeyDown("s"))
        {
            moveDown();
        }
        if (vert > 0 || dPadY > 0 || Input.GetKeyDown("up") || Input.GetKeyDown("w"))
        {
            moveUp();
        }

        //evade - return to pause menu
        if (player.GetComponent<Player>().btn_evade_active)
        {
            // Evade returns to the pause menu in any frame its flag is set: the pause object is
            // re-enabled, showScreen stops time and zeroes its list, then this screen hides and
            // resets.
            pauseScreen.SetActive(true);
            pauseScreen.GetComponent<PauseScreen>().showScreen();
            HideSettingsScreen();
            globalAudio.GetComponent<GlobalAudio>().MenuPause();
            Debug.Log("go back to pause menu");
        }
        
        //SETTINGS BUTTONS
        Debug.Log("down count: " + MENU_COUNT + BTN_CONFIRM);
        // Row steps happen before value changes, so left or right acts on the new row; row 0 with
        // down and right held gives row 1 and MenuGraphics.MENU_LIST plus one in the same frame.
        if (BTN_CONFIRM_TIMER == 0) //if not on cooldown
        {
            if (btn_down_active == true)
            {
                if (MENU_COUNT < MENU_TOTAL) //bottom cap
                {
                    BTN_CONFIRM = true;
                    MENU_COUNT++;
                }
            }
            if (btn_up_active == true)
            {
                if (MENU_COUNT > 0) //bottom cap
                {
                    BTN_CONFIRM = true;
                    MENU_COUNT--;
                }
            }


            if (MENU_COUNT == 0)
            {
                if (btn_left_active == true)
                {
                    // Each option list is clamped to 0..MENU_LIST_TOTAL of its own class.
                    if (MenuResolution.MENU_LIST > 0) //bottom cap
                    {
                        BTN_CONFIRM = true;
                        MenuResolution.MENU_LIST--;
                        Debug.Log("right, list: " + MenuResolution.MENU_LIST);
                    }
                }
                if (btn_right_active == true)
                {
                    if (MenuResolution.MENU_LIST < MenuResolution.MENU_LIST_TOTAL) //cap
                    {
                        BTN_CONFIRM = true;
                        MenuResolution.MENU_LIST++;
                        Debug.Log("right, list: " + MenuResolution.MENU_LIST);
                    }
                }
            }
            if (MENU_COUNT == 1)
            {
                if (btn_left_active == true)
                {
                    if (MenuGraphics.MENU_LIST > 0) //bottom cap
                    {
                        BTN_CONFIRM = true;
                        MenuGraphics.MENU_LIST--;
                        Debug.Log("right, list: " + MenuGraphics.MENU_LIST);
                    }
                }
                if (btn_right_active == true)
                {
                    if (MenuGraphics.MENU_LIST < MenuGraphics.MENU_LIST_TOTAL) //cap
                    {
                        BTN_CONFIRM = true;
                        MenuGraphics.MENU_LIST++;
                        Debug.Log("right, list: " + MenuGraphics.MENU_LIST);
                    }
                }
            }
            if (MENU_COUNT == 2)
            {

            }
        }
    }

    /// <summary>
    /// Only raises the flag that lets the cooldown run; it does not activate any object.
    /// </summary>
    public void ShowSettingsScreen()
    {
        GlobalVars.MENU_SETTINGS = true;
    }

    public void HideSettingsScreen()
    {
        // Clearing the flag first means a pending cooldown stops counting; ResetMenu puts the row
        // back to 0.
        GlobalVars.MENU_SETTINGS = false;
        settingsScreen.SetActive(false);
        ResetMenu();
    }

    void moveLeft()
    {
        btn_left_active = true;
    }
    void moveRight()
    {
        btn_right_active = true;
    }
    void moveNeutral()
    {
        btn_left_active = false;
        btn_right_active = false;
    }
    //vertical button movement
    void moveUp()
    {
        btn_up_active = true;
    }
    void moveDown()
    {
        btn_down_active = true;
    }
    void moveNeutralY()
    {
        btn_up_active = false;
        btn_down_active = false;
    }

    private void ResetMenu()
    {
        MENU_COUNT = 0;
        settingsScreen.SetActive(false);
    }



}
