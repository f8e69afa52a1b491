/*
 * Runs the title menu: each frame it turns stick, d-pad and keys into direction flags, steps
 * MENU_COUNT within 0..MENU_TOTAL under a 20-frame cooldown, and sends a confirm press from
 * AttackOne or Start to ConfirmButton, which starts the stage from entry 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleScreen : MonoBehaviour
{

    /// <summary>
    /// Highest MENU_COUNT index, so the list runs 0..3.
    /// </summary>
    public static int MENU_TOTAL = 3;
    [HideInInspector] public static int MENU_COUNT;
    [HideInInspector] public static bool BTN_CONFIRM;
    public static int BTN_CONFIRM_TIMER;
    /// <summary>
    /// Frames of cooldown after each step or confirm, counted per Update call.
    /// </summary>
    private int BTN_CONFIRM_TIMER_TOTAL = 20;

    [HideInInspector] public bool btn_confirm_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_right_active;
    public bool btn_left_active;

    [Header("REFERENCED OBJECTS")]
    [SerializeField] public GlobalAudio globalAudio;
    [SerializeField] public GlobalVars globalvars;

    GameObject player;
    [SerializeField] private TutorialBox tutBox;
    
    void Start()
    {

    }

    void Update()
    {
        //basic controls.
        //left-right menu
        float horiz = Input.GetAxis("Horizontal");
        float dPad = Input.GetAxis("DpadX");

        //up-down menu controls
        float vert = Input.GetAxis("Vertical");
        float dPadY = Input.GetAxis("DpadY");

        //start button
        if (Input.GetButtonDown("AttackOne") || Input.GetButtonDown("Start"))
        {
            // Confirm acts at once, before the cooldown code below, and ConfirmButton checks the
            // timer itself, so a press during cooldown does nothing.
            ConfirmButton();
            btn_confirm_active = true;
            Debug.Log("confirm pressed");
        } else
        {
            btn_confirm_active = false;
        }


        //restock confirm button counter
        if (BTN_CONFIRM == true)
        {
            // Twenty frames after BTN_CONFIRM is set, the timer returns to 0 and the flag clears,
            // re-opening input.
            BTN_CONFIRM_TIMER++;
            if (BTN_CONFIRM_TIMER >= BTN_CONFIRM_TIMER_TOTAL)
            {
                BTN_CONFIRM_TIMER = 0;
                BTN_CONFIRM = false;
            }
        }

        // Neutral runs when either source reads zero, then a nonzero one sets its flag again, so
        // the flags reflect only this frame's input.
        if (horiz == 0 || dPad == 0)
        {
            moveNeutral();
        }
        if (horiz < 0 || dPad < 0)
        {
            moveLeft();
        }
        if (horiz > 0 || dPad > 0)
        {
            moveRight();
        }

        //up-down menu controls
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


        if (BTN_CONFIRM_TIMER == 0) //if not on cooldown
        {
            if (btn_down_active == true)
            {
                if (MENU_COUNT < MENU_TOTAL)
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

            // A confirm press also starts the cooldown, so ConfirmButton ignores a second press
            // within the next 20 frames.
            if (btn_confirm_active == true)
            {
                BTN_CONFIRM = true;
            }
        }
    }

    //button movement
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

    public void ConfirmButton()
    {
        // The first entry starts the game at the stage CURRENT_STAGE names.
        if (MENU_COUNT == 0 && BTN_CONFIRM_TIMER == 0)
        {
            // Other entries do nothing in this method.
            GameManager.GoToStage(GlobalVars.CURRENT_STAGE);
        }
    }







}
