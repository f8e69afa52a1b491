/*
 * Highlights the slot at cursor (3,3); on each arrival the select sound plays once, plus the
 * tutorial text when GlobalVars.PLAYER_TRIPLE_MANTIS is above zero.
 */
using UnityEngine;

public class InventoryItem_09 : MonoBehaviour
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
        //Triple mantis
        if (PauseScreen.INVENTORY_COUNT_X == 3 && PauseScreen.INVENTORY_COUNT_Y == 3)
        {
            // This matches only the last cell of row 3, since PauseScreen caps X at
            // INVENTORY_TOTAL_X, which it sets to 3.
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                if(GlobalVars.PLAYER_TRIPLE_MANTIS > 0)
                {
                    tutBoxObj.DisplayDialogue("mantis");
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
