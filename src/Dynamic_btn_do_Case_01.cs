using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Mirrors a case's state onto a Dynamic_btns button each frame and opens the quest window once per
/// activation while the case is available.
/// </summary>
public class Dynamic_btn_do_Case_01 : MonoBehaviour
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
    [Header("Progress_02")]//======================================
    [SerializeField] public TextAsset Description_02;
    [SerializeField] public TextAsset NO_DATA;
    [Header("QUEST DATA pushed to Quest POPUP BOX")]
    [SerializeField] private TextMeshProUGUI box_title;
    [SerializeField] private TextMeshProUGUI box_description;
    [SerializeField] private TextMeshProUGUI box_reward;
    [SerializeField] private TextMeshProUGUI box_level;

    private void Awake()
    {
        // Requires an object tagged MainCamera in the scene; if none is found, the GetComponent
        // calls below throw.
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
            // The button name is written every frame, so a NO_DATA write further down in the same
            // frame overrides it.
            btn_dynamic_name.text = Title.text;//constanly update case name
            //check if button can be pressed based on existing conditions
            if (GlobalVars.RESPAWN_ENEMIES)//when player dies, reset quest state to inaactive
            {
                // While RESPAWN_ENEMIES is set, the button is forced off and TOGGLE is cleared so
                // the window can open again afterwards.
                btn.BTN_ACTIVATED = false;
                TOGGLE = false;
            }
            //check progress level during cut scene
            if (GameManager.OBJECTIVE_MEET_THE_BOSS == true && GameManager.CASES_COMPLETE_01 == false)
            {
                // The popup box is only filled while this button's animator layer 0 is in a state
                // tagged "over", so several case buttons can share one box.
                if (btn.anim.GetCurrentAnimatorStateInfo(0).IsTag("over"))//make sure player has mouse ( navigator ) over this button
                {
                    // Progress 0 shows the first description; any progress other than 0 or 1
                    // leaves the box text as it was.
                    if (GameManager.CASE_PROGRESS_01 == 0)
                    {// beginning info
                        btn.QUEST_ACTIVE = true;
                        box_title.text = Title.text;
                        box_description.text = Description.text;
                        box_reward.text = reward.text;
                        box_level.text = case_level.ToString(); //int variable
                    }
                    if (GameManager.CASE_PROGRESS_01 == 1)
                    {//new level 1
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
                // Outside the meet-the-boss window, or once case 01 is complete, the button shows
                // NO_DATA and cannot open the window.
                btn_dynamic_name.text = NO_DATA.text;
                btn.QUEST_ACTIVE = false;
            }
            //Is button OBJ clicked? Then do these things
            if (btn.BTN_ACTIVATED == true && btn.QUEST_ACTIVE == true)
            {
                // TOGGLE makes this fire on the first frame of an activation only; it resets once
                // either flag drops.
                if (TOGGLE == false)
                {
                    Quest_Window.SetActive(true);
                    // Clearing ACTIVE_MENU on the parent hands control back while the quest window
                    // is open.
                    parent.ACTIVE_MENU = false;//allow movement again
                    TOGGLE = true;//Activates once
                }
            }
            else { TOGGLE = false; }
        }
    }
}
