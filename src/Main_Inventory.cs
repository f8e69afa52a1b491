/*
 * Keeps a grid inventory of Main_Slot objects and a cursor over it. While
 * GlobalVars.MAIN_INVENTORY_ACTIVE is set, Update turns axis and d-pad input into direction flags
 * and moves selector_point and selector_point_Y, and FixedUpdate counts down menu_timer_delay
 * between moves. NEXT_IN_LINE is the slot ID the next item goes into: Start advances it past the
 * slots it loads, AddToSlot fills that slot and advances it, and ClearSlot points it back at the
 * freed slot. Every change to a slot is followed by SaveProjectSystem.SaveInventory. The back
 * button and the journal key hand control back to the parent Journal.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main_Inventory : MonoBehaviour
{
    [SerializeField]
    [Header("SETUP -menu size")]
    public int TOTAL;
    [Header("SETUP - row size")]
    [SerializeField]
    public int ROW;
    [Header("SETUP -column size")]
    [SerializeField]
    public int COLUMN;
    [Header("DEBUG - 'i' value")]
    [SerializeField]
    public int i = 0;
    [Header("CUSOR - should it start at first slot? ")]
    public bool START_AT_FIRST_SLOT = true;
    [Header("determins what slot an inventory item should occupy")]
    [SerializeField]
    public int NEXT_IN_LINE;
    [Header("determins what slot is active")]
    public int SLOT_ID;
    /// <summary>
    /// Cursor column, kept from 0 to ROW inclusive, while selector_point_Y is the row, kept from 0
    /// to COLUMN inclusive; ROW = 3 gives four positions across.
    /// </summary>
    [SerializeField]
    public int selector_point;
    [SerializeField]
    public int selector_point_Y;
    [Header("Item Display")]
    [SerializeField]
    public UnityEngine.UI.Image ImageDisplay;
    [Header("CUSOR - objects ")]
    [SerializeField]
    public GameObject cursorOBJ;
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
    bool DO_SLOT_ONCE;
    [Header("game objects stored in list (behaves like a dynamic array)")]
    [SerializeField]
    public List<GameObject> slot_list = new List<GameObject>();
    [Header("DEBUG ONLY! Joypad controls ")]
    [SerializeField]
    int menu_timer_delay;
    [Header("NOW LONG SHOULD SLOT MOVEMENT DELAY LAST? ")]
    [SerializeField]
    public int menu_timer_delay_total;
    [HideInInspector]
    public GameObject MainCam;
    public GlobalAudio globalAudio;
    [HideInInspector]
    public GameObject parentOBJ;
    public Journal parent;


    /// <summary>
    /// Needs objects tagged MainCamera and Journal carrying GlobalAudio and Journal; if either tag
    /// is missing, the lookup returns null and the GetComponent call throws.
    /// </summary>
    private void Awake()
    {
        MainCam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = MainCam.GetComponent<GlobalAudio>();
        parentOBJ = GameObject.FindGameObjectWithTag("Journal");
        parent = parentOBJ.GetComponent<Journal>();

    }

    // Start is called before the first frame update
    void Start()
    {
        i = 0;
        while (i < TOTAL)
        {
            Debug.Log("i: " + i);
            i = i + 1;
        }
        // Loads each slot whose ID matches NEXT_IN_LINE, in list order, whether or not it holds an
        // item; with list IDs 0, 1, 2 and a start of 0, all three load and NEXT_IN_LINE ends at 3,
        // but with list order 1, 0, 2 only slot 0 loads and it ends at 1.
        foreach (GameObject entry in slot_list)
        {
            if (entry.GetComponent<Main_Slot>().SLOT_ID == NEXT_IN_LINE)
            {
                entry.GetComponent<Main_Slot>().LoadInventory(this);
                NEXT_IN_LINE += 1;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        float vert_input = Input.GetAxis("Vertical");
        float vert_dpad = Input.GetAxis("DpadY");
        float horz_input = Input.GetAxis("Horizontal");
        float horz_dpad = Input.GetAxis("DpadX");

        if (GlobalVars.MAIN_INVENTORY_ACTIVE)
        {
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
            // Left and right flags are cleared only in moveNeutralY, which runs only on a frame
            // where a vertical reading is zero.
            if (horz_input < 0 || horz_dpad < 0)
            {
                moveLeft();
            }
            if (horz_input > 0 || horz_dpad > 0)
            {
                moveRight();
            }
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
                btn_back_active = true;
            }
            else
            {
                btn_back_active = false;
            }
            // The journal key exits the whole journal through the parent, not just the inventory
            // layer.
            if (Input.GetButtonDown("JournalKey"))
            {
                parent.QuickExitJournal();
                MainCam.GetComponentInChildren<TutorialBox>().HideDialogue();
            }

            // All four checks run in the same frame, so a diagonal input moves both axes at once,
            // and each move sets the same delay.
            if (menu_timer_delay == 0)
            {
                if (selector_point < ROW && btn_right_active)
                {
                    selector_point = selector_point + 1;
                    menu_timer_delay = menu_timer_delay_total;
                }
                if (selector_point > 0 && btn_left_active)
                {
                    selector_point = selector_point - 1;
                    menu_timer_delay = menu_timer_delay_total;
                }
                if (selector_point_Y > 0 && btn_up_active)
                {
                    selector_point_Y = selector_point_Y - 1;
                    menu_timer_delay = menu_timer_delay_total;
                }
                if (selector_point_Y < COLUMN && btn_down_active)
                {
                    selector_point_Y = selector_point_Y + 1;

                    menu_timer_delay = menu_timer_delay_total;
                }
            }

            if (btn_back_active)
            {
                Back();
            }

        }
    }
    void FixedUpdate()
    {
        // With menu_timer_delay_total = 10, the cursor waits ten fixed steps between moves, which
        // is 0.2 s at Unity's default 0.02 s fixed step.
        if (menu_timer_delay > 0)
        {
            menu_timer_delay = menu_timer_delay - 1;
        }
    }

    public void SaveInventory()
    {
        SaveProjectSystem.SaveInventory(this);
    }
    /// <summary>
    /// Resets every slot's contents and saves once per slot; item_unique_ID and NEXT_IN_LINE are
    /// left as they are.
    /// </summary>
    public void DeleteSaveInventory()
    {
        foreach (GameObject entry in slot_list)
        {
            entry.GetComponent<Main_Slot>().ITEM = false;
            entry.GetComponent<Main_Slot>().EQUIP = false;
            entry.GetComponent<Main_Slot>().PASSIVE = false;
            entry.GetComponent<Main_Slot>().slot_image = null;
            entry.GetComponent<Main_Slot>().slot_qauntity = 0;
            entry.GetComponent<Main_Slot>().EMPTY = true;
            entry.GetComponent<Main_Slot>().SHOULD_STACK = false;
            entry.GetComponent<Main_Slot>().text_asset = null;
            entry.GetComponent<Main_Slot>().text_asset_name = null;
            entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS = false;
            entry.GetComponent<Main_Slot>().item_name = null;
            entry.GetComponent<Main_Slot>().item_details = null;
            entry.GetComponent<Main_Slot>().L_CARD = 0;
            entry.GetComponent<Main_Slot>().MONEY = 0;
            entry.GetComponent<Main_Slot>().VIP = 0;
            entry.GetComponent<Main_Slot>().HEALTH = 0;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_MINOR_DAMAGE = 0;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_MEDIUM_DAMAGE = 0;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_HEAVY_DAMAGE = 0;
            entry.GetComponent<Main_Slot>().ENEMIES_SEDUCED_TALLEY_MAX = 0;
            SaveInventory();
        }
    }
    /// <summary>
    /// Fills only a slot whose ID equals NEXT_IN_LINE, while NEXT_IN_LINE is below TOTAL and the
    /// slot is empty; EMPTY takes the empty argument, so a caller passes false to mark the slot as
    /// occupied.
    /// </summary>
    public void AddToSlot(bool item, bool equip, bool passive, Sprite slot_img, int slot_quantity, bool empty, bool stack, TextAsset textAsset, TextAsset textAssetName, int l_card, int money, int vip, int health, int p_dmg_minor, int p_dmg_medium, int p_dmg_heavy, int seduction_max, bool save_access, string itemName, string itemDetails, string uniqueID)
    {

        foreach (GameObject entry in slot_list)
        {
            if (NEXT_IN_LINE < TOTAL && entry.GetComponent<Main_Slot>().SLOT_ID == NEXT_IN_LINE && entry.GetComponent<Main_Slot>().EMPTY)
            {
            entry.GetComponent<Main_Slot>().ITEM = item;
            entry.GetComponent<Main_Slot>().EQUIP = equip;
            entry.GetComponent<Main_Slot>().PASSIVE = passive;
            entry.GetComponent<Main_Slot>().slot_image = slot_img;
                // Quantity is added to the slot's current count, not assigned.
                entry.GetComponent<Main_Slot>().slot_qauntity += slot_quantity;
            entry.GetComponent<Main_Slot>().EMPTY = empty;
            entry.GetComponent<Main_Slot>().SHOULD_STACK = stack;

            entry.GetComponent<Main_Slot>().text_asset = textAsset;
            entry.GetComponent<Main_Slot>().text_asset_name = textAssetName;
            // Save point access can be switched on here but not off, so a slot that already has it
            // keeps it.
            if (!entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS)
            {
            entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS =  save_access;
            }
            entry.GetComponent<Main_Slot>().item_name = itemName;
            entry.GetComponent<Main_Slot>().item_details = itemDetails;
            entry.GetComponent<Main_Slot>().item_unique_ID = uniqueID;
            entry.GetComponent<Main_Slot>().L_CARD = l_card;
            entry.GetComponent<Main_Slot>().MONEY = money;
            entry.GetComponent<Main_Slot>().VIP = vip;
            entry.GetComponent<Main_Slot>().HEALTH = health;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_MINOR_DAMAGE = p_dmg_minor;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_MEDIUM_DAMAGE = p_dmg_medium;
            entry.GetComponent<Main_Slot>().PLAYER_DEAL_HEAVY_DAMAGE = p_dmg_heavy;
            entry.GetComponent<Main_Slot>().ENEMIES_SEDUCED_TALLEY_MAX = seduction_max;
            SaveInventory();
            }
        }
        // The counter moves on even when no slot matched; with NEXT_IN_LINE = 2 and slot 2
        // occupied, nothing is filled and it becomes 3.
        NEXT_IN_LINE += 1;
    }

    /// <summary>
    /// Clears every slot whose item_unique_ID equals unique_id and points NEXT_IN_LINE at the freed
    /// slot; with items in slots 0 to 2 and NEXT_IN_LINE = 3, clearing slot 1 makes the next
    /// AddToSlot fill slot 1.
    /// </summary>
    public void ClearSlot(string unique_id)
    {

        foreach (GameObject entry in slot_list)
        {
            if (entry.GetComponent<Main_Slot>().item_unique_ID == unique_id)
            {
                entry.GetComponent<Main_Slot>().ITEM = false;
                entry.GetComponent<Main_Slot>().EQUIP = false;
                entry.GetComponent<Main_Slot>().PASSIVE = false;
                entry.GetComponent<Main_Slot>().slot_image = null;
                entry.GetComponent<Main_Slot>().slot_qauntity = 0;
                entry.GetComponent<Main_Slot>().EMPTY = true;
                entry.GetComponent<Main_Slot>().SHOULD_STACK = false;
                // Cleared slots load the Loot_Empty text asset from Resources, whereas UseSlot and
                // DeleteSaveInventory set these fields to null.
                entry.GetComponent<Main_Slot>().text_asset = Resources.Load<TextAsset>("TextAssets/Loot_Empty");
                entry.GetComponent<Main_Slot>().text_asset_name = Resources.Load<TextAsset>("TextAssets/Loot_Empty");
                if (entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS)
                {
                    entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS = false;
                }
                entry.GetComponent<Main_Slot>().item_name = string.Empty;
                entry.GetComponent<Main_Slot>().item_details = string.Empty;
                entry.GetComponent<Main_Slot>().item_unique_ID = string.Empty;
                entry.GetComponent<Main_Slot>().L_CARD = 0;
                entry.GetComponent<Main_Slot>().MONEY = 0;
                entry.GetComponent<Main_Slot>().VIP = 0;
                entry.GetComponent<Main_Slot>().HEALTH = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_MINOR_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_MEDIUM_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_HEAVY_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().ENEMIES_SEDUCED_TALLEY_MAX = 0;
                NEXT_IN_LINE = entry.GetComponent<Main_Slot>().SLOT_ID;
                SaveInventory();
            }
        }
    }

    /// <summary>
    /// Resets the slot at NEXT_IN_LINE, but only if it is already marked empty, and leaves
    /// NEXT_IN_LINE unchanged.
    /// </summary>
    public void UseSlot()
    {
        foreach (GameObject entry in slot_list)
        {
            if (entry.GetComponent<Main_Slot>().SLOT_ID == NEXT_IN_LINE && entry.GetComponent<Main_Slot>().EMPTY)
            {
                entry.GetComponent<Main_Slot>().ITEM = false;
                entry.GetComponent<Main_Slot>().EQUIP = false;
                entry.GetComponent<Main_Slot>().PASSIVE = false;
                entry.GetComponent<Main_Slot>().slot_image = null;
                entry.GetComponent<Main_Slot>().slot_qauntity = 0;
                entry.GetComponent<Main_Slot>().EMPTY = true;
                entry.GetComponent<Main_Slot>().SHOULD_STACK = false;
                entry.GetComponent<Main_Slot>().text_asset = null;
                entry.GetComponent<Main_Slot>().text_asset_name = null;
                if (entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS)
                {
                    entry.GetComponent<Main_Slot>().SAVE_POINT_ACCESS = false;
                }
                entry.GetComponent<Main_Slot>().item_name = string.Empty;
                entry.GetComponent<Main_Slot>().item_details = string.Empty;
                entry.GetComponent<Main_Slot>().item_unique_ID = string.Empty;
                entry.GetComponent<Main_Slot>().L_CARD = 0;
                entry.GetComponent<Main_Slot>().MONEY = 0;
                entry.GetComponent<Main_Slot>().VIP = 0;
                entry.GetComponent<Main_Slot>().HEALTH = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_MINOR_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_MEDIUM_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().PLAYER_DEAL_HEAVY_DAMAGE = 0;
                entry.GetComponent<Main_Slot>().ENEMIES_SEDUCED_TALLEY_MAX = 0;
                SaveInventory();
            }
        }
    }


    /// <summary>
    /// Logs once per frame while a direction is held.
    /// </summary>
    void moveUp()
    {
        if (GlobalVars.MAIN_INVENTORY_ACTIVE)
        {
            btn_up_active = true;
            Debug.Log("up");
        }
    }
    void moveDown()
    {
        if (GlobalVars.MAIN_INVENTORY_ACTIVE)
        {
            btn_down_active = true;
            Debug.Log("down");
        }
    }

    void moveLeft()
    {
        if (GlobalVars.MAIN_INVENTORY_ACTIVE)
        {
            btn_left_active = true;
            Debug.Log("left");
        }
    }
    void moveRight()
    {
        if (GlobalVars.MAIN_INVENTORY_ACTIVE)
        {
            btn_right_active = true;
            Debug.Log("right");
        }
    }

    /// <summary>
    /// Hides the inventory layer, shows the journal layer and clears MAIN_INVENTORY_ACTIVE at once;
    /// JOURNEL_ACTIVE is set half a second later through Invoke by name, so renaming
    /// resetScreenActive breaks that call.
    /// </summary>
    void Back()
    {
        parent.ShowLayerJournal();
        parent.HideLayerInventory();
        MainCam.GetComponentInChildren<TutorialBox>().HideDialogue();
        GlobalVars.MAIN_INVENTORY_ACTIVE = false;
        Invoke("resetScreenActive", 0.5f);
    }
    void resetScreenActive()
    {
        GlobalVars.JOURNEL_ACTIVE = true;
    }
    /// <summary>
    /// Clears all four direction flags, not only the vertical ones.
    /// </summary>
    void moveNeutralY()
    {
        btn_up_active = false;
        btn_down_active = false;
        btn_left_active = false;
        btn_right_active = false;
    }
}
