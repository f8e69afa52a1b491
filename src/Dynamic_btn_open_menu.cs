/*
 * Opens an inventory menu when its Dynamic_btns is activated. The first activated frame shows
 * menuOBJ, sets InventoryOpen on menu_invetory and calls OpenInventory on invent, both
 * MoreMountains InventoryEngine input managers. Deactivation does not close the menu; it only
 * resets TOGGLE and stops audioChannel. RESPAWN_ENEMIES hides menuOBJ and cancels the press.
 */
using UnityEngine;

public class Dynamic_btn_open_menu : MonoBehaviour
{
    [Header("Dynamic  menu Ref")]
    [SerializeField] private DynamicMenu menu_parent;

    [Header("Dynamic  menu to open")]
    [SerializeField] private MoreMountains.InventoryEngine.InventoryInputManager menu_invetory;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [Header("Audio Channel to use")]
    [SerializeField] private AudioSource audioChannel;

    [Header("MENU - to switch")]
    [SerializeField] private GameObject menuOBJ;
    [SerializeField] private GameObject menuOBJ_close;
    [SerializeField] private MoreMountains.InventoryEngine.InventoryInputManager invent;
    [HideInInspector] private bool TOGGLE;

    private void Start()
    {
    }


    private void Update()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
            menuOBJ.SetActive(false);
            audioChannel.Stop();
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if(TOGGLE == false)
            {
                menuOBJ.SetActive(true);
                // menu_invetory and invent are separate inspector references: one gets its flag
                // set and the other gets the open call.
                menu_invetory.InventoryOpen = true;
                invent.OpenInventory();
                TOGGLE = true;
            }
        }

        else
        {
            TOGGLE = false;
            audioChannel.loop = false;
            audioChannel.Stop();
        }
    }
}
