/*
 * Shows the main dialogue box and steps through its text. DisplayDialogue maps a context key to a
 * title and a TextAsset, splits the asset into lines, opens the box and starts typing the first
 * line. Update turns button presses into one-frame flags: attack or reject moves to the next line,
 * or closes the box after the last one, and jump or evade stops the typing so the whole line
 * shows. The static DIALOGUE_DISPLAY flag is shared with TutorialBox, which this box hides while
 * it is up. HideDialogue resets the line index and the camera, and DectivateDialogue, invoked by
 * name a second later, hides the panel and gives control back to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class DialogueBox : MonoBehaviour
{
    /// <summary>
    /// Static and also read by TutorialBox. It is true from the moment DisplayDialogue opens the
    /// box until HideDialogue starts closing it, not until the panel is deactivated.
    /// </summary>
    public static bool DIALOGUE_DISPLAY = false;
    /// <summary>
    /// True while a line is being typed. The TextScroll loop checks it before each letter, so
    /// clearing it from Update ends the loop early and the whole line is written at once.
    /// </summary>
    public bool DO_TEXT_SCROLL = false;

    string name_title;

    /// <summary>
    /// Index into textLines of the line on screen. HideDialogue resets it to 0, so the next
    /// dialogue starts at its first line.
    /// </summary>
    public int segment_count = 0;
    /// <summary>
    /// Index of the last line, set by DisplayDialogue to textLines.Length - 1. A three-line asset
    /// gives 2, so the segments run 0, 1 and 2.
    /// </summary>
    public int segment_count_total;
    /// <summary>
    /// Counts frames while a line is typing and wraps to 0 on reaching scroll_text_timer_total, so
    /// it cycles from 0 to 13.
    /// </summary>
    public int scroll_text_timer = 0;
    private int scroll_text_timer_total = 14;
    /// <summary>
    /// Seconds of unscaled real time between typed letters.
    /// </summary>
    private float typeSpeed = 0.01f;
    private int currentLine = 0;

    /// <summary>
    /// The last key passed to DisplayDialogue, kept even when the key matches no case.
    /// </summary>
    public string dialogue_context;

    [SerializeField] public TextAsset text_ug_seduce;
    [SerializeField] public TextAsset text_ug_mind_time;
    [SerializeField] public TextAsset text_ug_nightmare;
    [SerializeField] public TextAsset text_ug_cage;
    [SerializeField] public TextAsset text_ug_fatty;
    [SerializeField] public TextAsset text_ug_dutch;
    [SerializeField] public TextAsset text_ug_skipping;
    [SerializeField] public TextAsset text_ug_mantis;
    [SerializeField] public TextAsset text_cut_01;
    /// <summary>
    /// Hidden from the Inspector and never assigned in this class, yet many context keys read it,
    /// so a caller has to set it before calling DisplayDialogue with one of those keys.
    /// </summary>
    [HideInInspector] public TextAsset text_invest;
    /// <summary>
    /// Lines of the current dialogue, split on '\n' by DisplayDialogue and indexed by
    /// segment_count.
    /// </summary>
    [SerializeField] public string[] textLines;
    [HideInInspector] public Animator diaAnim;
    [HideInInspector] TMP_Text m_textMeshPro;
    [HideInInspector] string x_btn;
    [SerializeField] public GameObject ParentObj;

    GameObject player;
    [HideInInspector] GameObject tutBoxObj;
    [HideInInspector] TutorialBox tutBox;
    [SerializeField] GlobalAudio globalAudio;

    [SerializeField]
    public Text name_data;
    [SerializeField]
    TextMeshProUGUI dialogue_data;

    /// <summary>
    /// One-frame input latches. Each is true only on the frame its button went down and is read
    /// later in the same Update.
    /// </summary>
    bool btn_attack_one_active;
    public bool btn_evade_active;
    public bool btn_jump_active;
    public bool btn_reject_active;

    /// <summary>
    /// Start runs after Awake. It takes the Animator and TMP_Text from this object, finds the
    /// player by the lowercase "player" tag for the camera reset in HideDialogue, and hides the
    /// panel until DisplayDialogue opens it.
    /// </summary>
    void Start()
    {
        m_textMeshPro = GetComponent<TMP_Text>();
        ParentObj.SetActive(false);
        diaAnim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("player");
    }

    /// <summary>
    /// Finds the tutorial box by the "tutorial" tag so that Update can close it. An object with
    /// that tag must exist when this one wakes.
    /// </summary>
    void Awake()
    {
        tutBoxObj = GameObject.FindGameObjectWithTag("tutorial");
        tutBox = tutBoxObj.GetComponent<TutorialBox>();
    }

    // Update is called once per frame
    void Update()
    {
        // The frame counter only moves while a line is typing.
        if (DO_TEXT_SCROLL)
        {
            //Scroll timer
            scroll_text_timer += 1;

            if (scroll_text_timer >= scroll_text_timer_total)
            {
                scroll_text_timer = 0;
            }
        }

        if (DIALOGUE_DISPLAY && !GlobalVars.PLAYER_IN_CUTSCENE)
        {
            // GetButtonDown is true only on the frame of the press, so each flag is cleared on
            // every other frame. During a cutscene these flags are not resampled and keep their
            // last values.
            if (Input.GetButtonDown("Jump"))
            {
                Debug.Log("jump dialogue");
                btn_jump_active = true;
            } else
            {
                btn_jump_active = false;
            }

            if (Input.GetButtonDown("Evade"))
            {
                btn_evade_active = true;
                Debug.Log("evade dialogue");
            } else
            {
                btn_evade_active = false;
            }

            if (Input.GetButtonDown("AttackOne"))
            {
                btn_attack_one_active = true;
                Debug.Log("attack dialogue");
            } else
            {
                btn_attack_one_active = false;
            }

            if (Input.GetButtonDown("Reject"))
            {
                btn_reject_active = true;
                Debug.Log("attack dialogue");
            }
            else
            {
                btn_reject_active = false;
            }
        }

        //SHOP DIALOGUE BOX CUT: If SHOP CONTROLLER TAKES OVER... then this shuts DOWN
        if (GlobalVars.SHOP_CONTROLLER)
        {
            // HideDialogue does nothing once DIALOGUE_DISPLAY is false, so calling it every frame
            // while the shop is active closes the box only once.
            HideDialogue();
        }

        //If dialogue is active...
        if (DIALOGUE_DISPLAY)
        {
            // The main dialogue takes priority over the tutorial box. If both are up, the tutorial
            // box is closed, and its HideDialogue then skips the camera reset because this box is
            // still displayed.
            if (TutorialBox.DIALOGUE_DISPLAY && DialogueBox.DIALOGUE_DISPLAY)
            {
                tutBox.HideDialogue();
            }

            // Input moves between lines only when no line is typing. The checks below read as
            // (more lines and attack) or (more lines and reject), because && binds tighter than
            // ||. Example with a total of 2: presses at segments 0 and 1 move to 1 and 2, and a
            // press at 2 closes the box.
            if (!DO_TEXT_SCROLL)
            {

                //Check to advance dialogue...
                if (segment_count < segment_count_total && btn_attack_one_active || segment_count < segment_count_total && btn_reject_active)
                {
                    // The index is raised before it is used, so the line typed next is the one
                    // after the one shown.
                    segment_count += 1;
                    Debug.Log("some text segment: " + segment_count);
                    // TextScroll runs right away up to its first yield, so the first letter is
                    // shown and DO_TEXT_SCROLL is set before StartCoroutine returns.
                    StartCoroutine(TextScroll(textLines[segment_count]));
                    globalAudio.MenuSelect();
                    DO_TEXT_SCROLL = true;
                }

                else if (segment_count >= segment_count_total && btn_attack_one_active || segment_count >= segment_count_total && btn_reject_active)
                {
                    // Closing plays the pause sound rather than the select sound.
                    HideDialogue();
                    globalAudio.MenuPause();
                    DO_TEXT_SCROLL = false;
                }
            }
            else if (DO_TEXT_SCROLL && segment_count <= segment_count_total)
            {

                //Check to release dialogue...
                if (btn_jump_active)
                {
                    // Jump or evade clears the flag that the typing loop watches, so on its next
                    // step TextScroll exits and writes the full line.
                    DO_TEXT_SCROLL = false;
                }
                if (btn_evade_active)
                {
                    DO_TEXT_SCROLL = false;
                }
            }
        }
    }

    /// <summary>
    /// Types lineOfText one character per typeSpeed seconds of real time, so typing goes on even
    /// while Time.timeScale is 0. The loop stops one character short and then assigns the whole
    /// line, which also covers an early stop. For "Hello" it appends H, e, l and l, then sets
    /// "Hello". An empty line skips the loop.
    /// </summary>
    IEnumerator TextScroll(string lineOfText)
    {
        int letter = 0;
        dialogue_data.text = string.Empty;

        DO_TEXT_SCROLL = true;

        while (DO_TEXT_SCROLL && letter < lineOfText.Length - 1)
        {
            dialogue_data.text += lineOfText[letter];
            letter += 1;
            yield return new WaitForSecondsRealtime(typeSpeed);
        }

        dialogue_data.text = lineOfText;
        DO_TEXT_SCROLL = false;
    }


    //DIALOGUE FUNCTIONS
    //-------------------------------------------------
    public void DisplayDialogue(string dialogue)
    {
        // Each key is a separate exact, case-sensitive if, not an else chain. A key that matches
        // none leaves the previous textLines, title and total in place.
        dialogue_context = dialogue;

        #region Dialogue Contexts
        if (dialogue == "seduce")
        {
            name_data.text = "Mind Seduce";
            // Split('\n') keeps any '\r' at the ends of lines, and a trailing newline adds an
            // empty last line that counts as a segment.
            textLines = text_ug_seduce.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "mind_time")
        {
            name_data.text = "Mind Time";
            textLines = text_ug_mind_time.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "nightmare")
        {
            name_data.text = "Nightmare";
            textLines = text_ug_nightmare.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "cage")
        {
            name_data.text = "Mind Cage";
            textLines = text_ug_cage.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "fatty")
        {
            name_data.text = "Fatty Cut";
            textLines = text_ug_fatty.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "dutch")
        {
            name_data.text = "Double Dutch";
            textLines = text_ug_dutch.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "skipping")
        {
            name_data.text = "Skipping Rope";
            textLines = text_ug_skipping.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "mantis")
        {
            name_data.text = "Triple Mantis";
            textLines = text_ug_mantis.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        // From here down to "cutscene _01", every key reads text_invest, so these keys differ only
        // in the title shown.
        if (dialogue == "fence_warning")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "picture_bonella")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "neon_heart_saliva")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "neon_heart_saliva_2")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "spirit_conduit")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "bordered_window")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "data_pad")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "save_doc")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "huru_office_window")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Ivestigation_pod")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Ivestigation_hurus_door")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Ivestigation_journal")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "MrBotBot_neutral")
        {
            name_data.text = "Mr. Botbot";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "MrBotBot_friendly")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "MrBotBot_hostile")
        {
            name_data.text = "Mr. BotBot";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "MrBotBot_forgive")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "MrBotBot_wait")
        {
            name_data.text = "Mr. BotBot";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Enter_Terrik")
        {
            name_data.text = "Huru";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Sal_friendly")
        {
            name_data.text = "Sal";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "where_is_neon_heart")
        {
            name_data.text = "Conversation to: 'MN'";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Huru_Is_Back")
        {
            name_data.text = "Email to: 'MN', Subject: Huru's return";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Huru_Emoting_tutorial")
        {
            name_data.text = "Email to: 'Huru', From: anonymous";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        //CUTSCENE
        if (dialogue == "cutscene _noirblanc_gangster")
        {
            // Cutscene keys have a space before their suffix, so callers must pass them exactly as
            // written.
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        //CUTSCENE
        if (dialogue == "Enter_Huru")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        //CUTSCENE
        if (dialogue == "cutscene _emote")
        {
            name_data.text = "";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        //CUTSCENE
        if (dialogue == "cutscene _01")
        {
            // The only cutscene key with its own asset, text_cut_01.
            name_data.text = "???";
            textLines = text_cut_01.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        #endregion

        // The box opens only when it is closed. If it is already up, the new lines and title
        // replace the old ones, but segment_count and any typing in progress carry on.
        if (!DIALOGUE_DISPLAY)
        {
            // Cancels a DectivateDialogue still pending from a recent HideDialogue, which would
            // otherwise deactivate the panel a second after it reopened.
            CancelInvoke("DectivateDialogue");
            ParentObj.SetActive(true);
            diaAnim.SetBool("do_dialogue", true);

                // segment_count is 0 here on first use and after every HideDialogue, so the first
                // line is typed.
                StartCoroutine(TextScroll(textLines[segment_count]));
                DO_TEXT_SCROLL = true;

            DIALOGUE_DISPLAY = true;
        }
    }

    /// <summary>
    /// Acts only while the box is open, so repeated calls do nothing. It clears the text and the
    /// line index at once and points the camera back at the player's tag. It leaves the panel
    /// active so the close animation can play, and the delayed DectivateDialogue deactivates it.
    /// </summary>
    public void HideDialogue()
    {
        if (DIALOGUE_DISPLAY)
        {
            diaAnim.SetBool("do_dialogue", false);
            segment_count = 0;
            dialogue_data.text = string.Empty;

            CamFollowPlayer.ChangeTarget(player.GetComponent<Player>().tag);
            CamFollowPlayer.DO_CAM_ZOOM_ITEM = false; //Resets back to normal position...
            CamFollowPlayer.DO_CAM_RESET = true; //Resets back to normal position...

            // Invoked by the method's name as a string, as is the CancelInvoke in DisplayDialogue,
            // so renaming DectivateDialogue quietly breaks both.
            Invoke("DectivateDialogue", 1f);
            DIALOGUE_DISPLAY = false;
        }
    }

    /// <summary>
    /// Gives control back to the player unless the shop controller holds it, clears
    /// segment_count_total and hides the panel. It runs one second after HideDialogue unless
    /// DisplayDialogue cancels it first.
    /// </summary>
    public void DectivateDialogue()
    {
        if (!GlobalVars.SHOP_CONTROLLER)
        {
            GlobalVars.PLAYER_CONTROLLER = true;
        }

        segment_count_total = 0;
        ParentObj.SetActive(false);
    }
}
