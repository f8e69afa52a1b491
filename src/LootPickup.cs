/*
 * Represents a loot item placed in the scene and hands it over to the inventory. Awake finds
 * Main_Inventory under the object tagged "Journal". Start copies the asset's values over this
 * component's fields. While the player stays in the trigger, a can_attack state with
 * btn_reject_active plays PLAYER_ANIM. Once an "investigating" animation is half done and no menu
 * is open, PushInventory fills the next slot and disables this object.
 */
using UnityEngine;

public class LootPickup : MonoBehaviour {

	[Header("SLOT'S TYPE: 'EQUIP', 'ITEM' OR 'PASSIVE'")]
	[SerializeField] public bool ITEM;
	[SerializeField] public bool EQUIP;
	[SerializeField] public bool PASSIVE;


	[Header("SLOT DATA'")]
	public Sprite slot_image;
	public int slot_quantity;
	public string slot_item_name;
	public string slot_item_details;

	[Header("This loot items's  one-off name to recognise by the CLASS 'LootChecker'")]
	public string SLOT_UNIQUE_ID;

	[Header("SLOT BEHAVIOURS?")]
	[Header(" EMPTY?")]
	[SerializeField] public bool EMPTY;
	[Header("SHOULD SLOT STACK? IF NOT THEN  TALLEY")]
	[SerializeField] public bool SHOULD_STACK;
	[Header("Details Text Dialogue")]
	[SerializeField] public TextAsset text_asset;
	[SerializeField] public TextAsset text_asset_name;

	[Header("Player's stats")]
	public int MONEY;
	public int L_CARD;
	public int VIP;
	public int HEALTH;
	public int PLAYER_DEAL_MINOR_DAMAGE;
	public int PLAYER_DEAL_MEDIUM_DAMAGE;
	public int PLAYER_DEAL_HEAVY_DAMAGE;
	public int ENEMIES_SEDUCED_TALLEY_MAX;
	public bool SAVE_POINT_ACCESS;

	[Header("Player's pickup animation")]
	public string PLAYER_ANIM;

	[Header("SLOT DISPLAY  DATA FROM SCRIPTABLE OBJECT")]
	public LootObject lootObject;
	[HideInInspector] public Player player;
	[HideInInspector] public GameObject main_inventoryOBJ;
	[HideInInspector] public Main_Inventory main_inventory;

	public void Awake() {
		main_inventoryOBJ = GameObject.FindGameObjectWithTag("Journal");
		main_inventory = main_inventoryOBJ.GetComponentInChildren<Main_Inventory>();
	}

	/// <summary>
	/// Start overwrites any inspector values in the copied fields, so loot data must be edited on
	/// the LootObject asset. SLOT_UNIQUE_ID and PLAYER_ANIM are the fields left as set on the
	/// component.
	/// </summary>
	public void Start() {
		slot_image = lootObject.ART_DISPLAY;
		EMPTY = lootObject.EMPTY;
		slot_quantity = lootObject.QUANTITY;
		slot_item_name = lootObject.SLOT_ITEM_NAME;
		ITEM = lootObject.ITEM;
		slot_item_details = lootObject.SLOT_ITEM_DETAILS;
		PASSIVE = lootObject.PASSIVE;
		EQUIP = lootObject.EQUIP;
		SHOULD_STACK = lootObject.STACK;
		text_asset = lootObject.DESCRIPTION;
		text_asset_name = lootObject.NAME;
		SAVE_POINT_ACCESS = lootObject.SAVE_POINT_ACCESS;
		MONEY = lootObject.MONEY;
		L_CARD = lootObject.L_CARD;
		VIP = lootObject.VIP;
		HEALTH = lootObject.HEALTH;
		PLAYER_DEAL_MINOR_DAMAGE = lootObject.PLAYER_DEAL_MINOR_DAMAGE;
		PLAYER_DEAL_MEDIUM_DAMAGE = lootObject.PLAYER_DEAL_MEDIUM_DAMAGE;
		PLAYER_DEAL_HEAVY_DAMAGE = lootObject.PLAYER_DEAL_HEAVY_DAMAGE;
		ENEMIES_SEDUCED_TALLEY_MAX = lootObject.ENEMIES_SEDUCED_TALLEY_MAX;
	}

	private void OnTriggerStay2D(Collider2D other) {
		if (other.gameObject.tag == "player") {
			player = other.GetComponent<Player>();

			if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && player.btn_reject_active == true) {
				player.playerAnim.Play(PLAYER_ANIM);
			}

			if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating")) {
				// This triggers from the halfway point of the animation's first loop. Because
				// OnTriggerStay2D fires on every physics step, it is disabling the object in
				// PushInventory that prevents repeated adds.
				if (player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f) {
					// The pickup waits while the inventory, journal or case screen is open, so it
					// is not added into a menu that is already showing.
					if (GlobalVars.MAIN_INVENTORY_ACTIVE == false && GlobalVars.JOURNEL_ACTIVE == false && GlobalVars.MAIN_CASE_ACTIVE == false) {
						PushInventory();
					}
				}
			}
		}
	}

	public void PushInventory() {
		// When the inventory is full, for example with NEXT_IN_LINE at 10 and TOTAL at 10, nothing
		// is added and the object stays active. The pickup is then retried on later steps.
		if (main_inventory.NEXT_IN_LINE < main_inventory.TOTAL) {
			// The arguments are positional and must match AddToSlot's parameter order. Note that
			// L_CARD comes before MONEY here, unlike the field order.
			main_inventory.AddToSlot(ITEM, EQUIP, PASSIVE, slot_image, slot_quantity, EMPTY, SHOULD_STACK, text_asset, text_asset_name, L_CARD, MONEY, VIP, HEALTH, PLAYER_DEAL_MINOR_DAMAGE, PLAYER_DEAL_MEDIUM_DAMAGE, PLAYER_DEAL_HEAVY_DAMAGE, ENEMIES_SEDUCED_TALLEY_MAX, SAVE_POINT_ACCESS, slot_item_name, slot_item_details, SLOT_UNIQUE_ID);
			gameObject.SetActive(false);
		}
	}
}
