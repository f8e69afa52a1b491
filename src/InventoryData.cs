/*
 * A flat snapshot of one Main_Slot's fields, which SaveProjectSystem writes with BinaryFormatter
 * and reads back as a plain object. The constructor copies each value field by field. The two text
 * assets are stored as their string contents, not as the asset objects.
 */
using MoreMountains.InventoryEngine;
using UnityEngine;
using System;

/// <summary>
/// BinaryFormatter throws a SerializationException for a type that lacks this attribute, so saving
/// depends on it.
/// </summary>
[System.Serializable]
public class InventoryData
{
    public bool                 ITEM;
    public bool                 EQUIP;
    public bool                 PASSIVE;
    public int                  slot_qauntity;
    public string               item_name;
    public string               item_details;
    public string               item_unique_ID;
    public bool                 EMPTY;
    public bool                 SHOULD_STACK;
    public string               text_asset;
    public string               text_asset_name;
    public int                  MONEY;
    public int                  L_CARD;
    public int                  VIP;
    public int                  HEALTH;
    public int                  PLAYER_DEAL_MINOR_DAMAGE;
    public int                  PLAYER_DEAL_MEDIUM_DAMAGE;
    public int                  PLAYER_DEAL_HEAVY_DAMAGE;
    public int                  ENEMIES_SEDUCED_TALLEY_MAX;
    public bool                 SAVE_POINT_ACCESS;
    public InventoryData(Main_Slot main_slot)
    {
        ITEM = main_slot.ITEM;
        EQUIP = main_slot.EQUIP;
        PASSIVE = main_slot.PASSIVE;
        slot_qauntity = main_slot.slot_qauntity;
        item_name = main_slot.item_name;
        item_details = main_slot.item_details;
        item_unique_ID = main_slot.item_unique_ID;
        EMPTY = main_slot.EMPTY;
        SHOULD_STACK = main_slot.SHOULD_STACK;
        // Reading .text means main_slot.text_asset and text_asset_name must be non-null, or the
        // constructor throws a NullReferenceException; loading later yields only the text.
        text_asset = main_slot.text_asset.text;
        text_asset_name = main_slot.text_asset_name.text;
        SAVE_POINT_ACCESS = main_slot.SAVE_POINT_ACCESS;
        L_CARD = main_slot.L_CARD;
        MONEY = main_slot.MONEY;
        VIP = main_slot.VIP;
        HEALTH = main_slot.HEALTH;
        PLAYER_DEAL_MINOR_DAMAGE = main_slot.PLAYER_DEAL_MINOR_DAMAGE;
        PLAYER_DEAL_MEDIUM_DAMAGE = main_slot.PLAYER_DEAL_MEDIUM_DAMAGE;
        PLAYER_DEAL_HEAVY_DAMAGE = main_slot.PLAYER_DEAL_HEAVY_DAMAGE;
        ENEMIES_SEDUCED_TALLEY_MAX = main_slot.ENEMIES_SEDUCED_TALLEY_MAX;
    }
}
