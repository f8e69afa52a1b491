/*
 * Feeds the tutorial box while its Dynamic_btns is highlighted, and hides optional objects while
 * the button is activated. Awake finds the object tagged "tutorial" and its TutorialBox. On each
 * frame in which the button's Animator is in a layer-0 state tagged "over", Update hands the box
 * text_dynamic_tree and calls DisplayDialogue with DYNAMIC_DIALOGUE_STRINGS. Activation only hides
 * obj_00 and obj_01, which reappear when BTN_ACTIVATED turns false.
 */
using UnityEngine;

public class Dynamic_btn_Tutorial : MonoBehaviour
{
    [Header("Dynamicbtn Menu")]
    [SerializeField] private Loot_Locker Menu;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [HideInInspector] private GameObject cam;

    [SerializeField] public TextAsset text_dynamic_tree;
    [SerializeField] private string DYNAMIC_DIALOGUE_STRINGS;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;

    private GameObject TutBoxOBJ;
    private TutorialBox tutBox;


    [HideInInspector] private bool TOGGLE;

    private void Awake()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        // If no object is tagged "tutorial" when Awake runs, the GetComponent call on the null
        // result throws a NullReferenceException.
        TutBoxOBJ = GameObject.FindGameObjectWithTag("tutorial");
        tutBox = TutBoxOBJ.GetComponent<TutorialBox>();
    }


    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
        }

        // btn must also carry an Animator; this runs on every frame the state keeps the "over"
        // tag, not once per hover.
        if(btn.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsTag("over"))
        {
            tutBox.text_invest = text_dynamic_tree;
            DoDialogue();
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                if (obj_00 != null)
                { obj_00.SetActive(false); }

                if (obj_01 != null)
                { obj_01.SetActive(false); }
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
        tutBox.DisplayDialogue(DYNAMIC_DIALOGUE_STRINGS);
        // Because this runs before the activation check in the same Update, a still-activated
        // button re-enters that branch on this frame and sets TOGGLE back to true.
        TOGGLE = false;
    }
}
