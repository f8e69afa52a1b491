/*
 * Highlights the slot at cursor (2,3); on each arrival the select sound plays once, plus the
 * tutorial text when GlobalVars.PLAYER_SKIPPING_ROPE is above zero.
 */
using UnityEngine;

public class InventoryItem_08 : MonoBehaviour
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
        //Skipping Rope
        if (PauseScreen.INVENTORY_COUNT_X == 2 && PauseScreen.INVENTORY_COUNT_Y == 3)
        {
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                if(GlobalVars.PLAYER_SKIPPING_ROPE > 0)
                {
                    tutBoxObj.DisplayDialogue("skipping");
                }
                globalAudio.MenuSelect();
                // Setting doOnce here, after the sound, limits both the text and the sound to one
                // call per arrival.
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
