/*
 * Drives one NPC's side of a branching conversation: each frame, while the shared dialogue box is
 * showing, it reads the box's context string and segment index and, on the first frame of each new
 * segment, plays the matching voice clip and NPC and player gestures. The private DO_AUDIO_ONCE
 * flag flips at every step, so each segment's actions fire once even though Update keeps checking
 * the same segment. Every sequence ends the same way: it hides the dialogue, spawns a white screen
 * flash and, after DELAYED_QUESTIONS seconds, activates one of four question panels through a
 * name-based Invoke. Some answers also change the NPC's mood flags, the global virtue value and a
 * one-time clue flag with a HUD icon. When the dialogue box is closed, it drops both animators'
 * layer 1 weight to zero, clears the flag and stops the voice channel.
 */
using UnityEngine;

/// <summary>
/// Expects an Animator on the same GameObject, an object tagged "player" that carries a Player, a
/// camera tagged "MainCamera" that carries GlobalAudio, and an object tagged "SecondaryCamera" to
/// act as the HUD parent.
/// </summary>
public class NPC_sal : MonoBehaviour
{

    [Header("REFERENCES")]
    [HideInInspector]
    public Animator anim;

    [Header("Prefab Objects")]
    [SerializeField]
    public GameObject noteWorthyIcon;

    [SerializeField]
    private GameObject whiteScreenAnimOBJ;

    [HideInInspector]
    private GameObject cam;

    [HideInInspector]
    private GameObject screenHUD;


    [SerializeField]
    public NPC npc;

    [HideInInspector]
    public GameObject playerObj;

    /// <summary>
    /// Taken from playerObj in Awake. Its playerAnim receives the player's gestures and is reset to
    /// layer 1 weight 0 whenever the dialogue closes.
    /// </summary>
    [HideInInspector]
    public Player player;

    [Header("DELAY QUESTIONS popup")]
    [Header("Note: too fast can cause glitch, 1f is recommended")]
    [SerializeField]
    private float DELAYED_QUESTIONS;//1f

    [Header("TEXT DIALOGUE & DIALOGUE AUDIO")]
    [SerializeField]
    private DialogueBox dialogueBox;

    [Header("TEXT DIALOGUE QUESTIONS")]
    [SerializeField]
    private GameObject questions_01;

    [SerializeField]
    private GameObject questions_02;

    [SerializeField]
    private GameObject questions_03;

    [SerializeField]
    private GameObject questions_04;

    [SerializeField]
    private GameObject questions_05;

    [SerializeField]
    private GameObject questions_06;


    //8.22.21
    bool DO_AUDIO_ONCE = false;


    /// <summary>
    /// The single voice channel. Each step assigns a new clip and calls Play, which cuts off any
    /// clip still playing, and Update stops it on every frame while the dialogue is closed.
    /// </summary>
    [SerializeField] public AudioSource channel_00;
    [SerializeField] public AudioClip npc_neutral_talk_00;
    [SerializeField] public AudioClip npc_neutral_talk_01;
    [SerializeField] public AudioClip npc_neutral_talk_02;
    [SerializeField] public AudioClip npc_neutral_talk_03;
    [SerializeField] public AudioClip npc_apology_talk_01;

    [SerializeField] public AudioClip npc_hostile_talk_A_01;
    [SerializeField] public AudioClip npc_hostile_talk_B_01;

    /// <summary>
    /// npc_answr_q_A_00 is shared by the "Sal_friendly" context and the first answer to question A;
    /// A_01 to A_04 belong to the other question A answers.
    /// </summary>
    [SerializeField] public AudioClip npc_answr_q_A_00;
    [SerializeField] public AudioClip npc_answr_q_A_01;
    [SerializeField] public AudioClip npc_answr_q_A_02;
    [SerializeField] public AudioClip npc_answr_q_A_03;
    [SerializeField] public AudioClip npc_answr_q_A_04;

