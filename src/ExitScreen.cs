/*
 * Runs the exit menu. It reads the same axis, d-pad and key input as the other menus into
 * btn_*_active flags, steps a two-position cursor (MENU_COUNT 0 or 1) behind a 20-frame lock, and
 * on the player's evade flag hands control back to the pause screen. Awake looks up the shared
 * objects by tag and hides the exit panel; globalAudio is not looked up and comes from the
 * Inspector. Cursor, lock and timers are static, so they persist while the object is inactive and
 * are shared by all instances.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitScreen : MonoBehaviour
{
    [SerializeField]
    public GlobalAudio globalAudio;
    [SerializeField]
    public GameObject globalvars;
    [SerializeField]
    public GameObject pauseScreen;
    [SerializeField]
    public GameObject player;
    [SerializeField]
    public GameObject exitScreen;

    public bool btn_start_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_right_active;
    public bool btn_left_active;

    /// <summary>
    /// Ranges from 0 to MENU_TOTAL; with MENU_TOTAL at 1, holding down moves 0 to 1 and further
    /// down presses do nothing.
    /// </summary>
    public static int MENU_COUNT;
    public static int MENU_TOTAL = 1;
    public static bool BTN_CONFIRM;
    public static int BTN_CONFIRM_TIMER;
    private int BTN_CONFIRM_TIMER_TOTAL = 20;
    public static bool BTN_TIME_SCALE_CONFIRM;
    public static int SCALE_TIMER;
    private int SCALE_TIMER_TOTAL = 100;





    void Awake()
    {
        globalvars = GameObject.FindGameObjectWithTag("MainCamera");
        pauseScreen = GameObject.FindGameObjectWithTag("pause_screen");
        player = GameObject.FindGameObjectWithTag("player");

        exitScreen.SetActive(false);

       

    }
   
    void Update()
    {

        // After a move, the 20-frame lock counts down every frame.
        if (BTN_CONFIRM)
        {
            // This runs regardless of any menu flag. Example: a step sets BTN_CONFIRM; 20 frames
            // later the timer resets to 0, and a held direction may step again in that same frame.
            BTN_CONFIRM_TIMER += 1;

            if (BTN_CONFIRM_TIMER >= BTN_CONFIRM_TIMER_TOTAL)
            {
                BTN_CONFIRM_TIMER = 0;
                BTN_CONFIRM = false;
            }
        }

        float hMovement = Input.GetAxis("Horizontal");
        float hDpadMovement = Input.GetAxis("DpadX");
        // Flags are cleared when either axis reads 0, then set again by any source pointing that
        // way, so they reflect this frame's input.
        if(hMovement == 0 || hDpadMovement == 0)
        {
            moveNeutral();
        }
        if(hMovement < 0 || hDpadMovement < 0 || Input.GetKeyDown("left") || Input.GetKeyDown("a"))
        {
            moveLeft();
        }
        if(hMovement > 0 || hDpadMovement > 0 || Input.GetKeyDown("right") || Input.GetKeyDown("d"))
        {
            moveRight();
        }
       
        float vMovement = Input.GetAxis("Vertical");
        float vDpadMovement = Input.GetAxis("DpadY");
        if (vMovement == 0 || vDpadMovement == 0)
        {
            moveNeutralY();
        }
        if (vMovement < 0 || vDpadMovement < 0 || Input.GetKeyDown("down") || Input.GetKeyDown("s"))
        {
            moveDown();
        }
        if (vMovement > 0 || vDpadMovement > 0 || Input.GetKeyDown("up") || Input.GetKeyDown("w"))
        {
            moveUp();
        }


        // HideExitScreen deactivates exitScreen and resets the cursor. The rest of this Update
        // still runs, since deactivation only affects later frames.
        if (player.GetComponent<Player>().btn_evade_active)
        {
            pauseScreen.SetActive(true);
            pauseScreen.GetComponent<PauseScreen>().showScreen();
            HideExitScreen();
            globalAudio.MenuPause();
            Debug.Log("go back to pause menu");
        }

        // Logs every frame, joining the count and flag with no separator, e.g. "down count:
        // 1True".
        Debug.Log("down count: " + MENU_COUNT + BTN_CONFIRM);

        // Down is checked before up, so if both flags are set, both steps can apply in one frame.
        if (BTN_CONFIRM_TIMER == 0)
        {
            if (btn_down_active == true && MENU_COUNT < MENU_TOTAL)
            {
                BTN_CONFIRM = true;
                MENU_COUNT++;
            }

            if(btn_up_active == true && MENU_COUNT > 0 )
            {
                BTN_CONFIRM = true;
                MENU_COUNT--;
            }
        }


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

    void ResetMenu()
    {
        MENU_COUNT = 0;
    }

    public void HideExitScreen()
    {
        // Clears MENU_SETTINGS and resets the shared cursor, so the next opening starts at 0.
        GlobalVars.MENU_SETTINGS = false;
        pauseScreen.SetActive(true);
        ResetMenu();
        exitScreen.SetActive(false);
    }
}
