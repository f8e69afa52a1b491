/*
 * Highlights the slot at cursor (1,3); on each arrival the select sound plays once, plus the
 * tutorial text when GlobalVars.PLAYER_DOUBLE_DUTCH is above zero.
 */
using UnityEngine;

public class InventoryItem_07 : MonoBehaviour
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
        //Double dutch
        if (PauseScreen.INVENTORY_COUNT_X == 1 && PauseScreen.INVENTORY_COUNT_Y == 3)
        {
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                if(GlobalVars.PLAYER_DOUBLE_DUTCH > 0)
                {
                    tutBoxObj.DisplayDialogue("dutch");
                }
                globalAudio.MenuSelect();
                doOnce = true;
            }
        }
        else
        {
            // Any other cursor position, including the main pane at (0,0), shows the static clip.
            inventAnim.Play("Inventory_item_static");
            doOnce = false;
        }
    }
}
