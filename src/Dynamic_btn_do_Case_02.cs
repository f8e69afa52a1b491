using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Same behaviour as the case 01 button, but keyed on CASE_PROGRESS_02 and CASES_COMPLETE_02.
/// </summary>
public class Dynamic_btn_do_Case_02 : MonoBehaviour
{
    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;
    [Header("Parent Menu Ref")]
    [SerializeField] private QuestGiver parent;
    [HideInInspector] private GameObject cam;
    [HideInInspector] public GlobalVars globalvars;
    [HideInInspector] private GlobalAudio globalAudio;
    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject Quest_Window;
    [Header("CASE NAME - for this BUTTON!")]
    [SerializeField] public Text btn_dynamic_name;
    [HideInInspector] private bool TOGGLE;
    [Header(" QUEST DATA")]
    [Header("Progress_01")]//======================================
    [SerializeField] public TextAsset Title;
    [SerializeField] public TextAsset Description;
    [SerializeField] public TextAsset reward;
    [SerializeField] public int case_level;
    [SerializeField] public string case_name;
    [Header("Progress_02")]
    [SerializeField] public TextAsset Title_02; //title can change with progress
    [SerializeField] public TextAsset Description_02;
    [SerializeField] public TextAsset NO_DATA;
    [Header("QUEST DATA pushed to Quest POPUP BOX")]
    [SerializeField] private TextMeshProUGUI box_title;
    [SerializeField] private TextMeshProUGUI box_description;
    [SerializeField] private TextMeshProUGUI box_reward;
    [SerializeField] private TextMeshProUGUI box_level;

    private void Awake()
    {
        // Requires an object tagged MainCamera; otherwise GetComponent below throws.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        globalvars = cam.GetComponent<GlobalVars>();
        globalAudio = cam.GetComponent<GlobalAudio>();
    }
    // Start is called before the first frame update
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (btn != null)
        {           
            // Overwritten by NO_DATA later in the frame when the case is unavailable.
            btn_dynamic_name.text = Title.text;//constanly update case name
            //check if button can be pressed based on existing conditions
            if (GlobalVars.RESPAWN_ENEMIES)//when player dies, reset quest state to inaactive
            {
                // A respawn clears activation and TOGGLE so the window can reopen later.
                btn.BTN_ACTIVATED = false;
                TOGGLE = false;
            }
            //check progress level during cut scene
            if (GameManager.CASE_PROGRESS_02 >= 1 && GameManager.CASES_COMPLETE_02 == false)
            {
                // The popup box is only filled while this button's layer 0 state is tagged "over".
                if (btn.anim.GetCurrentAnimatorStateInfo(0).IsTag("over"))//make sure player has mouse ( navigator ) over this button
                {
                    // Progress 1 and 2 share the opening description; 3 switches to
                    // Description_02, and higher values leave the box unchanged.
                    if (GameManager.CASE_PROGRESS_02 == 1 || GameManager.CASE_PROGRESS_02 == 2)
                    {// beginning info
                        btn.QUEST_ACTIVE = true;
                        box_title.text = Title.text;
                        box_description.text = Description.text;
                        box_reward.text = reward.text;
                        box_level.text = case_level.ToString(); //int variable
                    }
                    if (GameManager.CASE_PROGRESS_02 == 3)
                    {// progress 1
                        btn.QUEST_ACTIVE = true;
                        box_title.text = Title.text;//same title
                        box_description.text = Description_02.text;//new description
                        box_reward.text = reward.text;//same reward
                        box_level.text = case_level.ToString(); //same level
                    }
                }
            }
            else
            {
                btn_dynamic_name.text = NO_DATA.text;
                btn.QUEST_ACTIVE = false;
            }
            //Is button OBJ clicked? Then do these things
            if (btn.BTN_ACTIVATED == true && btn.QUEST_ACTIVE == true)
            {
                // Opens the window once per activation; TOGGLE resets when either flag goes false.
                if (TOGGLE == false)
                {
                    Quest_Window.SetActive(true);
                    parent.ACTIVE_MENU = false;//allow movement again
                    TOGGLE = true;//Activates once
                }
            }
            else{ TOGGLE = false; }
        }
    }
}
