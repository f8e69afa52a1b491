// Stand-in for the Inventory Engine asset's InventoryInputManager: the inventory screen it drives is
// open while InventoryOpen is set.
using UnityEngine;

namespace MoreMountains.InventoryEngine
{
    public class InventoryInputManager : MonoBehaviour
    {
        public bool InventoryOpen;
        public void OpenInventory() => InventoryOpen = true;
    }
}
