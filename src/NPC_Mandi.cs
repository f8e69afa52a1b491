/*
 * Runs a scripted, voiced conversation with the character Mandi by polling the shared dialogue box
 * on every frame. For each pair of context string and segment index, Update runs a step once: it
 * sets the speaker label, plays one clip on channel_00, starts animator states on the player and
 * on Mandi, and moves the follow camera. When a context runs out of lines, it hides the box,
 * spawns a white flash and, after DELAYED_QUESTIONS seconds, activates one of the question panel
 * objects. Two private flags carry state between frames: DO_AUDIO_ONCE tracks segment parity so
 * each segment fires once, and PLAYER_EMOTE_WAS_GROSS latches which hostile branch was taken. Both
 * flags are cleared whenever the box is not displayed.
 */
using TMPro;
using UnityEngine;

public class NPC_Mandi : MonoBehaviour
{
    [Header("REFERENCES")]
    [Header("Prefab Objects")]
    [SerializeField] public GameObject noteWorthyIcon;
    /// <summary>
    /// Prefab cloned by doWhiteFlash each time a context hands over to a question panel; a new
    /// instance is created on every call and this script keeps no reference to it.
    /// </summary>
    [SerializeField] GameObject whiteScreenAnimOBJ;
    /// <summary>
    /// Found by the MainCamera tag in Awake. doWhiteFlash positions the flash from its transform
    /// and calls the GlobalAudio component on it, so that object must carry GlobalAudio.
    /// </summary>
    [HideInInspector] GameObject cam;
    [HideInInspector] GameObject screenHUD;

    [Header("NPC chracter to animate or manipulate")]
    [SerializeField] public GameObject parent;
    /// <summary>
    /// Update writes KILL_CINEMA_CAM and VENDOR_TYPE on this component; VENDOR_TYPE is set to false
    /// in every context that ends the conversation.
    /// </summary>
    [SerializeField] public NPC npc;
    [HideInInspector] public GameObject playerObj;
    /// <summary>
    /// Filled in Awake from the player-tagged object; its playerAnim is the animator whose layer 1
    /// carries the stock poses played during the talk.
    /// </summary>
    [HideInInspector] public Player player;

    [Header("DELAY QUESTIONS popup")]
    [Header("Note: too fast can cause glitch, 1f is recommended")]
    [SerializeField] float DELAYED_QUESTIONS;

    [Header("TEXT DIALOGUE & DIALOGUE AUDIO")]
    [SerializeField] DialogueBox dialogueBox;

    [Header("TEXT DIALOGUE QUESTIONS")]
    [SerializeField] GameObject questions_A; 
    [SerializeField] GameObject questions_B; 
    [SerializeField] GameObject questions_B_2;
    [SerializeField] GameObject questions_C;
    [SerializeField] GameObject questions_04;
    [SerializeField] GameObject questions_05;
    [SerializeField] GameObject questions_06;

    /// <summary>
    /// Parity guard: it must be false when an even segment is due and true when an odd one is due.
    /// Each segment block flips it after running, so a block fires on the first frame its segment
    /// is reached and is skipped on the following frames of that same segment.
    /// </summary>
    bool DO_AUDIO_ONCE;
    /// <summary>
    /// Latch for the hostile context: once set, the rude-gesture branch keeps running even after
    /// the player's disrespect animation has ended, and the plain branch is shut out.
    /// </summary>
    bool PLAYER_EMOTE_WAS_GROSS;

    /// <summary>
    /// Single voice channel: every line assigns its clip here and calls Play, which cuts off any
    /// line still sounding, and it is stopped outright on each frame the dialogue box is hidden.
    /// </summary>
    [SerializeField] public AudioSource channel_00;   

    [Header("QUESTIONS A")]
    [SerializeField] public AudioClip ac_friendly_oh_hello_my_dear;
    [SerializeField] public AudioClip ac_friendly_oh_thats_brilliant;
    [SerializeField] public AudioClip ac_Alright_alright;
    [SerializeField] public AudioClip Your_data_will_be_archived;
    [SerializeField] public AudioClip sigh_that_sounds_nice_but;
    [SerializeField] public AudioClip yes_usually_my_dear;
    [SerializeField] public AudioClip And_just_to_put_the_icing_on_the_cake;
    [SerializeField] public AudioClip so_consider_this_as;
    [SerializeField] public AudioClip for_an_AI;
    [SerializeField] public AudioClip yes_theres_no_AI_like_me;
    [SerializeField] public AudioClip mandis_AI_was_more_than;
    [SerializeField] public AudioClip Yes_my_neural_inhibitors_archived;
    [SerializeField] public AudioClip mandi_knew_i_read_her_mind;
    [SerializeField] public AudioClip please_save_your_data;
    [SerializeField] public AudioClip Oh_yes_my_dear;
    [SerializeField] public AudioClip Brilliant_its_nice;
    [SerializeField] public AudioClip oh_yes_do_keep_safe;
    [SerializeField] public AudioClip need_anything;
    [SerializeField] public AudioClip Oh_fluff_protograms_need_nothing;
    [SerializeField] public AudioClip well_if_you_change_your_mind;
    [SerializeField] public AudioClip keep_safe_my_dear;

