using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Case list menu driven by stick and d-pad. Reads input only while GlobalVars.MAIN_CASE_ACTIVE is
/// true, moves CURRENT_SEGMENT through menu_list and plays each entry's Animator to show highlight,
/// confirm and toggle states.
/// </summary>
public class QuestGiver : MonoBehaviour
{
    [HideInInspector]
    GameObject playerOBJ;
    [HideInInspector]
    public Player player;

    [HideInInspector]
    GameObject mainCam;
    [HideInInspector]
    public GlobalAudio globalAudio;

    [SerializeField]
    public GameObject NotifyOBJ;

    [SerializeField]
    public GameObject scrollMenu;

    [Header("CASE LIST OBJECT SCROLLS")]
    [SerializeField]
    public GameObject caseSlotsOBJ;

    [Header("CASE LIST MOVEMENT SPEED)")]
    [SerializeField]
    int MOVE_BY;

    [SerializeField]
    public bool ACTIVE_MENU;
    [SerializeField]
    GameObject case_iventoryOBJ;

    [Header ("DEBUG - 'i' value")]
    [SerializeField]
    public int i;

    [Header("Item Display")]
    [SerializeField]
    public Image ImageDisplay;

    [Header("DEBUG ONLY! Joypad controls ")]
    [SerializeField]
    bool btn_up_active;

    [SerializeField]
    bool btn_left_active;

    [SerializeField]
    bool btn_right_active;

    [SerializeField]
    bool btn_down_active;

    [SerializeField]
    bool btn_confirm_active;

    [SerializeField]
    bool btn_back_active;

    [SerializeField]
    public int MENU_LIST_TOTAL;

    Subtitles button_clone;

    [HideInInspector]
    bool DO_ONCE;

    [SerializeField]
    public int CURRENT_SEGMENT;

    [Header("UI")]
    
    [Header("Menu buttons to use")]
    [SerializeField]
    public GameObject dynamicButtonObj;

    [Header("menu button select delay")]
    [SerializeField]
    public int SELECT_SPEED_TOTAL;

    [HideInInspector]
    int select_speed;

    [HideInInspector]
    public bool DO_BTN_DELAY;

    [Header("column (Y) spacing")]
    [HideInInspector]
    int COLUMN;

    [SerializeField]
    public int COLUMN_SPACE;

    [SerializeField]
    public int ROW_SPACE;

    [Header("should buttons behave like a toggle? True: YES false: NO")]
    [SerializeField]
    public bool CHECK_BOX_MODE;

    [Header("game objects stored in list (behaves like a dynamic array)")]
    [SerializeField]
    public List<GameObject> menu_list = new List<GameObject>();

    [HideInInspector]
    public GameObject parentOBJ;

    public Journal parent;
    //initialize global variables and GameObject before first frame
    void Awake()
    {

        // Awake needs objects tagged "player" and "MainCamera" in the scene, with Player and
        // GlobalAudio on them; without either the lookup returns null and the next line throws.
        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = mainCam.GetComponent<GlobalAudio>();

    }
    //frame rate fix delay for button input
    void FixedUpdate()
    {
        //DEBUG only ... method could be used as a "timer"
        if (DO_BTN_DELAY == true)
        {
            // Counts fixed steps after a move so one held direction does not step the selection
            // every frame. With SELECT_SPEED_TOTAL 10 the counter goes 1..10 and then resets to 0
            // on the eleventh step.
            if (select_speed < SELECT_SPEED_TOTAL)
            {
                select_speed = select_speed + 1;
            }
            else
            {
                // Moves are accepted only while select_speed is 0, so this reset is what lets the
                // next move through.
                select_speed = 0;
                DO_BTN_DELAY = false;
            }
        }
    }

