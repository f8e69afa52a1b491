/*
 * Runs the pause menu and inventory cursor through public static fields that the slot scripts read
 * directly. Each frame it keeps the menu and dialogue boxes on top, shows inventory slots from
 * GlobalVars counters, turns stick, d-pad and keys into held direction flags, then moves
 * MENU_COUNT or the INVENTORY_COUNT_X/Y cursor by at most one step per cooldown. StartButton opens
 * and closes the menu, toggling GlobalVars.PAUSE_HARD and Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : MonoBehaviour
{
    /// <summary>
    /// Used as the highest MENU_COUNT index, so with 3 the list runs 0 to 3.
    /// </summary>
    public static int MENU_TOTAL = 3; // how many menus
    public static int MENU_COUNT; // current menu
    public static bool MENU_ACTIVE_01;
    public static bool MENU_ACTIVE_02;
    public static bool MENU_ACTIVE_03;
    public static bool MENU_ACTIVE_04;
    /// <summary>
    /// X is 0 on the main pane and 1..INVENTORY_TOTAL_X in the grid, where Y runs
    /// 1..INVENTORY_TOTAL_Y; each slot script matches one (X,Y) pair.
    /// </summary>
    public static int INVENTORY_COUNT_X; //item cycle
    public static int INVENTORY_COUNT_Y; //item cycle
    public static int INVENTORY_TOTAL_X = 3;
    public static int INVENTORY_TOTAL_Y = 4;
    /// <summary>
    /// Set by every cursor step; while BTN_CONFIRM_TIMER is nonzero, no further step is taken.
    /// </summary>
    public static bool BTN_CONFIRM;
    public static int BTN_CONFIRM_TIMER;
    /// <summary>
    /// Counted in Update calls, which keep running while Time.timeScale is 0; at 60 fps, 12 frames
    /// is 0.2 s.
    /// </summary>
    private int BTN_CONFIRM_TIMER_TOTAL = 12;
    /// <summary>
    /// When set, Update restores Time.timeScale to 1 after SCALE_TIMER_TOTAL frames, about 1.7 s at
    /// 60 fps.
    /// </summary>
    public static bool BTN_TIME_SCALE_CONFIRM;
    public static int SCALE_TIMER;
    private int SCALE_TIMER_TOTAL = 100;
    Transform pauseTrans;

    public GameObject CAM_INTERACTIVES;
    
    [SerializeField] public GlobalAudio globalAudio;
    [SerializeField] public GlobalVars globalvars;
    [SerializeField] public PauseScreen pauseScreen;

    [SerializeField] public GameObject imgBackdrop;
    [SerializeField] public GameObject imgMenu_Exit_to_title;
    [SerializeField] public GameObject main_menu;
    [SerializeField] public GameObject settingsScreen;
    [SerializeField] public GameObject controlsScreen;
    [SerializeField] public GameObject exitScreen;
    [SerializeField] private DialogueBox dialogueBox;
    [SerializeField] private TutorialBox tutBox;

    [SerializeField] public GameObject menu_01, menu_02, menu_03, menu_04; //menu stuff

    [SerializeField] private GameObject Inventory_Item_02, Inventory_Item_03, Inventory_Item_04, Inventory_Item_05, Inventory_Item_06, Inventory_Item_07, Inventory_Item_08, Inventory_Item_09;
    GameObject player;
    
    //buttons
    public bool btn_start_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_right_active;
    public bool btn_left_active;

    void Start()
    {
        pauseTrans = GetComponent<Transform>();
        // StartButton reads the Player component from this object, so a tagged player must exist
        // when Start runs.
        player = GameObject.FindGameObjectWithTag("player");
        CAM_INTERACTIVES = GameObject.FindGameObjectWithTag("SecondaryCamera");
        // Starting hidden also zeroes every cursor and sets Time.timeScale to 1.
        hideScreen();
    }

    void Update()
    {

        // In a UI canvas later siblings draw on top, so this order leaves the tutorial box over
        // the dialogue box, and both over this menu, when they share a parent.
        this.transform.SetAsLastSibling();
        dialogueBox.transform.SetAsLastSibling();
        tutBox.transform.SetAsLastSibling();
        //remove on death
        if (GlobalVars.REMOVE_PAUSE_MENUS == true)
        {
            // The flag is consumed here; the soft hide leaves Time.timeScale alone, and marking
            // the player dead makes StartButton ignore presses while it stays false.
            hideScreenSoft();
            Player.PLAYER_ALIVE = false;
            GlobalVars.REMOVE_PAUSE_MENUS = false;
        }

        //time scale reset
        if (BTN_TIME_SCALE_CONFIRM == true)
        {
            SCALE_TIMER++;
            if (SCALE_TIMER >= SCALE_TIMER_TOTAL)
            {
                setTimeScale();
                SCALE_TIMER = 0;
                BTN_TIME_SCALE_CONFIRM = false;
            }
        }

        //inventory
        if (GlobalVars.PLAYER_MIND_BOND_SEDUCE > 0)
        {
            // A zero counter deactivates a slot, which stops its script's Update too; slot 03 is
            // the inverse, shown while MIND_BOND_INTRUDE is under 100.
            Inventory_Item_02.SetActive(true);
        } else
        {
            Inventory_Item_02.SetActive(false);
        }
        if (GlobalVars.MIND_BOND_INTRUDE < 100)
        {
            Inventory_Item_03.SetActive(true);
        } else
        {
            Inventory_Item_03.SetActive(false);
        }
        if (GlobalVars.PLAYER_MIND_BOND_NIGHTMARE > 0)
        {
            Inventory_Item_04.SetActive(true);
        } else
        {
            Inventory_Item_04.SetActive(false);
        }
        if (GlobalVars.PLAYER_MIND_BOND_CAGE > 0)
        {
            Inventory_Item_05.SetActive(true);
        } else
        {
            Inventory_Item_05.SetActive(false);
        }
        if (GlobalVars.PLAYER_FATTY_CUT > 0)
        {
            Inventory_Item_06.SetActive(true);
        } else
        {
            Inventory_Item_06.SetActive(false);
        }
        if (GlobalVars.PLAYER_DOUBLE_DUTCH > 0)
        {
            Inventory_Item_07.SetActive(true);
        }
        else
        {
            Inventory_Item_07.SetActive(false);
        }
        if (GlobalVars.PLAYER_SKIPPING_ROPE > 0)
        {
            Inventory_Item_08.SetActive(true);
        }
        else
        {
            Inventory_Item_08.SetActive(false);
        }
        if (GlobalVars.PLAYER_TRIPLE_MANTIS > 0)
        {
            Inventory_Item_09.SetActive(true);
        }
        else
        {
            Inventory_Item_09.SetActive(false);
        }
        //basic controls.
        float horiz = Input.GetAxis("Horizontal");
        float dPad = Input.GetAxis("DpadX");
        float vert = Input.GetAxis("Vertical");
        float dPadY = Input.GetAxis("DpadY");

        //start button
        if (Input.GetButtonDown("Start") && GlobalVars.MENU_SETTINGS == false && GlobalVars.PLAYER_CONTROLLER)
        {
            // The menu opens or closes only while GlobalVars.PLAYER_CONTROLLER is set and the
            // settings screen is closed.
            StartButton();
            btn_start_active = true;
            Debug.Log("start pressed");
        } else
        {
            btn_start_active = false;
        }

        //left-right menu
        if (horiz == 0 || dPad == 0)
        {
            // Neutral runs when either source reads zero, then any nonzero one sets its flag
            // again, so the flags mirror this frame: stick 0 with d-pad -1 leaves only left set.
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
            // GetKeyDown holds only on the press frame, so a key gives a one-frame down that a
            // later zero-axis frame clears.
            moveDown();
        }
        if (vert > 0 || dPadY > 0 || Input.GetKeyDown("up") || Input.GetKeyDown("w"))
        {
            moveUp();
        }
        
        //restock confirm button counter
        if (BTN_CONFIRM == true)
        {
            // A held direction steps on frame 1; frames 2 to 13 count the timer to 12, which
            // resets it to 0 before the step checks below, so the cursor steps again on frame 13.
            BTN_CONFIRM_TIMER++;
            if (BTN_CONFIRM_TIMER >= BTN_CONFIRM_TIMER_TOTAL)
            {
                BTN_CONFIRM_TIMER = 0;
                BTN_CONFIRM = false;
            }
        }
        //reset inventory to main pane.
        if (INVENTORY_COUNT_X <= 0 && btn_right_active != true)
        {
            // Left never takes X below 0, so this mostly zeroes Y while the main pane shows and
            // right is not held.
            INVENTORY_COUNT_X = 0;
            INVENTORY_COUNT_Y = 0;
        }

        //button controls.
        if (BTN_CONFIRM_TIMER == 0 && INVENTORY_COUNT_X == 0) //if not on cooldown, and player is not on gear pane
        {
            // Main-list steps need only the main pane, not PAUSE_HARD.
            if (btn_down_active == true)
            {
                if (MENU_COUNT < MENU_TOTAL) //caps with the total list
                {
                    BTN_CONFIRM = true;
                    MENU_COUNT++;
                }
            }
            if (btn_up_active == true)
            {
                if (MENU_COUNT > 0) //bottom cap at count zero
                {
                    BTN_CONFIRM = true;
                    MENU_COUNT--;
                }
            }
        }

        // Both blocks test the timer, not BTN_CONFIRM, so one frame can apply both: down and right
        // at X 0, Y 0 give MENU_COUNT plus one, X 1 and Y 1.
        if (BTN_CONFIRM_TIMER == 0 && GlobalVars.PAUSE_HARD) //if not on cooldown
        {
            if (btn_right_active == true)
            {
                if (INVENTORY_COUNT_X < INVENTORY_TOTAL_X) //right cap
                {
                    BTN_CONFIRM = true;
                    INVENTORY_COUNT_X++;
                }
            }
            if (btn_left_active == true)
            {
                if (INVENTORY_COUNT_X > 0) //left cap
                {
                    BTN_CONFIRM = true;
                    INVENTORY_COUNT_X--;
                }
            }

            if (INVENTORY_COUNT_X > 0) //when player count is greater than MAIN (so, when they are in the inventory screen)
            {
                if (btn_up_active == true)
                {
                    if (INVENTORY_COUNT_Y > 1) //top cap at count one
                    {
                        BTN_CONFIRM = true;
                        INVENTORY_COUNT_Y--;
                    }
                }
                if (btn_down_active == true)
                {
                    if (INVENTORY_COUNT_Y < INVENTORY_TOTAL_Y) //bottom cap
                    {
                        BTN_CONFIRM = true;
                        INVENTORY_COUNT_Y++;
                    }
                }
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

    //show screen
    public void showScreen()
    {
        // Opening stops game time and puts the list cursor on entry 0.
        globalAudio.MenuPause();
        imgBackdrop.SetActive(true);
        imgMenu_Exit_to_title.SetActive(true);
        main_menu.SetActive(true);
        
        menu_01.SetActive(true);
        menu_02.SetActive(true);
        menu_03.SetActive(true);
        menu_04.SetActive(true);
        Time.timeScale = 0;
        MENU_COUNT = 0;
    }

    //hide screen
    public void hideScreen()
    {
        // Full close: also hides the settings, controls and exit screens, clears
        // GlobalVars.MENU_CONTROLS and the cursors, and resumes time.
        imgBackdrop.SetActive(false);
        main_menu.SetActive(false);
        settingsScreen.SetActive(false);
        controlsScreen.SetActive(false);
        exitScreen.SetActive(false);
        GlobalVars.MENU_CONTROLS = false; //controls screen off
        ResetMenu(); //hides pause screens

        menu_01.SetActive(false);
        menu_02.SetActive(false);
        menu_03.SetActive(false);
        menu_04.SetActive(false);
        Time.timeScale = 1;
    }

    //hide screen
    public void hideScreenSoft()
    {
        // Unlike hideScreen, this leaves the settings and controls screens,
        // GlobalVars.MENU_CONTROLS and Time.timeScale unchanged.
        imgBackdrop.SetActive(false);
        main_menu.SetActive(false);
        ResetMenu();
        menu_01.SetActive(false);
        menu_02.SetActive(false);
        menu_03.SetActive(false);
        menu_04.SetActive(false);
        exitScreen.SetActive(false);
    }

    //hide screen
    public void hidePauseMenu()
    {
        // The backdrop, menu panels and time scale stay as they are.
        main_menu.SetActive(false);
        ResetMenu();
    }

    public void setTimeScale()
    {
        Time.timeScale = 1;
    }

    public void ResetMenu()
    {
        // Zeroing X and Y returns the cursor to the main pane, so no slot stays highlighted.
        MENU_ACTIVE_01 = false;
        MENU_ACTIVE_02 = false;
        MENU_ACTIVE_03 = false;
        MENU_ACTIVE_04 = false;
        MENU_COUNT = 0;
        INVENTORY_COUNT_X = 0;
        INVENTORY_COUNT_Y = 0;
        dialogueBox.HideDialogue();
        tutBox.HideDialogue();
    }


    public void StartButton()
    {
        // Toggles only for a living player whose Animator layer 0 is in the "idle" state;
        // PAUSE_HARD records which way the last toggle went.
        if(Player.PLAYER_ALIVE == true)
        {
            if (player.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle")) //if player idle state
            {
                if(GlobalVars.PAUSE_HARD == false)
                {
                    showScreen();
                    GlobalVars.PAUSE_HARD = true;
                }
                else if (GlobalVars.PAUSE_HARD == true)
                {
                    hideScreen();
                    GlobalVars.PAUSE_HARD = false;
                }
            }
        }
    }









}
