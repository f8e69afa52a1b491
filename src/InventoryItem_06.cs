/*
 * Highlights the slot at cursor (3,2); on each arrival the select sound plays once, plus the
 * tutorial text when GlobalVars.PLAYER_FATTY_CUT is above zero.
 */
using UnityEngine;

public class InventoryItem_06 : MonoBehaviour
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
        //Fatty
        if (PauseScreen.INVENTORY_COUNT_X == 3 && PauseScreen.INVENTORY_COUNT_Y == 2)
        {
            inventAnim.Play("Inventory_item_active");
            // This is checked before the sound, so the tutorial and the sound fire on the same
            // frame the cursor lands.
            if (doOnce == false)
            {
                if(GlobalVars.PLAYER_FATTY_CUT > 0)
                {
                    tutBoxObj.DisplayDialogue("fatty");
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