    public void Update()
    {


        //generate x,y axis movement for joypad using joy 01 (left joypad) 
        float mvy = Input.GetAxis("Vertical");
        float btnMvY = Input.GetAxis("DpadY");
        float mvx = Input.GetAxis("Horizontal");
        float btnMvX = Input.GetAxis("DpadX");


        {
            // All stick, d-pad and button handling is skipped while the case screen is closed, but
            // the button loop further down still runs.
            if (GlobalVars.MAIN_CASE_ACTIVE == true)
            {

                // Clears all four direction flags when either axis reads zero, so a direction must
                // be held on both the stick and the d-pad to keep its flag set; with a d-pad only,
                // a stick at rest clears it every frame.
                if (mvy == 0 || btnMvY == 0)
                {
                    moveNeutralY();
                }

                if (mvy < 0 || btnMvY < 0)
                {
                    moveDown();


                }
                if (mvy > 0 || btnMvY > 0)
                {
                    moveUp();

                }
                //-------------
                if (mvx < 0 || btnMvX < 0)
                {
                    moveLeft();
                }

                if (mvx > 0 || btnMvX > 0)
                {
                    moveRight();
                }

                //DEBUG BUTTONS 
                //------------
                if (Input.GetButtonDown("AttackOne"))
                {
                    // GetButtonDown is true for one frame only, so confirm stays set for exactly
                    // the frame of the press.
                    btn_confirm_active = true;
                }
                else
                {
                    btn_confirm_active = false;

                }

                if (Input.GetButtonDown("Evade"))
                {
                    btn_back_active = true;
                }
                else
                {
                    btn_back_active = false;


                }
                if (Input.GetButtonDown("JournalKey"))
                {
                    CURRENT_SEGMENT = 0;
                    // The exit is delayed by half a second through Invoke; the method is looked up
                    // by name, so renaming ExitScreen breaks this call without a compile error.
                    Invoke("ExitScreen", 0.5f);
                    mainCam.GetComponentInChildren<TutorialBox>().HideDialogue();
                    

                }

                // Lets the selection go down only while it is before the last entry, so
                // CURRENT_SEGMENT never passes menu_list.Count - 1. With an empty list the limit
                // is -1 and no step is taken.
                if (CURRENT_SEGMENT < menu_list.Count - 1 && ACTIVE_MENU == true)
                {


                    if (btn_down_active == true && select_speed == 0 && DO_BTN_DELAY == false)
                    {
                        {
                            CURRENT_SEGMENT = CURRENT_SEGMENT + 1;

                            // The move sound plays and the delay starts only when no delay is
                            // already running.
                            if (DO_BTN_DELAY == false)
                            {
                                globalAudio.MenuSelect();
                                Debug.Log("CURRENT_SEGMENT: " + CURRENT_SEGMENT + "menu_list sie: " + menu_list.Count);
                                DO_BTN_DELAY = true;
                            }
                        }


                    }
                }
                // Lets the selection go up only above 0, so it never goes negative.
                if (CURRENT_SEGMENT > 0 && ACTIVE_MENU == true)
                {


                    if (btn_up_active == true && select_speed == 0 && DO_BTN_DELAY == false)
                    {
                        CURRENT_SEGMENT = CURRENT_SEGMENT - 1;
                        globalAudio.MenuSelect();
                        DO_BTN_DELAY = true;
                    }
                }

                // The first confirm while the menu is inactive hides scrollMenu and turns the menu
                // on; that press is used up, so the loop below doesn't take it as a confirm.
                if (btn_confirm_active == true && ACTIVE_MENU == false)
                {
                    scrollMenu.SetActive(false);
                    ACTIVE_MENU = true;
                    btn_confirm_active = false;
                }

                //MOVE THE LIST OF ENEMIES LEFT AND RIGHT
                //currently set to check CURRENT SEGMENT to see when the list should scroll in the x-axis

                if (CURRENT_SEGMENT == 5)
                {
                    // Each Animator bool is set again every frame, so it is true only while the
                    // selection is on its index.
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_01", true);
                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_01", false);
                }

                if (CURRENT_SEGMENT == 11)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_02", true);

                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_02", false);
                }

                if (CURRENT_SEGMENT == 17)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_03", true);

                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_03", false);
                }

                if (CURRENT_SEGMENT == 23)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_04", true);

                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_04", false);
                }


                //MOVE THE LIST OF ENEMIES BACK TO THE ORIGINAL POSITION
                //---------