    /// <summary>
    /// These seven clips are played in order by both "Sal_answer_q_b_one" and "Sal_answer_q_c_one".
    /// </summary>
    [SerializeField] public AudioClip npc_answr_q_B_01;
    [SerializeField] public AudioClip npc_answr_q_B_02;
    [SerializeField] public AudioClip npc_answr_q_B_03;
    [SerializeField] public AudioClip npc_answr_q_B_04;
    [SerializeField] public AudioClip npc_answr_q_B_05;
    [SerializeField] public AudioClip npc_answr_q_B_06;
    [SerializeField] public AudioClip npc_answr_q_B_07;

    /// <summary>
    /// Played in order by both "Sal_answer_q_b_two" and "Sal_answer_q_c_two".
    /// </summary>
    [SerializeField] public AudioClip npc_answr_q_B_2_01;
    [SerializeField] public AudioClip npc_answr_q_B_2_02;
    [SerializeField] public AudioClip npc_answr_q_B_2_03;

    [SerializeField] public AudioClip npc_answr_q_C_1_01;
    [SerializeField] public AudioClip npc_answr_q_C_1_02;
    [SerializeField] public AudioClip npc_answr_q_C_1_03;
    [SerializeField] public AudioClip npc_answr_q_C_1_04;
    [SerializeField] public AudioClip npc_answr_q_C_1_05;
    [SerializeField] public AudioClip npc_answr_q_C_1_06;
    [SerializeField] public AudioClip npc_answr_q_C_1_07;

    [SerializeField] public AudioClip npc_answr_q_C_2_01;
    [SerializeField] public AudioClip npc_answr_q_C_2_02;
    [SerializeField] public AudioClip npc_answr_q_C_2_03;

    /// <summary>
    /// The only clip of "Sal_answer_q_c_three".
    /// </summary>
    [SerializeField] public AudioClip npc_answr_q_C_3_01;

    // Start is called before the first frame update
    void Start()
    {
        // Awake runs before Start, so by the time anim is set, the player and camera references
        // are already filled.
        anim = GetComponent<Animator>();
    }

    void Awake()
    {
        // The tag is lowercase "player". FindGameObjectWithTag returns null when no object has the
        // tag, and the GetComponent call on the next line would then throw a
        // NullReferenceException.
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();

        // Both lookups run once, so cameras swapped or created after Awake are not picked up.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
    }


    // Update is called once per frame
    //NPC Anim IDLE flag: inactive, Anim_tag_T

    void Update()
    {

        // DO_AUDIO_ONCE must match the parity of segment_count: even segments need false and odd
        // segments need true, and each step flips it. For example, at segment 0 with the flag
        // false, the first step fires and sets it true, so on the next frames the same segment no
        // longer matches. When the box moves to segment 1, the flag is already true, so that step
        // fires and sets it false again. The context branches are separate ifs, but only one can
        // match the context string on a given frame.
        if (DialogueBox.DIALOGUE_DISPLAY)
        {

            //Sal Text Responses Section
            if (dialogueBox.dialogue_context == "Sal_neutral")
            {
                //8.22.21
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    // The speaker label is rewritten at each step rather than once per
                    // conversation.
                    dialogueBox.name_data.text = "Sal";

                    // Assigning the clip and then calling Play restarts the channel from the start
                    // of the new clip.
                    channel_00.clip = npc_neutral_talk_00;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    // Layer 1 is raised to full weight so the gesture played there is visible over
                    // the base layer. The weight stays at 1 until resetAduioDialogue runs when the
                    // dialogue closes.
                    anim.Play("NPC_gesture_00");


                    DO_AUDIO_ONCE = true;
                }
                //8.22.21
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_neutral_talk_01;
                    channel_00.Play();

                    //8.22.21
                    player.playerAnim.SetLayerWeight(1, 1);
                    // Player gestures go through the Player's own animator, with its layer 1
                    // raised in the same way as the NPC's.
                    player.playerAnim.Play("stock_hands_on_hips");


                    DO_AUDIO_ONCE = false;
                }
                //8.22.21
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_neutral_talk_02;
                    channel_00.Play();

                    //8.22.21
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive"))
                    {
                        // This gesture is started only when base layer 0 is in a state tagged
                        // "inactive", so it won't cut into an animation that is still running
                        // there. The clip plays either way.
                        anim.SetLayerWeight(1, 1);
                        anim.Play("NPC_gesture_01");
                    }

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    // The closing step of the neutral opening hides the box, flashes and schedules
                    // question panel A. Setting the flag false at odd segment 3 breaks the parity
                    // match, so this step does not repeat on the following frames.
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    // Invoke looks the method up by its name string, so renaming QuestionsA or the
                    // other panel methods requires changing these strings too.
                    Invoke("QuestionsA", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }

            }