    [Header("QUESTIONS B")]
    [SerializeField] public AudioClip oh_my_that_was_rude;
    [SerializeField] public AudioClip oooo_my_my_oh_dear;
    [SerializeField] public AudioClip my_heart_goes_out_for_you;
    [SerializeField] public AudioClip my_my_you_are_terrible;
    [SerializeField] public AudioClip i_always_protect_my_clients;
    [SerializeField] public AudioClip your_DNA_will_be_stored_in_archive;

    [Header("QUESTIONS C")]       
    [SerializeField] public AudioClip im_sorry_MANDI;
    [SerializeField] public AudioClip oh_thats_quite_alright;

    private void Awake()
    {
        // Tag lookups run once here. If no object tagged player exists, the GetComponent call on
        // the next line throws, so the player must already be in the scene when this component
        // awakes.
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();

        cam = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
    }

    /// <summary>
    /// Contexts are compared one after another with independent ifs. Because dialogue_context holds
    /// one string, at most one context block runs per frame, and within it segment_count selects at
    /// most one segment block.
    /// </summary>
    void Update()
    {
        if (DialogueBox.DIALOGUE_DISPLAY)
        {
            /*
             * SEGMENT 0
            */
            if (dialogueBox.dialogue_context == "friendly") //YOUR DIALOGUE STATE NAME
            {
                // Worked trace: the box opens in friendly at segment 0 with the flag false, so
                // this block plays the greeting and sets the flag true. On later frames at segment
                // 0 the false check fails and nothing replays. When segment_count reaches 1, the
                // next block sees true, runs once and sets the flag back to false.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = ac_friendly_oh_hello_my_dear; 
                    channel_00.Play();
                    // Weight 1 on layer 1 lets the stock pose play over the player's base layer;
                    // the closing contexts set it back to 0.
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_hands_on_hips");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    // Closing step of the context. The box is hidden, the flash is spawned and the
                    // question panel is scheduled in the same frame, and the flag returns to false
                    // so the next context starts on an even segment.
                    dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                    doWhiteFlash();
                    Invoke(nameof(QuestionsA), DELAYED_QUESTIONS);
                    DO_AUDIO_ONCE = false;
                }

                //END CONTEXT
            }
            /*
             * ANSWER Q A_1
            */
            if (dialogueBox.dialogue_context == "answer_q_a_1") //YOUR DIALOGUE STATE NAME
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    // Points the camera at the target named MANDI with a far shot; the player's
                    // spoken lines in other contexts switch to a close shot instead.
                    CamFollowPlayer.ChangeTarget("MANDI");
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = ac_friendly_oh_thats_brilliant;
                    channel_00.Play();
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                    doWhiteFlash();
                    Invoke(nameof(QuestionsA), DELAYED_QUESTIONS);
                    DO_AUDIO_ONCE = false;
                }
                //END CONTEXT
            }
            /*
             * ANSWER Q A_2
            */
            if (dialogueBox.dialogue_context == "answer_q_a_2") //YOUR DIALOGUE STATE NAME
            {
                // Written on every frame this context is active, outside the segment guard;
                // answer_q_a_4 and the b contexts write false instead.
                npc.KILL_CINEMA_CAM = true;

                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = ac_Alright_alright;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_hands_on_hips");

                    // Layer 1 of Mandi's animator takes the big-head appear clip and layer 3 takes
                    // the lip clip. Both weights are raised before Play so the two states run
                    // together.
                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(1, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_appear_BIG_HEAD_layer");
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_I_alright_alright");
                    // Two seconds after the appear clip starts, DoBigHeadMode switches Mandi to
                    // the big-head idle state. The call still happens if the segment moves on
                    // within those two seconds.
                    Invoke(nameof(DoBigHeadMode), 2f);
                    CamFollowPlayer.ChangeTarget("MANDI");
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                    DO_AUDIO_ONCE = true;
                }
                if(dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = Your_data_will_be_archived;
                    channel_00.Play();
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_your_data_will_be_archive");

                    DO_AUDIO_ONCE = false;
                }
                // The player's lines, labelled Huru, switch to a close shot and play the reset
                // state on Mandi's lip layer so her mouth stops while the player talks.
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = sigh_that_sounds_nice_but;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_talk_make_a_point");

                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;

                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = yes_usually_my_dear;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_yes_usually_my_dear");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = And_just_to_put_the_icing_on_the_cake;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_and_just_to_put_the_icing");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = so_consider_this_as;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_so_consider_this_as");
                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false)
                {
                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;

                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = for_an_AI;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_talk_make_a_point");
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");

                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 7 && DO_AUDIO_ONCE == true)
                {
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;

                    dialogueBox.name_data.text = "Mandi";
                    channel_00.clip = yes_theres_no_AI_like_me;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_yes_theres_no_AI");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 8 && DO_AUDIO_ONCE == false)
                {
                    // Blank speaker label for this clip; segment 10 does the same, and both reset
                    // Mandi's lip layer.
                    dialogueBox.name_data.text = string.Empty;
                    channel_00.clip = mandis_AI_was_more_than;
                    channel_00.Play();
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 9 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = Yes_my_neural_inhibitors_archived;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_yes_my_neural");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 10 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = string.Empty;
                    channel_00.clip = mandi_knew_i_read_her_mind;
                    channel_00.Play();
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 11 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = please_save_your_data;
                    channel_00.Play();

                    // Mandi's layer 1 replays the appear clip, and two seconds later DoRegularMode
                    // returns her to the full idle, undoing the big-head mode entered at segment
                    // 0.
                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(1, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_appear_BIG_HEAD_layer");
                    Invoke(nameof(DoRegularMode), 2f);

                    DO_AUDIO_ONCE = false;
                }
                // Segments run from 0 to 12, so this even segment is the last. The camera goes
                // back to the player before the A question panel shows again.
                if (dialogueBox.segment_count == 12 && DO_AUDIO_ONCE == false)
                {

                    dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                    doWhiteFlash();
                    Invoke(nameof(QuestionsA), DELAYED_QUESTIONS);
                    CamFollowPlayer.ChangeTarget("player");

                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }
            /*
             * ANSWER Q A_3
            */
            if (dialogueBox.dialogue_context == "answer_q_a_3") //YOUR DIALOGUE STATE NAME
            {
                // Like answer_q_a_2, this context keeps KILL_CINEMA_CAM true on every frame. Its
                // seven segments alternate between Mandi and the player, and the camera target
                // moves with each speaker.
                npc.KILL_CINEMA_CAM = true;

                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = Oh_yes_my_dear;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_hands_on_hips");

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(1, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_appear_BIG_HEAD_layer");
                    Invoke(nameof(DoBigHeadMode), 2f);

                    // Layer 3 plays the spoken-line clip alongside the appear clip that was
                    // started on layer 1 just above.
                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_oh_yes_I_feel_wonderful");
                    
                    CamFollowPlayer.ChangeTarget("MANDI");
                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = Brilliant_its_nice;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_talk_make_a_point");
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");

                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                    CamFollowPlayer.ChangeTarget("player");
                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = oh_yes_do_keep_safe;
                    channel_00.Play();
                    CamFollowPlayer.ChangeTarget("MANDI");

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_oh_yes_do_keep_safe");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = need_anything;
                    channel_00.Play();
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");

                    // Close shot on the player for the question; segment 4 swaps back to a far
                    // shot on Mandi.
                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
                    CamFollowPlayer.ChangeTarget("player");

                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = Oh_fluff_protograms_need_nothing;
                    channel_00.Play();

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(3, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_oh_fluff_protograms");

                    CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                    CamFollowPlayer.ChangeTarget("MANDI");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = well_if_you_change_your_mind;
                    channel_00.Play();
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_lip_sync_reset");

                    parent.GetComponent<NPC_Save_Point>().anim.SetLayerWeight(1, 1);
                    parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_appear_BIG_HEAD_layer");
                    Invoke(nameof(DoRegularMode), 2f);

                    DO_AUDIO_ONCE = false;
                }
                // Last segment, index 6, closing the same way as the other A contexts and leading
                // back to the A question panel.
                if (dialogueBox.segment_count == 6 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                    doWhiteFlash();
                    Invoke(nameof(QuestionsA), DELAYED_QUESTIONS);
                    CamFollowPlayer.ChangeTarget("player");
                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }
            /*
             * ANSWER Q A_4
            */
            if (dialogueBox.dialogue_context == "answer_q_a_4") //YOUR DIALOGUE STATE NAME
            {
                // Ends the A branch: no question panel follows, so this single segment closes the
                // talk.
                npc.KILL_CINEMA_CAM = false;

                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = keep_safe_my_dear;
                    channel_00.Play();
                    npc.VENDOR_TYPE = false;
                    // resetAduioDialogue clears both flags, then the flag is set true again below
                    // so segment 0 does not replay on the next frame. The emote latch stays
                    // cleared for the next conversation.
                    resetAduioDialogue();
                    // Weight 0 on layer 1 hands the player back to the base layer after the
                    // stock_reset state.
                    player.playerAnim.SetLayerWeight(1, 0f);
                    player.playerAnim.Play("stock_reset");

                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }
            /*
             * 1st IF
            */
            if (dialogueBox.dialogue_context == "hostile") //YOUR DIALOGUE STATE NAME
            {
                // Chooses the rude-gesture branch when GlobalVars.EMOTE_DISRESPECT is set and the
                // player's base layer is currently in emote_disrespect_2 or emote_disrespect_4, or
                // when the latch is already set. Example: if segment 0 is entered while
                // emote_disrespect_4 plays, the latch is set, so at segment 1, after the emote has
                // ended, this branch still runs and opens QuestionsB_2.
                if ((GlobalVars.EMOTE_DISRESPECT && player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2") || (GlobalVars.EMOTE_DISRESPECT && player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4") || PLAYER_EMOTE_WAS_GROSS))) 
                {
                    // Set before the plain branch below is tested, so on any frame where this
                    // branch runs, the plain branch is skipped.
                    PLAYER_EMOTE_WAS_GROSS = true;

                    if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                    {
                        dialogueBox.name_data.text = "MANDI";
                        channel_00.clip = oooo_my_my_oh_dear;
                        channel_00.Play();
                        DO_AUDIO_ONCE = true;
                    }
                    if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                    {
                        dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                        doWhiteFlash();
                        Invoke(nameof(QuestionsB_2), DELAYED_QUESTIONS);
                        DO_AUDIO_ONCE = false;
                    }
                }
                // dialogue for just the emote normal
                if(PLAYER_EMOTE_WAS_GROSS == false)
                {
                    // Plain branch for any other hostile entry; it leads to the QuestionsB panel
                    // instead of QuestionsB_2.
                    if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                    {
                        dialogueBox.name_data.text = "MANDI";
                        channel_00.clip = oh_my_that_was_rude;
                        channel_00.Play();
                        DO_AUDIO_ONCE = true;
                    }
                    if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                    {
                        dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                        doWhiteFlash();
                        Invoke(nameof(QuestionsB), DELAYED_QUESTIONS);
                        DO_AUDIO_ONCE = false;
                    }
                }

                //END CONTEXT
            }
            /*
             * 2th IF
            */
            if (dialogueBox.dialogue_context == "answer_q_b_1") //YOUR DIALOGUE STATE NAME
            {
                // KILL_CINEMA_CAM and the camera target are written on every frame of this
                // context, outside the segment guard.
                npc.KILL_CINEMA_CAM = false;
                CamFollowPlayer.ChangeTarget("MANDI");


                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    // GlobalVars.VirtueDown is called only on the first frame of segment 0,
                    // because the parity guard blocks repeats.
                    GlobalVars.VirtueDown();
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = my_my_you_are_terrible;
                    channel_00.Play();
                    npc.VENDOR_TYPE = false;
                    resetAduioDialogue();
                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }
            /*
             * 3th IF
            */
            if (dialogueBox.dialogue_context == "answer_q_b_2") //YOUR DIALOGUE STATE NAME
            {
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = i_always_protect_my_clients;
                    channel_00.Play();
                    DO_AUDIO_ONCE = true;
                }
                // Second and last segment of this context. VirtueDown runs here rather than at
                // segment 0, and the flag returns to false.
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    GlobalVars.VirtueDown();
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = your_DNA_will_be_stored_in_archive;
                    channel_00.Play();
                    // VENDOR_TYPE is cleared here without calling resetAduioDialogue; the flags
                    // are left to the reset that runs once the box is hidden.
                    npc.VENDOR_TYPE = false;
                    DO_AUDIO_ONCE = false;
                }
                //END CONTEXT
            }
            /*
             * 4th IF
            */
            if (dialogueBox.dialogue_context == "answer_q_b_3") //YOUR DIALOGUE STATE NAME
            {
                // Same per-frame camera writes as answer_q_b_1.
                npc.KILL_CINEMA_CAM = false;
                CamFollowPlayer.ChangeTarget("MANDI");

                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = my_heart_goes_out_for_you;
                    channel_00.Play();
                    // Ends the talk like answer_q_a_4: the vendor flag is turned off, the flags
                    // are reset, the guard is set true, and the player's stock layer is released.
                    npc.VENDOR_TYPE = false;
                    resetAduioDialogue();
                    player.playerAnim.SetLayerWeight(1, 0f);
                    player.playerAnim.Play("stock_reset");
                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }

            /*
             * 5th IF asnwer_c_forgive
            */
            if (dialogueBox.dialogue_context == "forgive") //YOUR DIALOGUE STATE NAME
            {
                // Forgive path: the player's apology, then Mandi's reply, then the C question
                // panel at segment 2.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Huru";
                    channel_00.clip = im_sorry_MANDI; 
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1);
                    player.playerAnim.Play("stock_talk_make_a_point");
                    DO_AUDIO_ONCE = true;
                }
                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = "MANDI";
                    channel_00.clip = oh_thats_quite_alright;
                    channel_00.Play();
                    DO_AUDIO_ONCE = false;
                }
                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.HideDialogue(); //HIDE DIALOGUE 1 RESPONSE
                    doWhiteFlash();
                    Invoke(nameof(QuestionsC), DELAYED_QUESTIONS);
                    DO_AUDIO_ONCE = true;
                }
                //END CONTEXT
            }
            /*
             * wait state: ends the dialogue before input is accepted again
            */
            if (dialogueBox.dialogue_context == "wait") //YOUR DIALOGUE STATE NAME
            {
                // Only sets the speaker label and runs the closing resets; no clip is played in
                // this context.
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Mandi";
                    npc.VENDOR_TYPE = false;
                    resetAduioDialogue();
                    DO_AUDIO_ONCE = true;
                }

                //END CONTEXT
            }
        }
        else
        {
            // Runs on every frame the box is hidden, so both flags are false whenever a new
            // conversation opens, and segment 0 of any context can fire.
            resetAduioDialogue();
            // Stop cuts off the current line as soon as the box closes.
            channel_00.Stop(); //EMERGENCY STOP AUDIO
        }

    }
    /// <summary>
    /// Target of a delayed Invoke after DELAYED_QUESTIONS seconds; activates questions_A.
    /// </summary>
    void QuestionsA()
    {
        questions_A.SetActive(true);
    }
    void QuestionsB()
    {
        questions_B.SetActive(true);
    }
    void QuestionsB_2()
    {
        questions_B_2.SetActive(true);
    }
    void QuestionsC()
    {
        questions_C.SetActive(true);
    }
    /// <summary>
    /// Target of a delayed Invoke scheduled after the big-head appear clip starts; puts Mandi's
    /// animator in the big-head idle state.
    /// </summary>
    void DoBigHeadMode()
    {
        parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_idle_BIG_HEAD");
    }
    /// <summary>
    /// Delayed counterpart that returns Mandi's animator to the full idle state.
    /// </summary>
    void DoRegularMode()
    {
        parent.GetComponent<NPC_Save_Point>().anim.Play("MANDI_idle_full");
    }
    /// <summary>
    /// Used at each hand-over to a question panel. Besides spawning the flash, it calls MenuPause
    /// on the camera's GlobalAudio, so the camera object must carry that component.
    /// </summary>
    void doWhiteFlash()
    {
        // Spawns the flash 3 units left of and 2 units above the camera position, with no
        // rotation. For a camera at (10, 5), the clone appears at (7, 7), and because the position
        // is a Vector2, its z is 0.
        GameObject doFlash = Instantiate(whiteScreenAnimOBJ, new Vector2(cam.gameObject.transform.position.x - 3 , (cam.gameObject.transform.position.y + 2)), Quaternion.Euler(new Vector3(0, 0, 0)));
        cam.gameObject.GetComponent<GlobalAudio>().MenuPause();
    }

    /// <summary>
    /// Clears the segment parity and the emote latch; called on each frame the box is hidden and
    /// from the closing contexts.
    /// </summary>
    void resetAduioDialogue()
    {
        PLAYER_EMOTE_WAS_GROSS = false;
        DO_AUDIO_ONCE = false;
    }
}
