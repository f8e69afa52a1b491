/*
 * Opens a branch of NPC dialogue when its Dynamic_btns is activated. On the first activated frame,
 * Update hides the optional objects, clears SHOP_CONTROLLER, loads text_dynamic_tree into the
 * NPC's DialogueBox split into lines, starts the NPC's cinematic camera shots and spawns the
 * white-screen animation. 0.7 seconds later, DoDialogue displays DYNAMIC_DIALOGUE_STRINGS, marks
 * the NPC's dialogue open and clears BTN_ACTIVATED. The cleared flag sends the next Update to the
 * else branch, which restores obj_00 and obj_01.
 */
using UnityEngine;

public class Dynamic_btn_do_dialogue : MonoBehaviour
{
    [Header("Dynamicbtn Menu")]
    [SerializeField] private DynamicMenu Menu;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [SerializeField] private GameObject whiteScreenAnimOBJ;
    [HideInInspector] private GameObject cam;

    [Header("NPC")]
    [SerializeField] private NPC npc;

    [SerializeField] public TextAsset text_dynamic_tree;
    [SerializeField] private string DYNAMIC_DIALOGUE_STRINGS;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;
    [HideInInspector] private bool TOGGLE;

    private void Start()
    {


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

                npc.dialogueObj.GetComponent<DialogueBox>().text_invest = text_dynamic_tree;
                // The text is split on '\n' only, so a file with Windows line endings keeps a '\r'
                // at the end of each line.
                npc.dialogueObj.GetComponent<DialogueBox>().textLines = npc.dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n');
                // This is the index of the last entry: "a\nb\nc\n" splits into four entries ("a",
                // "b", "c", "") and gives 3.
                npc.dialogueObj.GetComponent<DialogueBox>().segment_count_total = (npc.dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1);
                npc.CinematicCamShots();

                Instantiate(whiteScreenAnimOBJ, new Vector2(cam.transform.position.x - 3f, cam.transform.position.y + 2f), Quaternion.Euler(new Vector3(0, 0, 0)));
                // While BTN_ACTIVATED stays true during the 0.7-second delay, TOGGLE keeps Update
                // from scheduling DoDialogue a second time.
                Invoke("DoDialogue", 0.7f);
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
        npc.dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DYNAMIC_DIALOGUE_STRINGS);
        TOGGLE = false;
        npc.OPEN_DIALOGUE = true;
        btn.BTN_ACTIVATED = false;
    }
}
