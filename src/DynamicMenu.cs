using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Vertical list menu: moves CURRENT_SEGMENT with axis input, rate-limited by a FixedUpdate
/// counter, and drives each button's animator and activation flag.
/// </summary>
public class DynamicMenu : MonoBehaviour
{
    [SerializeField] public GameObject parentObj;//there to stop accidental shop closure durring selection process

    [SerializeField] public int MENU_LIST_TOTAL;

    Subtitles button_clone;//needed when runtime button creation is invoked
    [SerializeField] public int CURRENT_SEGMENT;
    [Header("UI")]
    [Header("Menu buttons to use")]
    [SerializeField] public GameObject dynamicButtonObj;
    //button clones are stored in parent and added to the dynamic menu list
    [Header("menu button select delay")]
    [SerializeField] public int SELECT_SPEED_TOTAL;//slows down button animation
    [HideInInspector] private int select_speed;
    [HideInInspector] private bool DO_BTN_DELAY;
    [Header("column (Y) spacing")]
    [HideInInspector] private int COLUMN;
    [SerializeField] public int COLUMN_SPACE;
    [SerializeField] public int ROW_SPACE;
    [Header("should buttons behave like a toggle? True: YES false: NO")]
    [SerializeField] public bool CHECK_BOX_MODE;
    [SerializeField] public bool CAN_EXIT;
    [HideInInspector] private bool DO_ONCE;

    [Header("game objects stored in list (behaves like a dynamic array)")]
    [SerializeField] public List<GameObject> menu_list = new List<GameObject>();//store list of buttons

    [HideInInspector] GameObject globalAudioObj;
    [HideInInspector] public GlobalAudio globalAudio;
    [HideInInspector] GameObject pauseScreenObj;
    [HideInInspector] public PauseScreen pauseScreen;
    bool btn_up_active;
    bool btn_down_active;
    bool btn_confirm_active;
    bool btn_cancel_active;

