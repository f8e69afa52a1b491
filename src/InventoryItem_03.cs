/*
 * Highlights the slot at cursor (3,1); on each arrival the select sound plays once, and the
 * tutorial text shows while GlobalVars.MIND_BOND_INTRUDE is under 100.
 */
using UnityEngine;

public class InventoryItem_03 : MonoBehaviour
{
    Animator inventAnim;
    [SerializeField] private GlobalAudio globalAudio;
    [SerializeField] private TutorialBox tutBoxObj;
    [HideInInspector] private bool doOnce = false;

    void Start()
    {
        inventAnim = GetComponent<Animator>();
    }

    void Update()
    {
        //Intrude
        if (PauseScreen.INVENTORY_COUNT_X == 3 && PauseScreen.INVENTORY_COUNT_Y == 1)
        {
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                // This is the reverse of the other slots' tests, and matches the rule PauseScreen
                // uses to show this slot.
                if(GlobalVars.MIND_BOND_INTRUDE < 100)
                {
                    tutBoxObj.DisplayDialogue("mTime_inventory");
                }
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
