/*
 * Defines an editor asset, created from the SN_Loot/Usable menu, that holds a loot item's text,
 * art, slot flags, quantity and the stat values it grants. LootPickup copies these fields into
 * itself in Start. Edits to an asset therefore reach every pickup that references it the next time
 * that pickup starts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New SN_Loot Item", menuName = "SN_Loot/Usable")]
public class LootObject : ScriptableObject {
	public TextAsset NAME;
	public TextAsset DESCRIPTION;
	public Sprite ART_DISPLAY;

	[Header("Slot Item gets filled")]
	public bool EMPTY;
	[Header("If True, items should stack in slot otherwise, EQUIP")]
	public bool STACK;
	[Header("Slot Type ITEM (Note that 'EQUIP' and 'ITEM' can be sued togather for special items")]
	[Header("case Items - used automatically")]
	public bool PASSIVE;
	[Header("Equip - used for armour, weapons")]
	public bool EQUIP;
	[Header("Items - Consumable")]
	public bool ITEM;
	[Header("How many LOOT Items - Collected")]
	public int QUANTITY;
	[Header("Name of Item i.e so slot can recognise where to stack future same items")]
	public string SLOT_ITEM_NAME;
	public string SLOT_ITEM_DETAILS;

	[Header("Player's stats")]
	public int MONEY;
	public int L_CARD;
	public int VIP;
	public int HEALTH;
	/// <summary>
	/// These defaults of 1, 2 and 3 apply only to newly created assets. LootPickup's own copies of
	/// these fields default to 0 until Start overwrites them.
	/// </summary>
	public int PLAYER_DEAL_MINOR_DAMAGE = 1;
	public int PLAYER_DEAL_MEDIUM_DAMAGE = 2;
	public int PLAYER_DEAL_HEAVY_DAMAGE = 3;
	public int ENEMIES_SEDUCED_TALLEY_MAX;
	public bool SAVE_POINT_ACCESS;
}
