/*
 * Opens the case menu page when its linked Dynamic_btns is activated. Update sets the global menu
 * flags, shows menuOBJ_Open, hides the journal layer and plays the confirm sound, then clears
 * BTN_ACTIVATED itself. The next frame therefore takes the else branch, which resets TOGGLE so the
 * button can be pressed again.
 */
using UnityEngine;

public class Case_btn_Open : MonoBehaviour
{
    [Header("Dynamic  menu Ref")]
    [SerializeField] private Journal menu_parent;

    [HideInInspector] private GameObject cam;

    [Header("Sound ref")]
    [HideInInspector] private GlobalAudio globalAudio;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [Header("MENU - to switch screens/pages to")]
    [SerializeField] private GameObject menuOBJ_Open;
    [SerializeField] private GameObject menuOBJ_Close;
    [HideInInspector] private bool TOGGLE;

    private void Awake()
    {
        // Needs a camera tagged MainCamera that carries a GlobalAudio; Awake runs before any
        // Update, so globalAudio is set before the first press.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = cam.GetComponent<GlobalAudio>();
    }


    private void Update()
    {
        // While RESPAWN_ENEMIES is true, any pending press is cancelled every frame before the
        // press check below runs.
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if(TOGGLE == false)
            {
                GlobalVars.JOURNEL_ACTIVE = false;
                GlobalVars.MAIN_INVENTORY_ACTIVE = true;
                GlobalVars.MAIN_CASE_ACTIVE = true;
                menuOBJ_Open.SetActive(true);
                menu_parent.HideLayerJournal();
                globalAudio.MenuConfirm();
                TOGGLE = true;
            btn.BTN_ACTIVATED = false;
            }
        }

        else
        {
            TOGGLE = false;
        }
    }
}
