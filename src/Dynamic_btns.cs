/*
 * Holds the state of one dynamic menu button, which the Dynamic_btn_* scripts read and clear
 * through BTN_ACTIVATED. Start records the inspector value as BTN_ACTIVATED_RESPAWN, caches the
 * Animator and copies BTN_ACTIVATED into the static THIS_BUTTON.
 */
using UnityEngine;

public class Dynamic_btns : MonoBehaviour
{
    [SerializeField] public GameObject check_box_OBJ;
    [SerializeField] public GameObject tally_box_OBJ;
    [HideInInspector] public static bool THIS_BUTTON = false;

    [Header("Forces toggles tio happen one at a time If true: YES, false: NO")]
    [Header("NOTE: only works correctly if every button in menu is set to ONLY_THIS_BUTTON")]
    [SerializeField] public bool ONLY_THIS_BUTTON;
    public static bool THIS_BUTTON_OFFICE_LOCKERS;

    [SerializeField] public bool BTN_ACTIVATED;

    [Header("QUEST ACTIVE - used ONLY if this button is a QUEST BTN")]
    [SerializeField] public bool QUEST_ACTIVE;

    [HideInInspector] public bool BTN_ACTIVATED_RESPAWN;
    [HideInInspector] public Animator anim;

    private void Start()
    {
        BTN_ACTIVATED_RESPAWN = BTN_ACTIVATED;
        // THIS_BUTTON is static and shared by every instance, so after startup it holds the value
        // from whichever button's Start ran last.
        THIS_BUTTON = BTN_ACTIVATED;
        anim = GetComponent<Animator>();
    }
}
