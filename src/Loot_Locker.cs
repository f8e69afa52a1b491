using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controller-driven vertical button menu for the loot screen; input is read only while the game is
/// not hard-paused, and button visuals update only while LOOT_SCREEN is set.
/// </summary>
public class Loot_Locker : MonoBehaviour
{
    [SerializeField]
    public GameObject parentShellObj;
    [SerializeField]
    public GameObject parentObj;
    [SerializeField]
    public GameObject childObject;

    [SerializeField]
    public GameObject childObject_2;

    [SerializeField]
    public int MENU_LIST_TOTAL;
    Subtitles button_clone;
    [SerializeField]
    public int CURRENT_SEGMENT = 0;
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
    bool DO_BTN_DELAY = false;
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
    [HideInInspector]
    private bool DO_ONCE;
    [Header("game objects stored in list (behaves like a dynamic array)")]
    [SerializeField]
    public List<GameObject> menu_list = new List<GameObject>();
    [HideInInspector]
    private GameObject globalAudioObj;
    [HideInInspector]
    public GlobalAudio globalAudio;
    [HideInInspector]
    private GameObject screenHUD;
    [Header("Sound Channel")]
    [SerializeField]
    AudioSource Channel_00, Channel_01;
    [Header("Audio Clips")]
    [SerializeField]
    AudioClip Sound_00, Sound_01;
    [HideInInspector]
    private GameObject playerObj;
    [HideInInspector]
    private Player player;
    [HideInInspector]
    private GameObject pauseScreenObj;
    [HideInInspector]
    public PauseScreen pauseScreen;
    [HideInInspector]
    private GameObject tutBoxOBJ;
    TutorialBox tutBox;
    bool btn_up_active;
    bool btn_down_active;
    bool btn_confirm_active;
    bool btn_cancel_active;
    bool btn_journal_active;
    public GameObject BTN_STORED;
    bool LOAD_ONCE;
    int i;

