/*
 * Shows the fixed keyboard and controller bindings on a controls menu and lets the player step a
 * cursor index up and down it. Start finds the shared scene objects by tag, refills the static
 * binding table and copies its strings into the label Text fields. Each Update turns axis, d-pad
 * and key input into the btn_*_active flags. It moves MENU_COUNT one step on up or down while the
 * confirm lock is clear. On the player's evade flag it closes itself and opens the settings
 * screen. The cursor index and lock are static, so every instance shares them and they keep their
 * values while the object is inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BindManagerScreen : MonoBehaviour
{
    [SerializeField]
    public GameObject globalAudio;
    [SerializeField]
    public GameObject globalvars;
    [SerializeField]
    public GameObject pauseScreen;
    [SerializeField]
    public GameObject settingsScreen;
    [SerializeField]
    public GameObject player;
    [SerializeField]
    public Text mind_bond_data;
    [SerializeField]
    public Text tendril_data;
    [SerializeField]
    public Text emote_data;
    [SerializeField]
    public Text swap_data;
    [SerializeField]
    public Text jump_data;
    [SerializeField]
    public Text attack_data;
    [SerializeField]
    public Text evade_data;
    [SerializeField]
    public Text reject_data;
    [SerializeField]
    public Text mind_bond_btn;
    [SerializeField]
    public Text tendril_btn;
    [SerializeField]
    public Text emote_btn;
    [SerializeField]
    public Text swap_btn;
    [SerializeField]
    public Text jump_btn;
    [SerializeField]
    public Text attack_btn;
    [SerializeField]
    public Text evade_btn;
    [SerializeField]
    public Text reject_btn;
    [SerializeField]
    public Text d_pad_btn;
    [SerializeField]
    public Text pause_btn;



    /// <summary>
    /// Static, so it outlives this component; Start empties it and adds the fixed keys again.
    /// </summary>
    public static Dictionary<string, string> bind_menu_01 = new Dictionary<string, string>();

    public Transform menuTrans;

    public bool btn_start_active;
    public bool btn_up_active;
    public bool btn_down_active;
    public bool btn_right_active;
    public bool btn_left_active;

    /// <summary>
    /// Cursor position, kept between 0 and MENU_TOTAL by the checks in Update; with MENU_TOTAL at 4
    /// there are five positions, 0 to 4.
    /// </summary>
    public static int MENU_COUNT = 0;
    /// <summary>
    /// Number of counted frames the lock holds after each cursor step; at 20, a held direction
    /// moves the cursor at most once every 20 counted frames.
    /// </summary>
    private int BTN_CONFIRM_TIMER_TOTAL = 20;
    /// <summary>
    /// Set by a cursor step; while it is set, Update counts BTN_CONFIRM_TIMER up, and no further
    /// step is taken until the timer is back at 0.
    /// </summary>
    public static bool BTN_CONFIRM = false;
    public static int BTN_CONFIRM_TIMER = 0;
    public static bool BTN_TIME_SCALE_CONFIRM = false;
    public static int SCALE_TIMER = 0;
    private int SCALE_TIMER_TOTAL = 100;

    public static int MENU_TOTAL = 4;

    // Use this for initialization
    void Start()
    {
        // Both fields point at the same MainCamera-tagged object, and the GlobalAudio component is
        // read from it when evade returns to settings. settingsScreen is not looked up here, so it
        // has to be set in the Inspector.
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        globalvars = GameObject.FindGameObjectWithTag("MainCamera");
        pauseScreen = GameObject.FindGameObjectWithTag("pause_screen");

        player = GameObject.FindGameObjectWithTag("player");

        menuTrans = GetComponent<Transform>();

        //GAMEPLAY CONTROLS
        bind_menu_01.Clear();
        // Dictionary.Add throws on a key that already exists, so these adds depend on the Clear
        // above having emptied the static table first.
        bind_menu_01.Add("mindBond", "I");
        bind_menu_01.Add("tendril", "O +J");
        bind_menu_01.Add("emote", "E");
        bind_menu_01.Add("journal", "Start");
        bind_menu_01.Add("jump", "K");
        bind_menu_01.Add("attack", "J");
        bind_menu_01.Add("evade", "L");
        bind_menu_01.Add("investigate", "R");


        //CONTROLLER BUTTONS
        bind_menu_01.Add("lb", "(LB) Mind Bond");
        bind_menu_01.Add("lt", "(LT) Emote");
        bind_menu_01.Add("rb", "(RB) Tendril/Hack + X");
        bind_menu_01.Add("rt", "(RT) Swap");

        bind_menu_01.Add("d_pad", "Move Player");
        bind_menu_01.Add("x", "attack/confirm");
        bind_menu_01.Add("a", "Jump");
        bind_menu_01.Add("y", "Ivestigate");
        bind_menu_01.Add("b", "Evade");
        bind_menu_01.Add("rStickClick", "Journal(Click)");

        // Labels are filled by position, not by key name: swap_data shows the journal binding and
        // reject_data the investigate one. The indexer throws KeyNotFoundException for any key not
        // added above.
        mind_bond_data.text = bind_menu_01["mindBond"].ToString();
        tendril_data.text = bind_menu_01["tendril"].ToString();
        emote_data.text = bind_menu_01["emote"].ToString();
        swap_data.text = bind_menu_01["journal"].ToString();
        jump_data.text = bind_menu_01["jump"].ToString();
        attack_data.text = bind_menu_01["attack"].ToString();
        evade_data.text = bind_menu_01["evade"].ToString();
        reject_data.text = bind_menu_01["investigate"].ToString();

        // Controller labels are mapped the same way: emote_btn reads lt, swap_btn rt, attack_btn x
        // and pause_btn the right-stick click entry.
        mind_bond_btn.text = bind_menu_01["lb"].ToString();
        tendril_btn.text = bind_menu_01["rb"].ToString();
        emote_btn.text = bind_menu_01["lt"].ToString();
        swap_btn.text = bind_menu_01["rt"].ToString();
        jump_btn.text = bind_menu_01["a"].ToString();
        attack_btn.text = bind_menu_01["x"].ToString();
        evade_btn.text = bind_menu_01["b"].ToString();
        reject_btn.text = bind_menu_01["y"].ToString();
        d_pad_btn.text = bind_menu_01["d_pad"].ToString();
        pause_btn.text = bind_menu_01["rStickClick"].ToString();

        Debug.Log("BIND_MENU_01: " + bind_menu_01.Values);

    }

    // Update is called once per frame
    void Update()
    {

        // The lock only counts while GlobalVars.MENU_SETTINGS is true. Otherwise BTN_CONFIRM_TIMER
        // keeps its current value: at 0 the cursor can step on every frame a direction is held,
        // and at any other value it cannot step.
        if (BTN_CONFIRM && GlobalVars.MENU_SETTINGS)
        {
            BTN_CONFIRM_TIMER += 1;

            // Example: a step sets BTN_CONFIRM, the next 20 counted frames raise the timer to 20,
            // and it resets to 0 here. The check at the end of the same Update may then step
            // again.
            if (BTN_CONFIRM_TIMER >= BTN_CONFIRM_TIMER_TOTAL)
            {
                BTN_CONFIRM_TIMER = 0;
                BTN_CONFIRM = false;
            }
        }

        // Neutral runs before left and right. Each frame the flags are first cleared when either
        // axis reads 0, then set again by any source pointing that way, including a GetKeyDown
        // press on that frame.
        float hMovement = Input.GetAxis("Horizontal");
        float hDpadMovement = Input.GetAxis("DpadX");
        if (hMovement == 0 || hDpadMovement == 0)
        {
            moveNeutral();
        }
        if (hMovement < 0 || hDpadMovement < 0 || Input.GetKeyDown("left") || Input.GetKeyDown("a"))
        {
            moveLeft();
        }
        if (hMovement > 0 || hDpadMovement > 0 || Input.GetKeyDown("right") || Input.GetKeyDown("d"))
        {
            moveRight();
        }

        // The same pattern fills the vertical flags that drive the cursor.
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



        // HideBindScreen deactivates this object, so Update stops after this frame. The settings
        // screen is switched on before its ShowSettingsScreen call.
        if (player.GetComponent<Player>().btn_evade_active)
        {
            HideBindScreen();
            settingsScreen.SetActive(true);
            settingsScreen.GetComponent<SettingsScreen>().ShowSettingsScreen();
            globalAudio.GetComponent<GlobalAudio>().MenuPause();
            Debug.Log("go back to settings menu");
        }


        // Steps are only taken with the timer at 0. Down is checked before up, so if both flags
        // are set both steps can run in one frame and cancel out, while still setting the lock.
        if (BTN_CONFIRM_TIMER == 0)
        {
            if (btn_down_active == true && MENU_COUNT < MENU_TOTAL)
            {
                BTN_CONFIRM = true;
                MENU_COUNT++;
            }

            if (btn_up_active == true && MENU_COUNT > 0)
            {
                BTN_CONFIRM = true;
                MENU_COUNT--;
            }
        }


    }

    /// <summary>
    /// Only raises GlobalVars.MENU_CONTROLS; activating the object is left to the caller.
    /// </summary>
    public void ShowBindScreen()
    {
        GlobalVars.MENU_CONTROLS = true;
    }

    /// <summary>
    /// Clears the flag before deactivating. MENU_COUNT is not reset here, so the cursor keeps its
    /// position for the next opening.
    /// </summary>
    public void HideBindScreen()
    {
        GlobalVars.MENU_CONTROLS = false;
        gameObject.SetActive(false);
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

    /// <summary>
    /// MENU_COUNT is static, so this resets the cursor for every instance.
    /// </summary>
    void ResetMenu()
    {
        MENU_COUNT = 0;
    }
}
