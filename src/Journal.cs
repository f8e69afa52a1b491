using UnityEngine;

/// <summary>
/// The journal (the object tagged "Journal", with the Main_Inventory below it). JournalKey opens
/// its journal layer while the player has control; the journal's buttons switch to the inventory
/// or case layers, and JournalKey, or Evade on the journal layer, closes it and gives control back.
/// </summary>
public class Journal : MonoBehaviour
{
    [Header("JOURNAL LAYER - journal page and its buttons")]
    [SerializeField]
    public GameObject journal_layer;

    [Header("INVENTORY LAYER - main inventory page")]
    [SerializeField]
    public GameObject inventory_layer;

    [Header("CASE LAYER - case list page, hidden on quick exit (optional)")]
    [SerializeField]
    public GameObject case_layer;

    [HideInInspector]
    private GameObject cam;
    [HideInInspector]
    private GlobalAudio globalAudio;

    /// <summary>
    /// Frame of the last quick exit. The inventory and case screens quick-exit on the same
    /// JournalKey press that this Update reads, so that frame must not open the journal again.
    /// </summary>
    [HideInInspector]
    private int exit_frame = -1;

    private void Awake()
    {
        // Requires an object tagged MainCamera that carries GlobalAudio, or Awake throws.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = cam.GetComponent<GlobalAudio>();
    }

    private void Update()
    {
        if (Input.GetButtonDown("JournalKey"))
        {
            if (GlobalVars.JOURNEL_ACTIVE)
            {
                QuickExitJournal();
            }
            // The inventory and case screens read JournalKey themselves to leave, so the journal
            // only opens when none of its screens is up.
            else if (Time.frameCount != exit_frame
                && !GlobalVars.MAIN_INVENTORY_ACTIVE
                && !GlobalVars.MAIN_CASE_ACTIVE
                && GlobalVars.PLAYER_CONTROLLER
                && !GlobalVars.PAUSE_HARD
                && Player.PLAYER_ALIVE)
            {
                OpenJournal();
            }
        }
        // The inventory and case screens set JOURNEL_ACTIVE a moment after their own Evade back,
        // so that press does not also close the journal here.
        else if (GlobalVars.JOURNEL_ACTIVE && Input.GetButtonDown("Evade"))
        {
            QuickExitJournal();
        }
    }

    void OpenJournal()
    {
        Debug.Log("JOURNAL OPEN");
        HideLayerInventory();
        ShowLayerJournal();
        GlobalVars.PLAYER_CONTROLLER = false;
        GlobalVars.JOURNEL_ACTIVE = true;
        globalAudio.MenuPause();
    }

    public void ShowLayerJournal()
    {
        journal_layer.SetActive(true);
    }

    public void HideLayerJournal()
    {
        journal_layer.SetActive(false);
    }

    public void ShowMainInventory()
    {
        inventory_layer.SetActive(true);
    }

    public void HideLayerInventory()
    {
        inventory_layer.SetActive(false);
    }

    /// <summary>
    /// Closes every journal screen and gives control back, from whichever screen is up.
    /// </summary>
    public void QuickExitJournal()
    {
        Debug.Log("JOURNAL QUICK EXIT");
        HideLayerJournal();
        HideLayerInventory();
        if (case_layer != null)
        {
            case_layer.SetActive(false);
        }
        GlobalVars.JOURNEL_ACTIVE = false;
        GlobalVars.MAIN_INVENTORY_ACTIVE = false;
        GlobalVars.MAIN_CASE_ACTIVE = false;
        // A menu on the journal layer holds SHOP_CONTROLLER on while it shows; both flags are
        // handed back as a menu's own exit does.
        GlobalVars.SHOP_CONTROLLER = false;
        GlobalVars.PLAYER_CONTROLLER = true;
        globalAudio.MenuPause();
        exit_frame = Time.frameCount;
    }
}
