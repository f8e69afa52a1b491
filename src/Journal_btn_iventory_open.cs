using UnityEngine;
using UnityEngine.UI;
using MoreMountains.InventoryEngine;

/// <summary>
/// Switches from the journal to the main inventory once per activation of its button.
/// </summary>
public class Journal_btn_iventory_open : MonoBehaviour
{
    [Header("Dynamic  menu Ref")]
    [SerializeField] private Journal menu_parent;
    [HideInInspector] private GameObject cam;
    [Header("Dynamic - menu to open")]
    [SerializeField] private InventoryInputManager menu_invetory;
    [Header("Sound ref")]
    [HideInInspector] private GlobalAudio globalAudio;
    [Header("Dynamicbtn Ref")]//normal button/image thingy abilities script
    [SerializeField] private Dynamic_btns btn;
    [Header("MENU - to switch screens/pages to")]
    [SerializeField] private GameObject menuOBJ_Open;
    [SerializeField] private GameObject menuOBJ_Close;
    [SerializeField] private InventoryInputManager invent;
    [HideInInspector] private bool TOGGLE;


    private void Awake()
    {
        // Requires a MainCamera-tagged object holding GlobalAudio.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = cam.GetComponent<GlobalAudio>();
    }
    // Start is called before the first frame update
    void Start()
    {
  
    }

    // Update is called once per frame
    void Update()
    {
        //check if button can be pressed based on existing conditions
        if(GlobalVars.RESPAWN_ENEMIES == true)//when player dies, reset quest state to inaactive
        {
            // A respawn clears the button and TOGGLE so it can fire again.
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
        }
        //Is button OBJ clicked? Then do these things
        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                // The global flags are set before the screens switch, so other scripts see the
                // inventory as active.
                GlobalVars.JOURNEL_ACTIVE = false; //make the journal disapear
                GlobalVars.MAIN_INVENTORY_ACTIVE = true; //load up inventory screen
                //CLOSE
                menu_parent.HideLayerJournal();
                //OPEN
                menu_parent.ShowMainInventory();
                globalAudio.MenuConfirm();
                TOGGLE = true;//Activates once until reset by the GM scripts
                // BTN_ACTIVATED is cleared here, so on the next frame the else branch resets
                // TOGGLE; each new activation fires again.
                btn.BTN_ACTIVATED = false;
            }
        }
        else{ TOGGLE = false; }
    }
}
