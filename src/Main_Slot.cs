using UnityEngine;

/// <summary>
/// One entry of Main_Inventory.slot_list: the item it holds and the player stats the item gives.
/// Main_Inventory fills and clears it; LoadInventory reads it back from its save file.
/// </summary>
public class Main_Slot : MonoBehaviour
{
    [Header("SLOT'S NUMBER - matched against Main_Inventory.NEXT_IN_LINE")]
    [SerializeField]
    public int SLOT_ID;

    [Header("SLOT'S TYPE: 'EQUIP', 'ITEM' OR 'PASSIVE'")]
    [SerializeField]
    public bool ITEM;
    [SerializeField]
    public bool EQUIP;
    [SerializeField]
    public bool PASSIVE;

    [Header("SLOT BEHAVIOURS")]
    [SerializeField]
    public bool EMPTY;
    [SerializeField]
    public bool SHOULD_STACK;
    [SerializeField]
    public bool SAVE_POINT_ACCESS;

    [Header("SLOT DATA")]
    public Sprite slot_image;
    public int slot_qauntity;
    public string item_name;
    public string item_details;
    [Header("This item's one-off name, checked by LootChecker and Trigger_Item_use")]
    public string item_unique_ID;

    [Header("Details Text Dialogue")]
    [SerializeField]
    public TextAsset text_asset;
    [SerializeField]
    public TextAsset text_asset_name;

    [Header("Player's stats")]
    public int L_CARD;
    public int MONEY;
    public int VIP;
    public int HEALTH;
    public int PLAYER_DEAL_MINOR_DAMAGE;
    public int PLAYER_DEAL_MEDIUM_DAMAGE;
    public int PLAYER_DEAL_HEAVY_DAMAGE;
    public int ENEMIES_SEDUCED_TALLEY_MAX;

    /// <summary>
    /// Reads the save file of the inventory's NEXT_IN_LINE slot (Main_Inventory calls this on the
    /// slot with that SLOT_ID) and, when a file was read, copies its values into this slot. The
    /// sprite is not saved, so slot_image is left as it is; the two texts come back as TextAssets.
    /// </summary>
    public void LoadInventory(Main_Inventory main_inv)
    {
        InventoryData data = SaveProjectSystem.LoadInventory(main_inv);

        if (data != null)
        {
            ITEM = data.ITEM;
            EQUIP = data.EQUIP;
            PASSIVE = data.PASSIVE;
            slot_qauntity = data.slot_qauntity;
            item_name = data.item_name;
            item_details = data.item_details;
            item_unique_ID = data.item_unique_ID;
            EMPTY = data.EMPTY;
            SHOULD_STACK = data.SHOULD_STACK;
            text_asset = new TextAsset(data.text_asset);
            text_asset_name = new TextAsset(data.text_asset_name);
            SAVE_POINT_ACCESS = data.SAVE_POINT_ACCESS;
            L_CARD = data.L_CARD;
            MONEY = data.MONEY;
            VIP = data.VIP;
            HEALTH = data.HEALTH;
            PLAYER_DEAL_MINOR_DAMAGE = data.PLAYER_DEAL_MINOR_DAMAGE;
            PLAYER_DEAL_MEDIUM_DAMAGE = data.PLAYER_DEAL_MEDIUM_DAMAGE;
            PLAYER_DEAL_HEAVY_DAMAGE = data.PLAYER_DEAL_HEAVY_DAMAGE;
            ENEMIES_SEDUCED_TALLEY_MAX = data.ENEMIES_SEDUCED_TALLEY_MAX;
            Debug.Log("SLOT_LOADED: " + SLOT_ID + " " + item_unique_ID);
        }
        else
        {
            // No save for this slot: NEXT_IN_LINE stays on it once Main_Inventory.Start steps it on,
            // so loading stops here and the next loot fills this slot.
            main_inv.NEXT_IN_LINE -= 1;
        }
    }
}
