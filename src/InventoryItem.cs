/*
 * Highlights this inventory slot while the pause screen's shared cursor is on it, playing the
 * select sound and tutorial text once per visit; doOnce is cleared as soon as the cursor leaves.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour 
{
    Animator inventAnim;
    [SerializeField] private GlobalAudio globalAudio;
    [SerializeField] private TutorialBox tutBoxObj;
    [HideInInspector] private bool doOnce = false;

    void Start ()
    {
        inventAnim = GetComponent<Animator>();
    }
    
    void Update ()
    {
        //technical
        if (PauseScreen.INVENTORY_COUNT_X == 1 && PauseScreen.INVENTORY_COUNT_Y == 0 ||
            PauseScreen.INVENTORY_COUNT_X == 1 && PauseScreen.INVENTORY_COUNT_Y == 1)

        {
            // Entering the inventory leaves Y at 0, so (1,0) also counts here and is lifted to
            // (1,1), the top row.
            if(PauseScreen.INVENTORY_COUNT_Y <= 0)
            {
                PauseScreen.INVENTORY_COUNT_Y = 1;
            }
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                tutBoxObj.DisplayDialogue("probe_inventory");
                globalAudio.MenuSelect();
                doOnce = true;
            }
        }
        else
        {
            inventAnim.Play("Inventory_item_static");
            doOnce = false;
        }
    }
}