    int i = 0;//value to hold list segment index?
    private void Awake()
    {
        // Both tagged objects must exist in the scene, or Awake throws.
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");//Access target info outside of this Class's scope
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
       
        pauseScreenObj = GameObject.FindGameObjectWithTag("pause_screen");//Access target info outside of this Class's scope
        pauseScreen = pauseScreenObj.GetComponent<PauseScreen>();
    }
    private void Start()
    {     
        GlobalVars.PLAYER_CONTROLLER = false; 
    }
    private void FixedUpdate()
    {
        // After a move, the counter runs from 0 up to SELECT_SPEED_TOTAL and then back to 0; moves
        // are only accepted at 0. With a total of 10, that gives about 11 physics steps between
        // moves.
        if(DO_BTN_DELAY == true)
        {
            if (select_speed < SELECT_SPEED_TOTAL)
            {
                select_speed++;
            }
            else
            {
                select_speed = 0;
                DO_BTN_DELAY = false;
            }

        }
    }
    private void Update()
    {
        // Set every frame so other scripts keep seeing the menu as holding input while it is
        // enabled.
        GlobalVars.SHOP_CONTROLLER = true; //prevents other busy stuff taking keyboard input while in shop screen
        GlobalVars.PLAYER_CONTROLLER = false; //prevents just traveling through the world without shopping and such

        
        //======Move Button=================================================
        float Y = Input.GetAxis("Vertical");
        float DPAD_UP_DOWN = Input.GetAxis("DpadY");
        
        if (GlobalVars.PAUSE_HARD == false)
        {
            // Both flags reset as soon as either axis reads zero, then get re-set below if the
            // other axis is pushed.
            if (Y == 0 || DPAD_UP_DOWN == 0)
            {
                moveNeutralY();
            }
            if (Y < 0 || DPAD_UP_DOWN < 0)
            {
                moveDown();
            }
            if (Y > 0 || DPAD_UP_DOWN > 0)
            {
                moveUp();
            }
            // GetButtonDown is true for a single frame, so confirm and cancel act once per press.
            if (Input.GetButtonDown("AttackOne"))
            {
                btn_confirm_active = true;
            }
            else
            {
                btn_confirm_active = false;
            }

            if (Input.GetButtonDown("Evade"))
            {
                btn_cancel_active = true;
            }
            else
            {
                btn_cancel_active = false;
            }
            //==player moves down the list-------------------------------
            if (CURRENT_SEGMENT < ((menu_list.Count - 1))) //array index plus 1 exceeds array length or exactly equal 
            {
                if (btn_down_active == true)
                {
                    if(select_speed == 0 && DO_BTN_DELAY == false)
                    {
                        CURRENT_SEGMENT++;
                        globalAudio.MenuSelect();
                        Debug.Log("CURRENT_SEGMENT: " + CURRENT_SEGMENT + "menu_list sie: " + menu_list.Count);
                        DO_BTN_DELAY = true;
                    }
                   
                }
            }

            //==player moves up the list-------------------------------
            if (CURRENT_SEGMENT > 0) //array index is lowest (0) or less then 0
            {
                if (btn_up_active == true)
                {
                    if (select_speed == 0 && DO_BTN_DELAY == false)
                    {
                        //BUTTON UP ARROW PRESSED (OR w) == move up
                        CURRENT_SEGMENT--;
                        globalAudio.MenuSelect();
                        DO_BTN_DELAY = true;
                    }
                       
                }
            }       
            //==player retreats to previous menu-------------------------------
            if (CAN_EXIT == true && btn_cancel_active == true)
            {
                GlobalVars.SHOP_CONTROLLER = false;
                GlobalVars.PLAYER_CONTROLLER = true;
                globalAudio.MenuPause();
                // parentObj is optional; when it is null, the menu's own object is hidden instead.
                if (parentObj != null)
                {
                    parentObj.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
        //==animator check-------------------------------
        foreach (GameObject obj in menu_list)
        {
            if(GlobalVars.PAUSE_HARD == false)
            {
                // The checkbox object's visibility follows CHECK_BOX_MODE every frame.
                if (CHECK_BOX_MODE == true) { obj.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(true); }
                else { obj.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(false); }



                //==reset buttons-------------------------------
                if (GlobalVars.RESPAWN_ENEMIES == true)
                {
                    if (CHECK_BOX_MODE == true)
                    {
                        // Layer 1 weight must be 1 for the toggle-off state to show; the second
                        // Play targets the static state.
                        obj.GetComponent<Animator>().SetLayerWeight(1, 1);//show toggle
                        obj.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                        obj.GetComponent<Animator>().Play("dynamic_btn_static");
                        // In checkbox mode, a respawn restores each button's own
                        // BTN_ACTIVATED_RESPAWN value instead of clearing it.
                        obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED = obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED_RESPAWN;
                    }
                    else { obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false; }
                }

                // LastIndexOf matches by reference, so if the same object appears twice in the
                // list, only its last index counts.
                if (CURRENT_SEGMENT == menu_list.LastIndexOf(obj))      //pase behaviors if current index is EQ to item in list count; if(CURR INDEX == MENU LIST)              
                {
                    if(btn_confirm_active == true)
                    {
                        obj.GetComponent<Animator>().Play("dynamic_btn_static_confirm");
                        if (CHECK_BOX_MODE == true)
                        {
                            //==toggle button functionality--------------------------
                            if(obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED == false)
                            {
                                //show toggle on
                                obj.GetComponent<Animator>().SetLayerWeight(1, 1);//show toggle
                                obj.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_on");
                                obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true;
                            }
                            else 
                            {
                                //show toggle off
                                obj.GetComponent<Animator>().SetLayerWeight(1, 1);//show toggle
                                obj.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                                obj.GetComponent<Animator>().Play("dynamic_btn_static");
                                obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false;
                            }                  
                        }
                        else { obj.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true; }//just press a button and move the camera

                        
                        globalAudio.MenuConfirm();
                    }
                    else if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("confirm") == false)
                    { obj.GetComponent<Animator>().Play("dynamic_btn_highlighted"); }
                }
                else if(menu_list.LastIndexOf(obj) != CURRENT_SEGMENT){ 
                    
                    // Buttons that are not selected fall back to the static state every frame.
                    obj.GetComponent<Animator>().Play("dynamic_btn_static");
                }  
            }

            DO_ONCE = true;
        }
    }
    //=========cam movement==
    private void moveNeutralY()
    {
        //reset all movement data
        btn_up_active = false;
        btn_down_active = false;
    }
    private void moveUp()
    {
        btn_up_active = true;
    }
    private void moveDown()
    {
        btn_down_active = true;
    }
}
