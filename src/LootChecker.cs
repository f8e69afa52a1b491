/*
 * Deactivates a placed loot object when any inventory slot already holds an item_unique_ID equal
 * to that pickup's SLOT_UNIQUE_ID.
 */
using UnityEngine;

public class LootChecker : MonoBehaviour {
	[HideInInspector] GameObject main_inv_OBJ;
	[Header("LOOT OBJECT INSTANCE - that will bec checked")]
	[SerializeField] LootPickup loot_pickup;
	[SerializeField] GameObject loot_pkp_OBJ;

	private void Awake() {
		main_inv_OBJ = GameObject.FindGameObjectWithTag("inventory");
	}

	private void Start() {
		// Invoke finds SortLoot by its name string, so renaming the method silently stops the
		// check. The check runs 0.1 s after Start.
		Invoke("SortLoot", 0.1f);

	}

	private void SortLoot() {
		foreach (GameObject s in main_inv_OBJ.GetComponent<Main_Inventory>().slot_list) {
			if (s.GetComponent<Main_Slot>().item_unique_ID == loot_pickup.SLOT_UNIQUE_ID) {
				Debug.Log("LOOT_COLLECTED: " + s.GetComponent<Main_Slot>().item_unique_ID+ "" );
				loot_pkp_OBJ.SetActive(false);
			}
		}

	}
}
