/*
 * Keeps a money readout current every frame and highlights the slot at cursor (1,4), the bottom
 * row, where the coin tutorial text and select sound fire once per arrival with no counter check.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem_10 : MonoBehaviour
{
    Animator inventAnim;
    [SerializeField] private GlobalAudio globalAudio;
    [SerializeField] private TutorialBox tutBoxObj;
    [HideInInspector] private bool doOnce = false;
    [SerializeField] private Text itemData;

    void Start()
    {
        inventAnim = GetComponent<Animator>();
    }

    void Update()
    {
        //caps
        if (GlobalVars.MONEY < 100)
        {
            // Values of 100 or more show as "99+", so 150 displays 99+ while 42 displays 42; this
            // runs even when the slot is not selected.
            itemData.text = GlobalVars.MONEY.ToString();
        } else
        {
            itemData.text = 99 + "+";
        }

        //coins
        if (PauseScreen.INVENTORY_COUNT_X == 1 && PauseScreen.INVENTORY_COUNT_Y == 4)
        {
            inventAnim.Play("Inventory_item_active");
            if (doOnce == false)
            {
                tutBoxObj.DisplayDialogue("coins");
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