            //Sal Answer Section
            // Sal_friendly – q_A_00 – response chain
            if (dialogueBox.dialogue_context == "Sal_friendly")
            {
                // A two-step sequence: one spoken line with gestures, then the shared closing step
                // that leads to question panel B.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_A_00;
                    channel_00.Play();

                    //8.22.21
                    player.playerAnim.Play("stock_hands_on_hips");
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_04");


                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }
            }

            // Sal_forgive – loops to question "B"  interaction set
            if (dialogueBox.dialogue_context == "Sal_forgive")
            {

                // Same two-step shape as "Sal_friendly", using the apology clip, and it also
                // returns to question panel B.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_apology_talk_01;
                    channel_00.Play();

                    //8.22.21
                    player.playerAnim.Play("stock_hands_on_hips");
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_03");


                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }
            }

            // Sal_hostile – Jump to question "D" responses's
            if (dialogueBox.dialogue_context == "Sal_hostile")
            {
                //9.22.21
                if (GlobalVars.EMOTE_DISRESPECT == true &&
                    !player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2") &&
                    !player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4"))
                {

                    // The enclosing condition chooses clip A when GlobalVars.EMOTE_DISRESPECT is
                    // set and the player's base layer is in neither "emote_disrespect_2" nor
                    // "emote_disrespect_4"; otherwise the else branch plays clip B. The condition
                    // is re-read every frame, but both branches have the same segment steps and
                    // flag handling, so a switch between frames still ends at question panel D.
                    if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                    {
                        dialogueBox.name_data.text = "Sal";

                        channel_00.clip = npc_hostile_talk_A_01;
                        channel_00.Play();

                        //8.22.21
                        player.playerAnim.SetLayerWeight(1, 1);
                        player.playerAnim.Play("investigate_03");
                        anim.SetLayerWeight(1, 1);
                        anim.Play("NPC_gesture_03");

                        DO_AUDIO_ONCE = true;
                    }
                    if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                    {
                        dialogueBox.HideDialogue();

                        doWhiteFlash();

                        Invoke("QuestionsD", DELAYED_QUESTIONS);

                        DO_AUDIO_ONCE = false;
                    }

                }
                else
                {

                    // Fallback hostile line, the same as the branch above except for the clip.
                    if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                    {
                        dialogueBox.name_data.text = "Sal";

                        channel_00.clip = npc_hostile_talk_B_01;
                        channel_00.Play();

                        //8.22.21
                        player.playerAnim.SetLayerWeight(1, 1);
                        player.playerAnim.Play("investigate_03");
                        anim.SetLayerWeight(1, 1);
                        anim.Play("NPC_gesture_03");

                        DO_AUDIO_ONCE = true;
                    }
                    if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                    {
                        dialogueBox.HideDialogue();

                        doWhiteFlash();

                        Invoke("QuestionsD", DELAYED_QUESTIONS);

                        DO_AUDIO_ONCE = false;
                    }

                }

            }

            // Sal_wait – Jump to question "B" responses's
            if (dialogueBox.dialogue_context == "Sal_wait")
            {
                // No clip is assigned or played here; the step only sets the label and a player
                // gesture before the closing step leads to question panel B.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("investigate_03");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }

            }


            ////NPC Responses to Player Input Section

            if (dialogueBox.dialogue_context == "Sal_answer_q_a_one")
            {
                // The first answer to question A reuses the clip from "Sal_friendly" with a
                // different gesture and returns to question panel B.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_A_00;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_03");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }
            }

            // The second answer to question A has one spoken step followed by a return to question
            // panel B.
            if (dialogueBox.dialogue_context == "Sal_answer_q_a_two")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_A_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_04");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }
            }

            if (dialogueBox.dialogue_context == "Sal_answer_q_a_three")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_A_02;
                    channel_00.Play();

                    // This answer leaves the NPC hostile by setting the hostile flag and clearing
                    // the neutral one. The friendly flag is not touched here.
                    npc.MOOD_STATE_HOSTILE = true;
                    npc.MOOD_STATE_NEUTRAL = false;

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;
                }
            }

            // A three-step sequence: a reaction with mood and virtue changes, a second line that
            // can award the clue, and a closing step that leads to question panel C rather than B.
            if (dialogueBox.dialogue_context == "Sal_answer_q_a_four")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_A_03;
                    channel_00.Play();

                    // All three mood flags are set explicitly, so friendly is the only one left
                    // true.
                    npc.MOOD_STATE_FRIENDLY = true;
                    npc.MOOD_STATE_HOSTILE = false;
                    npc.MOOD_STATE_NEUTRAL = false;

                    // The virtue value is assigned, not added to, so any earlier value is replaced
                    // by -10.
                    GlobalVars.VIRTUE = -10;

                    // The cue is played through the GlobalAudio component on the main camera.
                    cam.GetComponent<GlobalAudio>().BadMoveSound();


                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_02");

                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("investigate_03");


                    DO_AUDIO_ONCE = true;
                }
                // This middle step flashes the screen without hiding the dialogue and without
                // scheduling a panel. The flag goes back to false so that even segment 2 can fire
                // next.
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";
                    channel_00.clip = npc_answr_q_A_04;
                    channel_00.Play();

                    doWhiteFlash();

                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("investigate_02");

                    //new37 check if clue has been read
                    if (GameManager.CLUE_NLCO_HQ_02 == false)
                    {
                        //Post an icon/notification to the screen HUD
                        GameObject worth_note = Instantiate(noteWorthyIcon,
                               new Vector3((screenHUD.transform.position.x - 4.4f), screenHUD.transform.position.y + 2.5f, 0),
                               Quaternion.Euler(new Vector3(0, 0, (screenHUD.transform.position.z))));

                        // Passing true keeps the world placement worked out at Instantiate. The
                        // icon sits 4.4 left of and 2.5 above the HUD object at z 0, and its z
                        // rotation takes the HUD's z position: a HUD at (10, 5, -10) gives an icon
                        // at (5.6, 7.5, 0) turned -10 degrees.
                        worth_note.transform.SetParent(screenHUD.transform, true);

                        cam.GetComponent<GlobalAudio>().Event_clue();

                        // Setting the shared clue flag stops later passes through this step from
                        // spawning another icon or replaying the clue sound.
                        GameManager.CLUE_NLCO_HQ_02 = true;
                    }

                    DO_AUDIO_ONCE = false;

                }

                // Because the closing step falls on even segment 2, it expects the flag false and
                // leaves it true. The parity still mismatches afterwards, so the step does not
                // fire again.
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsC", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = true;

                }


            }
            //
            if (dialogueBox.dialogue_context == "Sal_answer_q_b_one")
            {
                // An eight-step monologue: segments 0 to 6 each play the next B clip, and odd
                // segment 7 closes back to question panel B.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_00");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_02;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_03;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    // From this step on, Play is called without raising layer 1 again. It relies
                    // on the weight of 1 set at segment 0 or 1, which lasts until the dialogue
                    // closes.
                    channel_00.clip = npc_answr_q_B_04;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_03");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_05;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_03");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_06;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_07;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";
                    // Setting the label just before hiding the box only matters if the label is
                    // shown again before another step rewrites it.
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }

            // Four steps using the B_2 clips, closing at odd segment 3 back to question panel B.
            if (dialogueBox.dialogue_context == "Sal_answer_q_b_two")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_02;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = false;

                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_03;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;

                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }

            // Replays the same clips and gestures as "Sal_answer_q_b_one", segment for segment,
            // but the closing step schedules question panel C.
            if (dialogueBox.dialogue_context == "Sal_answer_q_c_one")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_00");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_02;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_03;
                    channel_00.Play();

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_04;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_03");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_05;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_03");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_06;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_07;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsC", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }

            // Mirrors "Sal_answer_q_b_two" with the B_2 clips, but closes to question panel C.
            if (dialogueBox.dialogue_context == "Sal_answer_q_c_two")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_02;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_02");

                    DO_AUDIO_ONCE = false;

                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_B_2_03;
                    channel_00.Play();

                    //8.22.21
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;

                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsC", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }
            // One spoken step with the C_3 clip, then a return to question panel C.
            if (dialogueBox.dialogue_context == "Sal_answer_q_c_three")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    channel_00.clip = npc_answr_q_C_3_01;
                    channel_00.Play();

                    //8.22.21
                    anim.SetLayerWeight(1, 1);
                    anim.Play("NPC_gesture_01");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Sal";
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsC", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }

            // Like "Sal_wait", no clip is played, only a player gesture. The closing step leads to
            // question panel B, not D.
            if (dialogueBox.dialogue_context == "Sal_answer_q_d_two")
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Sal";

                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("investigate_03");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {

                    dialogueBox.name_data.text = "Sal";
                    dialogueBox.HideDialogue();

                    doWhiteFlash();

                    Invoke("QuestionsB", DELAYED_QUESTIONS);

                    DO_AUDIO_ONCE = false;

                }
            }
        }

        else
        {
            // This branch runs on every frame while the dialogue is closed, so the layer reset and
            // flag clear are repeated, not done once.
            resetAduioDialogue();

            // Stopping the channel here silences any voice line still playing the moment the box
            // closes.
            channel_00.Stop();
        }

    }

    /// <summary>
    /// Each of these four methods is reached only through Invoke after a closing flash, and each
    /// activates one panel object; none of them deactivates a panel.
    /// </summary>
    void QuestionsA()
    {
        questions_01.SetActive(true);
    }

    void QuestionsB()
    {
        questions_02.SetActive(true);
    }

    void QuestionsC()
    {
        questions_03.SetActive(true);
    }
    void QuestionsD()
    {
        questions_04.SetActive(true);
    }

    /// <summary>
    /// For example, a camera at (0, 0, -10) gives a flash at (-3, 2, 0): the Vector2 becomes a
    /// Vector3 with z 0, and the rotation is the identity.
    /// </summary>
    void doWhiteFlash()
    {
        //screen wash overlay, placed relative to the camera
        GameObject blnkReactionInst = Instantiate(whiteScreenAnimOBJ,
                              new Vector2((cam.transform.position.x - 3f), (cam.transform.position.y + 2)),
                              Quaternion.Euler(new Vector3(0, 0, (0f))));

        // Each flash also triggers the GlobalAudio pause sound on the main camera.
        cam.GetComponent<GlobalAudio>().MenuPause();

    }
    //mid-gme exception clean-up
    void resetAduioDialogue()
    {
        // Drops NPC layer 1 and player layer 1 back to weight 0, so gestures raised during the
        // talk stop showing once the dialogue closes.
        anim.SetLayerWeight(1, 0f);
        // Both animators are reset, so playerAnim must already be available whenever the dialogue
        // is closed, including on the first frames before any conversation.
        player.playerAnim.SetLayerWeight(1, 0f);

        // With the flag back at false, the next conversation's segment 0 step matches on its first
        // frame.
        DO_AUDIO_ONCE = false;
    }
}