    /// <summary>
    /// Every tag lookup here must find an object, or the following GetComponent call throws; this
    /// script expects the main camera, pause screen, player, tutorial box and secondary camera to
    /// exist in the scene.
    /// </summary>
    private void Awake()
    {
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
        pauseScreenObj = GameObject.FindGameObjectWithTag("pause_screen");
        pauseScreen = pauseScreenObj.GetComponent<PauseScreen>();
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
        tutBoxOBJ = GameObject.FindGameObjectWithTag("tutorial");
        tutBox = tutBoxOBJ.GetComponent<TutorialBox>();
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
        // Re-parents the menu under the HUD camera's object, keeping the world position, and then
        // moves it to the world origin.
        parentObj.transform.SetParent(screenHUD.transform, true);
        parentObj.transform.position = new Vector3(0, 0, 0);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Counts physics ticks after each move so the menu steps once per SELECT_SPEED_TOTAL+1 ticks
    /// instead of once per frame while a direction is held.
    /// </summary>
    private void FixedUpdate()
    {
        if (DO_BTN_DELAY)
        {
            // Moves are allowed only while select_speed is 0, so any nonzero count blocks movement
            // until it wraps back to 0.
            if (select_speed < SELECT_SPEED_TOTAL)
            {
                select_speed++;
            } else
            {
                select_speed = 0;
                DO_BTN_DELAY = false;
            }
            
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        float vert_input = Input.GetAxis("Vertical");
        float vert_dpad = Input.GetAxis("DpadY");
        if (!GlobalVars.PAUSE_HARD)
        {
            // The neutral check runs first so a held direction read later in the same frame sets
            // its flag again.
            if (vert_input == 0 || vert_dpad == 0)
            {
                moveNeutralY();
            }
            if (vert_input < 0 || vert_dpad < 0)
            {
                moveDown();
            }
            if (vert_input > 0 || vert_dpad > 0)
            {
                moveUp();
            }
            if (Input.GetButtonDown("AttackOne"))
            {
                btn_confirm_active = true;
            } else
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
            // Stops at the last index, so the cursor never runs past the end of the list; with an
            // empty list this is never true.
            if (CURRENT_SEGMENT < (menu_list.Count -1) && btn_down_active && select_speed == 0 && !DO_BTN_DELAY)
            {
                CURRENT_SEGMENT++;
                globalAudio.MenuSelect();
                Debug.Log("CURRENT_SEGMENT: " + CURRENT_SEGMENT + "menu_list sie: " + menu_list.Count);
                DO_BTN_DELAY = true;
            }

            // Stops at index 0; up and down in the same frame can both apply, and then cancel out.
            if (CURRENT_SEGMENT > 0 && btn_up_active && select_speed == 0 && !DO_BTN_DELAY)
            {
                CURRENT_SEGMENT--;
                globalAudio.MenuSelect();
                DO_BTN_DELAY = true;
            }

            if (GlobalVars.LOOT_SCREEN && btn_cancel_active)
            {
                // Closing is delayed one second; LOOT_SCREEN is cleared right away, so further
                // cancel presses during the wait do not invoke again.
                Invoke("closeJournal", 1.0f);
                globalAudio.MenuPause();
                GlobalVars.LOOT_SCREEN = false;
            }
        }
        // Runs every frame, which means the animator states below are replayed every frame for
        // every entry.
        foreach (GameObject entry in menu_list)
        {
            if (!GlobalVars.PAUSE_HARD && GlobalVars.LOOT_SCREEN )
            {
                if (CHECK_BOX_MODE)
                {
                    entry.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(true);
                    
                } else
                {
                    entry.GetComponent<Dynamic_btns>().check_box_OBJ.SetActive(false);
                    
                }
                // While RESPAWN_ENEMIES is set, toggle mode restores each button's respawn value
                // every frame; other modes force every button off.
                if (GlobalVars.RESPAWN_ENEMIES)
                {
                    if (CHECK_BOX_MODE)
                    {
                        entry.GetComponent<Animator>().SetLayerWeight(1, 1);
                        entry.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                        entry.GetComponent<Animator>().Play("dynamic_btn_static");
                        entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED_RESPAWN;
                    }
                    else { entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false; }
                }
                // LastIndexOf matches by reference, so a GameObject added to the list twice is
                // only highlighted at its later position.
                if (CURRENT_SEGMENT == menu_list.LastIndexOf(entry))
                {
                    if (btn_confirm_active)
                    {
                        entry.GetComponent<Animator>().Play("dynamic_btn_static_confirm");
                        if (CHECK_BOX_MODE)
                        {
                            // THIS_BUTTON_OFFICE_LOCKERS is static, so one exclusive button in any
                            // menu blocks toggling on in every menu until it is turned off.
                            if (!entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED && !Dynamic_btns.THIS_BUTTON_OFFICE_LOCKERS)
                            {
                                entry.GetComponent<Animator>().SetLayerWeight(1, 1);
                                entry.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_on");
                                entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true;
                                globalAudio.MenuConfirm();
                                // An exclusive button sets the static lock, so no other button can
                                // be switched on until it is switched off again.
                                if (entry.GetComponent<Dynamic_btns>().ONLY_THIS_BUTTON)
                                {
                                    Dynamic_btns.THIS_BUTTON_OFFICE_LOCKERS = true;
                                }

                            } else
                            {
                                if (!Dynamic_btns.THIS_BUTTON_OFFICE_LOCKERS)
                                {
                                    entry.GetComponent<Animator>().SetLayerWeight(1, 1);
                                    entry.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                                    entry.GetComponent<Animator>().Play("dynamic_btn_static");
                                    entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false;
                                    globalAudio.MenuConfirm();

                                } else
                                {
                                    globalAudio.MenuSelect();
                                }
                                

                                // Only the exclusive button, when active and under the lock, clears
                                // it, which turns the exclusive button back off.
                                if (entry.GetComponent<Dynamic_btns>().ONLY_THIS_BUTTON && entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED && Dynamic_btns.THIS_BUTTON_OFFICE_LOCKERS)
                                {
                                    Dynamic_btns.THIS_BUTTON_OFFICE_LOCKERS = false;
                                    entry.GetComponent<Animator>().SetLayerWeight(1, 1);
                                    entry.GetComponent<Animator>().Play("dynamic_btn_layer_toggle_off");
                                    entry.GetComponent<Animator>().Play("dynamic_btn_static");
                                    entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = false;
                                    globalAudio.MenuConfirm();
                                }

                            }

                        } else
                        {
                            // Outside toggle mode, confirming only marks the button as activated
                            // and never unmarks it here.
                            entry.GetComponent<Dynamic_btns>().BTN_ACTIVATED = true;
                        }
                    } else
                    {
                        // Leaves a running confirm animation alone so the highlight does not cut
                        // it short.
                        if (!entry.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("confirm"))
                        {
                            entry.GetComponent<Animator>().Play("dynamic_btn_highlighted");
                        }
                    }
                } else
                {
                    entry.GetComponent<Animator>().Play("dynamic_btn_static");
                }
                
            }
            DO_ONCE = true;
        }
    }
    void moveNeutralY()
    {
        btn_up_active = false;
        btn_down_active = false;
    }
    void moveUp()
    {
        if (GlobalVars.LOOT_SCREEN)
        {
            btn_up_active = true;
        }
    }
    void moveDown()
    {
        if (GlobalVars.LOOT_SCREEN)
        {
            btn_down_active = true;
        }
    }
    /// <summary>
    /// Opens the loot screen and hands control away from the player; a second call while it is open
    /// does nothing.
    /// </summary>
    void JournalButton()
    {
        Debug.Log("JOURNAL function ");
        if (!GlobalVars.LOOT_SCREEN)
        {
            Debug.Log("LOOT_SCREEN ACTIVE");
            childObject.SetActive(true);

            globalAudio.MenuPause();
            GlobalVars.PLAYER_CONTROLLER = false;
            Debug.Log("GlobalVars.LOOT_SCREEN" + GlobalVars.LOOT_SCREEN);
            GlobalVars.LOOT_SCREEN = true;
        }
        
            
    }

     /// <summary>
     /// Called through Invoke by name, so renaming it breaks the cancel path. The child objects may
     /// be null, but Channel_00 and tutBox must be set.
     /// </summary>
     void closeJournal()
    {
        Debug.Log("LOOT_SCREEN in-ACTIVE");
        GlobalVars.PLAYER_CONTROLLER = true;
        if (childObject != null)
        {
            childObject.SetActive(false);
        }
        if (childObject_2 != null)
        {
            childObject_2.SetActive(false);
        }
        
        Channel_00.clip = Sound_00;
        Channel_00.Play();
        LOAD_ONCE = false;
        tutBox.HideDialogue();
        Debug.Log("GlobalVars.LOOT_SCREEN" + GlobalVars.LOOT_SCREEN);
        GlobalVars.LOOT_SCREEN = false;
    }

}
