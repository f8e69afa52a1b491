/*
 * Shows the tutorial and inventory description box, which pages through the lines of a TextAsset
 * chosen by a context key. DisplayDialogue sets the title and lines, keeps the page index in range
 * and opens the panel. Update writes the current line in full every frame and pages on button
 * flags read from the Player component rather than from Input. DO_TEXT_SCROLL works as a hold
 * here: attack does nothing until a jump or evade press clears it. HideDialogue plays the close
 * animation and resets the camera unless the main DialogueBox is up, and DectivateDialogue hides
 * the panel three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//This handles showing and hiding the dialogue box
public class TutorialBox : MonoBehaviour
{
    /// <summary>
    /// Static and read by DialogueBox, whose Update closes this box whenever both are displayed.
    /// </summary>
    public static bool DIALOGUE_DISPLAY = false;

    /// <summary>
    /// Set by DisplayDialogue and by each advance. While it is true, attack presses are ignored
    /// until a jump or evade press clears it.
    /// </summary>
    bool DO_TEXT_SCROLL = false;

    string name_title;

    /// <summary>
    /// Index of the line shown. It is kept across DisplayDialogue calls and reset there only when
    /// it is past the new last line.
    /// </summary>
    public int segment_count = 0;
    /// <summary>
    /// Last valid index, textLines.Length - 1. Unlike in DialogueBox, it is not cleared when the
    /// panel is deactivated.
    /// </summary>
    public int segment_count_total;
    /// <summary>
    /// Frame counter that cycles from 0 to 13 while DO_TEXT_SCROLL is set.
    /// </summary>
    int scroll_text_timer = 0;
    private int scroll_text_timer_total = 14;
    /// <summary>
    /// Seconds of real time per letter in TextScroll, slower than the 0.01 used by the main box.
    /// </summary>
    private float typeSpeed = 0.03f;
    private int currentLine = 0;

    //Properties
    [SerializeField] public TextAsset text_inv_seduce;
    [SerializeField] public TextAsset text_inv_probe;
    [SerializeField] public TextAsset text_inv_mind_time;
    [SerializeField] public TextAsset text_inv_nightmare;
    [SerializeField] public TextAsset text_inv_cage;
    [SerializeField] public TextAsset text_inv_fatty;
    [SerializeField] public TextAsset text_inv_dutch;
    [SerializeField] public TextAsset text_inv_skipping;
    [SerializeField] public TextAsset text_inv_mantis;
    [SerializeField] public TextAsset text_inv_coins;
    [SerializeField] public TextAsset text_inv_card;
    [SerializeField] public TextAsset text_inv_vip;
    [SerializeField] public TextAsset text_inv_pick_up_obj;
    [SerializeField] public TextAsset text_exit;
    /// <summary>
    /// Hidden from the Inspector and not assigned here, yet every tutorial and loot key reads it,
    /// so a caller has to assign it before calling DisplayDialogue with one of them.
    /// </summary>
    [HideInInspector] public TextAsset text_invest;
    [SerializeField] public string[] textLines;
    [HideInInspector] public Animator diaAnim;
    [HideInInspector] TMP_Text m_textMeshPro;
    [HideInInspector] string x_btn;
    [SerializeField] public GameObject ParentObj;
    GameObject player;
    [SerializeField] GlobalAudio globalAudio;

    [SerializeField]
    public Text name_data;
    [SerializeField]
    TextMeshProUGUI dialogue_data;


    //INITIALIZE
    //-------------------------------------------------
    // Start is called before the first frame update
    void Start()
    {
        // There is no Awake here. The player is found by the "player" tag because Update and
        // HideDialogue read its Player component.
        m_textMeshPro = GetComponent<TMP_Text>();
        ParentObj.SetActive(false);
        diaAnim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("player");
    }

    // Update is called once per frame
    void Update()
    {
        if (DO_TEXT_SCROLL)
        {
            //Scroll timer
            scroll_text_timer += 1;

            if (scroll_text_timer >= scroll_text_timer_total)
            {
                scroll_text_timer = 0;
            }
        }

        //If dialogue is active...
        if (DIALOGUE_DISPLAY)
        {
            // Writes the whole current line every frame, so a line appears at once. The reset in
            // DisplayDialogue keeps this index within the loaded lines.
            dialogue_data.text = textLines[segment_count];

            if (!DO_TEXT_SCROLL)
            {

                //Check to advance dialogue...
                if (segment_count < segment_count_total && player.GetComponent<Player>().btn_attack_one_active)
                {
                    // The attack, jump and evade flags come from the Player component, looked up
                    // with GetComponent on each check.
                    segment_count += 1;

                    Debug.Log("some text segment: " + segment_count);
                    globalAudio.MenuSelect();
                    DO_TEXT_SCROLL = true;
                }

                // On the last line, attack closes the box and plays the pause sound.
                if (segment_count >= segment_count_total && player.GetComponent<Player>().btn_attack_one_active)
                {
                    HideDialogue();
                    globalAudio.MenuPause();
                    DO_TEXT_SCROLL = false;
                }
            }
            else if (DO_TEXT_SCROLL && segment_count < segment_count_total)
            {

                //Check to release dialogue...
                if (player.GetComponent<Player>().btn_jump_active || player.GetComponent<Player>().btn_evade_active)
                {
                    // Jump or evade releases the hold, but only while segment_count is below
                    // segment_count_total.
                    DO_TEXT_SCROLL = false;
                }
            }
        }
    }

    /// <summary>
    /// Types lineOfText one letter per typeSpeed seconds of real time, stops early if
    /// DO_TEXT_SCROLL is cleared, then writes the whole line. For "Hi!" it appends H and i, then
    /// sets "Hi!".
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
        #region Dialogue Contexts
        // Keys are exact, case-sensitive and tested as separate ifs. The keys cage, fatty, dutch,
        // skipping and mantis have the same names as DialogueBox keys but load this box's text_inv
        // assets. An unknown key keeps the previous lines and title.
        if (dialogue == "probe_inventory")
        {
            name_data.text = "Mind Probe";
            // A three-line asset split on '\n' gives a Length of 3 and a total of 2. A trailing
            // newline adds an empty last page.
            textLines = text_inv_probe.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "seduce_inventory")
        {
            name_data.text = "Mind Seduce";
            textLines = text_inv_seduce.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "mTime_inventory")
        {
            name_data.text = "Mind Time";
            textLines = text_inv_mind_time.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "nightmare_inventory")
        {
            name_data.text = "Nightmare";
            textLines = text_inv_nightmare.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "cage")
        {
            name_data.text = "Mind Cage";
            textLines = text_inv_cage.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "fatty")
        {
            name_data.text = "Fatty Cut";
            textLines = text_inv_fatty.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "dutch")
        {
            name_data.text = "Double Dutch";
            textLines = text_inv_dutch.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "skipping")
        {
            name_data.text = "Skipping Rope";
            textLines = text_inv_skipping.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "mantis")
        {
            name_data.text = "Triple Mantis";
            textLines = text_inv_mantis.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "coins")
        {
            name_data.text = "Data Coins";
            textLines = text_inv_coins.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "card")
        {
            name_data.text = "Laser Card";
            textLines = text_inv_card.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "vip")
        {
            name_data.text = "VIP Data Card";
            textLines = text_inv_vip.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "pick_up_object")
        {
            name_data.text = "Picking up objects";
            textLines = text_inv_pick_up_obj.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "exit_warning")
        {
            name_data.text = "Return to Title";
            textLines = text_exit.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        // From here to the end of the region, every key reads text_invest and differs only in its
        // title.
        if (dialogue == "Ivestigation_tutorial")
        {
            name_data.text = "Ivestigating";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "attacking_tutorial")
        {
            name_data.text = "Attacking";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "evade_tutorial")
        {
            name_data.text = "Evading";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "healing_tutorial")
        {
            name_data.text = "Bio Capsules";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "plug_in_tutorial")
        {
            name_data.text = "Jacking In";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "Emote_tutorial")
        {
            name_data.text = "Emote";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "emote_to_botbot")
        {
            name_data.text = "Emote";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "wall_jump_tutorial")
        {
            name_data.text = "Wall Bounding";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "cover_tutorial")
        {
            name_data.text = "Take Cover";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "door_tutorial")
        {
            name_data.text = "Enter Front Doors";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }


        if (dialogue == "loot_standard_hunter")
        {
            name_data.text = "Standard Hunter Garb";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }

        if (dialogue == "loot_detective_coat")
        {
            name_data.text = "Detective Trench Coat";
            textLines = text_invest.text.Split('\n');
            segment_count_total = textLines.Length - 1;
        }
        #endregion
        // Resets the page only when it would index past the new lines. At index 4 with a new total
        // of 2 it becomes 0, but at index 1 it stays on the second line of the new text.
        if (segment_count > segment_count_total)
        {
            segment_count = 0;
        }
        // If the box is already up, only the title and lines set above change.
        if (!DIALOGUE_DISPLAY)
        {
            // Drops a DectivateDialogue still pending from a HideDialogue in the last three
            // seconds, which would otherwise hide the reopened panel.
            CancelInvoke("DectivateDialogue");
            ParentObj.SetActive(true);
            diaAnim.SetBool("do_dialogue", true);

            // The box opens in the hold state, so attack presses are ignored until a jump or evade
            // press clears it.
            DO_TEXT_SCROLL = true;
            DIALOGUE_DISPLAY = true;
        }
    }

    /// <summary>
    /// Acts only while the box is open. It resets the page to 0 and clears the text at once, and
    /// leaves the panel active for the close animation.
    /// </summary>
    public void HideDialogue()
    {
        if (DIALOGUE_DISPLAY)
        {
            diaAnim.SetBool("do_dialogue", false);
            segment_count = 0;
            dialogue_data.text = string.Empty;

            // Skipping the camera reset while the main DialogueBox is displayed means that closing
            // this box from DialogueBox's Update leaves that dialogue's camera alone.
            if (!DialogueBox.DIALOGUE_DISPLAY)
            {
                CamFollowPlayer.ChangeTarget(player.GetComponent<Player>().tag);
                CamFollowPlayer.DO_CAM_ZOOM_ITEM = false; //Resets back to normal position...
                CamFollowPlayer.DO_CAM_RESET = true; //Resets back to normal position...
            }

            // Three seconds before the panel is deactivated. It is invoked by name like the
            // CancelInvoke in DisplayDialogue, so renaming DectivateDialogue breaks both.
            Invoke("DectivateDialogue", 3f);
            DIALOGUE_DISPLAY = false;
        }
    }

    /// <summary>
    /// Only hides the panel. Unlike the DialogueBox version, it neither gives control back to the
    /// player nor clears segment_count_total.
    /// </summary>
    public void DectivateDialogue()
    {
        ParentObj.SetActive(false);
    }
}
