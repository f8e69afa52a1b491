/*
 * Starts a cutscene when its Dynamic_btns is activated. The first activated frame hides the
 * optional objects, clears SHOP_CONTROLLER, spawns the white-screen animation near the camera and
 * calls DoDialogue at once. DoDialogue shows obj_display_cut and clears BTN_ACTIVATED, so the next
 * Update takes the else branch and shows obj_00 and obj_01 again. obj_display_cut stays visible
 * after that; only the RESPAWN_ENEMIES reset hides it.
 */
using UnityEngine;

public class Dynamic_btn_do_cutscene : MonoBehaviour
{
    [Header("Dynamicbtn Menu")]
    [SerializeField] private DynamicMenu Menu;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [SerializeField] private GameObject whiteScreenAnimOBJ;
    [HideInInspector] private GameObject cam;

    [Header("NPC")]
    [HideInInspector] private GameObject dialogueObj;

    [SerializeField] public TextAsset text_dynamic_tree;
    [SerializeField] private string DYNAMIC_DIALOGUE_STRINGS;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;
    [SerializeField] private GameObject obj_display_cut;
    [HideInInspector] private bool TOGGLE;

    private void Start()
    {
        // Both lookups happen in Start, before the first Update, so cam is set by the time the
        // white screen is spawned.
        dialogueObj = GameObject.FindGameObjectWithTag("dialogue");

        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void Awake()
    {
    }


    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            if(obj_display_cut != null)
            { obj_display_cut.SetActive(false); }
            TOGGLE = false;
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                if(obj_00 != null)
                { obj_00.SetActive(false); }

                if (obj_01 != null)
                { obj_01.SetActive(false); }

                GlobalVars.SHOP_CONTROLLER = false;

                // Same offset as the other buttons: a camera at (0, 0) spawns the animation at
                // (-3, 2).
                Instantiate(whiteScreenAnimOBJ, new Vector2(cam.transform.position.x - 3f, cam.transform.position.y + 2f), Quaternion.Euler(new Vector3(0, 0, 0)));
                // Called directly rather than through Invoke, so the cut object appears on the
                // same frame as the white screen.
                DoDialogue();
                TOGGLE = true;
            }
        }


        else
        {
            if (obj_00 != null)
            { obj_00.SetActive(true); }

            if (obj_01 != null)
            { obj_01.SetActive(true); }

            TOGGLE = false;
        }
    }

    private void DoDialogue()
    {
        // Update sets TOGGLE back to true right after this returns; clearing BTN_ACTIVATED is what
        // re-arms the button, via the else branch on the next frame.
        TOGGLE = false;
        if(obj_display_cut !=null)
        { obj_display_cut.SetActive(true); }
        btn.BTN_ACTIVATED = false;
    }
}