                if (CURRENT_SEGMENT <= 4)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_default", true);
                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_to_default", false);
                }

                if (CURRENT_SEGMENT == 10)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_01", true);
                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_01", false);
                }

                if (CURRENT_SEGMENT == 16)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_02", true);
                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_02", false);
                }

                if (CURRENT_SEGMENT == 22)
                {
                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_03", true);
                }
                else
                {

                    caseSlotsOBJ.GetComponent<Animator>().SetBool("move_back_03", false);
                }

                if (btn_back_active == true)
                {
                    Back();
                }
            }



        }

        //foreach loop updates in real time 

        foreach (GameObject element in menu_list)
        {

            // Entry states are updated only when the game is not hard-paused and the case screen
            // is open. Every element needs an Animator and a Dynamic_btns component.
            if (GlobalVars.PAUSE_HARD == false && GlobalVars.MAIN_CASE_ACTIVE == true)
            {
                if (CHECK_BOX_MODE == true)
                {
                    element.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(true);
                }
                else
                {

                    element.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(false);
                }


                if (GlobalVars.RESPAWN_ENEMIES == true)
                {
                    //RESPAWN_ENEMIES to ON
                    if (CHECK_BOX_MODE == true)
                    {
                        element.GetComponent<Animator>().SetLayerWeight(1, 1);
                        element.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                        element.GetComponent<Animator>().Play("dynamic_btn_static");
                        element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = element.GetComponent<Dynamic_btns>().BTN_ACTIVATED_RESPAWN;
                    }
                    else { element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false; }
                }

                //Select the menu item

                if (CURRENT_SEGMENT == menu_list.LastIndexOf(element))
                {
                    if (btn_confirm_active == true)
                    {
                        element.GetComponent<Animator>().Play("dynamic_btn_static_confirm");
                        if (CHECK_BOX_MODE == true)
                        {

                            // Dynamic_btns.THIS_BUTTON is static and shared by every button. While
                            // it is set, no other button can be switched on.
                            if (element.GetComponent<Dynamic_btns>().BTN_ACTIVATED == false && Dynamic_btns.THIS_BUTTON == false)
                            {

                                //Note! BTN_Type 01 is quest item
                                if (element.GetComponent<Dynamic_btns>().QUEST_ACTIVE == true)
                                {
                                    element.GetComponent<Animator>().SetLayerWeight(1, 1);
                                    element.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_on");
                                    element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true;
                                    globalAudio.MenuConfirm();

                                    // A button marked ONLY_THIS_BUTTON sets the shared lock once
                                    // it is switched on, so every other button stays off.
                                    if (element.GetComponent<Dynamic_btns>().ONLY_THIS_BUTTON == true)
                                    {
                                        //if this first button type is equitted - user can only use this button only  universal 
                                        //conclusion other buttons cannot be used 
                                        Dynamic_btns.THIS_BUTTON = true;
                                    }
                                }


                            }
                            else
                            {

                                //un - multi item button deactivators
                                //! THIS_BUTTON - indicates wether or not to allow SPEC_ITEM to be deactivated
                                if (Dynamic_btns.THIS_BUTTON == false)
                                {

                                    element.GetComponent<Animator>().SetLayerWeight(1, 1);
                                    element.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                                    element.GetComponent<Animator>().Play("dynamic_btn_static");
                                    element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false;
                                    globalAudio.MenuConfirm();

                                }
                                else
                                {
                                    globalAudio.MenuSelect();

                                }

                                // This check uses BTN_ACTIVATED after the step above. With the
                                // lock set that step left it unchanged, so the locking button
                                // switches off here and releases the lock.
                                if (element.GetComponent<Dynamic_btns>().BTN_ACTIVATED == true && Dynamic_btns.THIS_BUTTON == true)
                                {

                                    Dynamic_btns.THIS_BUTTON = false;
                                    element.GetComponent<Animator>().SetLayerWeight(1, 1);
                                    element.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                                    element.GetComponent<Animator>().Play("dynamic_btn_static");
                                    element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false;
                                    globalAudio.MenuConfirm();

                                }

                            }

                        }
                        else
                        {
                            // Outside toggle mode, confirm only marks the entry activated and
                            // never clears it here.
                            element.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true;

                        }

                    }
                    else
                    {
                        //eject from a stuck dynamic_btn_static_confirm animation 
                        if (!element.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("confirm"))
                            element.GetComponent<Animator>().Play("dynamic_btn_highlighted");
                    }
                }

                else
                {



                    //if the button is not active revert to a non active animation 
                    element.GetComponent<Animator>().Play("dynamic_btn_static");
                }
            }

            DO_ONCE = true;
        }

    }




    /// <summary>
    /// These handlers only set flags that Update reads; the left and right flags are never read in
    /// this class.
    /// </summary>
    void moveUp()
    {
        if (GlobalVars.MAIN_CASE_ACTIVE == true)
        {
            btn_up_active = true;
            Debug.Log("up");

        }

    }

    void moveDown()
    {
        if (GlobalVars.MAIN_CASE_ACTIVE == true)
        {
            btn_down_active = true;
            Debug.Log("down");

        }

    }
    void moveLeft()
    {
        if (GlobalVars.MAIN_CASE_ACTIVE == true)
        {
            btn_left_active = true;
            Debug.Log("left");

        }
    }

    void moveRight()
    {
        if (GlobalVars.MAIN_CASE_ACTIVE == true)
        {
            btn_right_active = true;
            Debug.Log("right");

        }

    }

    /// <summary>
    /// Returns to the journal: hides the case inventory, resets the selection and closes both
    /// inventory screens.
    /// </summary>
    void Back()
    {
        parent.ShowLayerJournal();
        case_iventoryOBJ.gameObject.SetActive(false);
        mainCam.GetComponentInChildren<TutorialBox>().HideDialogue();

        CURRENT_SEGMENT = 0;
        GlobalVars.MAIN_INVENTORY_ACTIVE = false;
        GlobalVars.MAIN_CASE_ACTIVE = false;

        // Waits 0.2 s before marking the journal active, so the same press that closed this screen
        // is not also taken by the journal.
        Invoke("resetScreenActive", 0.2f);

    }

    void resetScreenActive()
    {
        GlobalVars.JOURNEL_ACTIVE = true;

    }

    //neutral movement on both axes 
    void moveNeutralY()
    {

        btn_up_active = false;
        btn_down_active = false;

        btn_left_active = false;
        btn_right_active = false;

    }

    private void ExitScreen()
    {
        parent.QuickExitJournal();
    }
}
