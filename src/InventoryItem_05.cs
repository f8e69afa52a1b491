/*
 * Highlights the slot at cursor (2,2); on each arrival the select sound plays once, plus the
 * tutorial text when GlobalVars.PLAYER_MIND_BOND_CAGE is above zero.
 */
using UnityEngine;

public class InventoryItem_05 : MonoBehaviour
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
        //Cage
        if (PauseScreen.INVENTORY_COUNT_X == 2 && PauseScreen.INVENTORY_COUNT_Y == 2)
        {
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                // The sound plays on arrival even when this test fails and the text is skipped.
                if(GlobalVars.PLAYER_MIND_BOND_CAGE > 0)
                {
                    tutBoxObj.DisplayDialogue("cage");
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
