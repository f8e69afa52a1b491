/*
 * Runs a scripted conversation with the character held in MANDI when the player walks into this
 * trigger. OnTriggerEnter2D takes away player control, loads this scene's text into the shared
 * DialogueBox and sets DO_CUTSCENE. FixedUpdate then reads dialogueBox.segment_count on each
 * physics step to set the speaker name, camera target, voice clip and animations for segments 0 to
 * 8. The scene ends when the static DialogueBox.DIALOGUE_DISPLAY turns false: control comes back,
 * GameManager.CASE_PROGRESS_02 is set and the scene is marked done. The Invoke callbacks chain
 * timed MANDI animations that run on their own clock, whatever the dialogue pace.
 */
using UnityEngine;

public class Cutscene_MANDI : MonoBehaviour
{
    
    private GameObject playerObj;
    private Player player;

    /// <summary>
    /// Set by the trigger and cleared at the end or on an enemy respawn. FixedUpdate drives no
    /// segments while it is false.
    /// </summary>
    private bool DO_CUTSCENE;
    
    private GameObject dialogueBoxObj;
    private DialogueBox dialogueBox;

    private GameObject camObj;
    private CamFollowPlayer cam;

    /// <summary>
    /// Once true, the trigger no longer fires. Only an enemy respawn with RESPAWN_CUTSCENE set
    /// clears it.
    /// </summary>
    private bool CUTSCENE_COMPLETED;
    /// <summary>
    /// Flips on alternate segments so each segment's one-time block runs once: even segments need
    /// false and set true, odd segments need true and set false. The pairing holds only while
    /// segment_count rises one step at a time; after a jump from 0 to 2 the flag is still true, so
    /// segment 2's guarded block does not run.
    /// </summary>
    private bool DO_SEGMENT;

    [Header("SETUP & BEHAVIOURS")]
    [SerializeField] public TextAsset text_asset;
    [SerializeField] public string DIALOGUE_STRINGS;
    [SerializeField] public string PLAYER_STATE;
    /// <summary>
    /// When set, a global enemy respawn re-arms this cutscene so the trigger can play it again.
    /// </summary>
    [SerializeField] private bool RESPAWN_CUTSCENE;

    [Header("Audio Channels")]
    [SerializeField] private AudioSource channel_00;
    [SerializeField] private AudioSource channel_ambience;

    [Header("BESPOKE ASSISTANCE/OBJ")]
    [SerializeField] private string CAM_TARGET_00;
    [SerializeField] public GameObject parObj;
    [SerializeField] private GameObject MANDI;

    [Header("PLAYER GETS PLACED HERE")]
    [SerializeField] private Transform cutPos;
    [SerializeField] private GameObject CamCutObj;


    [Header("BESPOKE SOUNDS")]
    [SerializeField] private AudioClip Dialogue_00;
    [SerializeField] private AudioClip Dialogue_01;
    [SerializeField] private AudioClip Dialogue_02;
    [SerializeField] private AudioClip Dialogue_03;
    [SerializeField] private AudioClip Dialogue_04;
    [SerializeField] private AudioClip Dialogue_05;
    [SerializeField] private AudioClip Dialogue_06;
    [SerializeField] private AudioClip Dialogue_07;
    [SerializeField] private AudioClip Dialogue_08;


    [SerializeField] private GameObject wScreen;

    void Awake()
    {
        // Looked up by tag and cached in Awake, so they exist before Start and before any trigger
        // contact. If a tagged object is absent, the chained GetComponent call throws here.
        dialogueBoxObj = GameObject.FindGameObjectWithTag("dialogue");
        dialogueBox = dialogueBoxObj.GetComponent<DialogueBox>();

        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();

        camObj = GameObject.FindGameObjectWithTag("MainCamera");
        cam = camObj.GetComponent<CamFollowPlayer>();

    }

    void Start()
    {
        // The trigger assigns this field again on entry, because the other cutscenes write to the
        // same dialogue box field.
        dialogueBoxObj.GetComponent<DialogueBox>().text_invest = text_asset;
    }

    void FixedUpdate()
    {
        // While the respawn flag stays set, DO_CUTSCENE is forced off on every physics step, so a
        // scene in progress stops advancing.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            DO_CUTSCENE = false;
            if (RESPAWN_CUTSCENE == true)
            {
                // Showing CamCutObj again and clearing CUTSCENE_COMPLETED returns the scene to its
                // state before the trigger.
                CamCutObj.SetActive(true);
                CUTSCENE_COMPLETED = false;
            }
        }

        if (DO_CUTSCENE == true && CUTSCENE_COMPLETED == false)
        {
            // Segment 0 hides CamCutObj and plays turn only when facingRight is false; otherwise
            // the player idles. The statements outside the DO_SEGMENT guard repeat on every step,
            // which keeps the camera on CAM_TARGET_00.
            if (dialogueBox.segment_count == 0)
            {
                CamCutObj.SetActive(false);
                dialogueBox.name_data.text = "???";
                if (player.facingRight == false)
                {
                    player.playerAnim.Play("turn");
                } else
                {
                    player.playerAnim.Play("idle");
                }

                if (DO_SEGMENT == false)
                {
                    // The music flags, MANDI's layer weights and animations, and the first voice
                    // clip start once, on the step where DO_SEGMENT is still false.
                    SoundMixer.PLAY_TRACK_PROTOGRAM = true;
                    SoundMixer.START_MUSIC_TRACK = true;

                    //Mandi get in position, then play animations
                    MANDI.GetComponent<Animator>().SetLayerWeight(1, 1f);
                    MANDI.GetComponent<Animator>().SetLayerWeight(2, 1f);
                    MANDI.GetComponent<Animator>().Play("MANDI_greeting");
                    // The yawn fires 10 seconds later whether or not the dialogue has moved on.
                    // Invoke finds the method by its name string, so renaming
                    // DelayedMANDI_Anim_Yawn breaks this call.
                    Invoke("DelayedMANDI_Anim_Yawn", 10f);
                    MANDI.GetComponent<Animator>().Play("MANDI_appear_layer");


                    cam.GetComponent<GlobalAudio>().Protogram();
                    channel_00.clip = Dialogue_00;
                    channel_00.Play();
                    DO_SEGMENT = true;
                }

                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
            }

            if (dialogueBox.segment_count == 1)
            {
                // Odd segments are the player's lines: the name is set on every step, and the clip
                // and talking animation start once.
                dialogueBox.name_data.text = "Huru";
                if (DO_SEGMENT == true)
                {
                   
                    channel_00.clip = Dialogue_01;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");
                    DO_SEGMENT = false;
                }
                CamFollowPlayer.ChangeTarget("player");
            }

            if (dialogueBox.segment_count == 2)
            {
                dialogueBox.name_data.text = "???";
                // The far-shot flag and the target are set again on every step that this segment
                // lasts.
                CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);

                if (DO_SEGMENT == false)
                {
                    channel_00.clip = Dialogue_02;
                    channel_00.Play();
                    DO_SEGMENT = true;
                }
            }


            if (dialogueBox.segment_count == 3)
            {
                dialogueBox.name_data.text = "Huru";
                if (DO_SEGMENT == true)
                {
                    channel_00.clip = Dialogue_03;
                    channel_00.Play();

                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_nod");
                    player.playerAnim.Play("idle");

                    MANDI.GetComponent<Animator>().Play("MANDI_lip_sync_reset");
                    MANDI.GetComponent<Animator>().SetLayerWeight(1, 1f);
                    DO_SEGMENT = false;
                }               
            }

            if (dialogueBox.segment_count == 4)
            {
                dialogueBox.name_data.text = "M.A.N.D.I";
                CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
                if (DO_SEGMENT == false)
                {
                    channel_00.clip = Dialogue_04;
                    channel_00.Play();
                    // BigHead starts 2.5 seconds into this line and schedules its idle a further
                    // 2.1 seconds later, so the idle begins about 4.6 seconds after segment 4
                    // starts.
                    Invoke("DelayedMANDI_Anim_BigHead", 2.5f);
                    MANDI.GetComponent<Animator>().SetLayerWeight(3, 1f);
                    MANDI.GetComponent<Animator>().Play("MANDI_lip_I_Am_Mandi");
                    DO_SEGMENT = true;
                }
            }

            if (dialogueBox.segment_count == 5)
            {
                dialogueBox.name_data.text = "Huru";
                if (DO_SEGMENT == true)
                {
                    channel_00.clip = Dialogue_05;
                    channel_00.Play();
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_nod");
                    player.playerAnim.Play("idle");

                    MANDI.GetComponent<Animator>().Play("MANDI_lip_sync_reset");
                    MANDI.GetComponent<Animator>().SetLayerWeight(1, 1f);
                    DO_SEGMENT = false;
                }
            }

            if (dialogueBox.segment_count == 6)
            {
                CamFollowPlayer.DO_CAM_FAR_SHOT = true;
                dialogueBox.name_data.text = "M.A.N.D.I";

                CamFollowPlayer.DO_CAM_RESET = true;
                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
                if (DO_SEGMENT == false)
                {
                    channel_00.clip = Dialogue_06;
                    channel_00.Play();

                    MANDI.GetComponent<Animator>().SetLayerWeight(3, 1f);
                    MANDI.GetComponent<Animator>().Play("MANDI_lip_Oh_Fluff_Let_Me");
                    DO_SEGMENT = true;
                }
            }

            if (dialogueBox.segment_count == 7)
            {
                dialogueBox.name_data.text = "Huru";
                if (DO_SEGMENT == true)
                {
                    channel_00.clip = Dialogue_07;
                    channel_00.Play();
                    MANDI.GetComponent<Animator>().Play("MANDI_lip_sync_reset");
                    MANDI.GetComponent<Animator>().SetLayerWeight(1, 1f);
                    DO_SEGMENT = false;
                }
            }

            if (dialogueBox.segment_count == 8)
            {               
                dialogueBox.name_data.text = "M.A.N.D.I";

                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
                if (DO_SEGMENT == false)
                {
                    channel_00.clip = Dialogue_08;
                    channel_00.Play();

                    MANDI.GetComponent<Animator>().SetLayerWeight(3, 1f);
                    MANDI.GetComponent<Animator>().Play("Mandi_lip_Oh_Nonesense");
                    DO_SEGMENT = true;
                }
            }


            // DIALOGUE_DISPLAY is a static flag shared by every dialogue user. Its turning false
            // while this scene is active is the only end condition, and it is checked after the
            // segment blocks within the same step.
            if (DialogueBox.DIALOGUE_DISPLAY == false)
            {               
                // The teardown runs only once, because CUTSCENE_COMPLETED and DO_CUTSCENE are
                // changed below, which fails the outer check on later steps.
                WhiteScreen();
                CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = false;
                CamFollowPlayer.DO_CAM_RESET = true;
                CamFollowPlayer.ChangeTarget("player");

                GlobalVars.PLAYER_CONTROLLER = true;
                // Sets the shared case progress value to 3.
                GameManager.CASE_PROGRESS_02 = 3;
                SoundMixer.FADE_IN_MUSIC_TRACK = true;
                CamCutObj.SetActive(true);

                // DO_SEGMENT is cleared so that a re-armed run reaches segment 0 with the guard
                // value that segment expects.
                DO_SEGMENT = false;
                CUTSCENE_COMPLETED = true;
                DO_CUTSCENE = false;

                MANDI.GetComponent<Animator>().Play("MANDI_farewell");
                MANDI.GetComponent<Animator>().Play("MANDI_disappear_layer");
                parObj.SetActive(false);           
            }
        }
    }
    /// <summary>
    /// Invoke targets: each one plays a single MANDI state after the delay given where it was
    /// scheduled.
    /// </summary>
    void DelayedMANDI_Anim_Yawn()
    {
        MANDI.GetComponent<Animator>().Play("Stock_MANDI_yawn");
    }
    void DelayedMANDI_Anim_BigHead()
    {
        MANDI.GetComponent<Animator>().Play("MANDI_appear_BIG_HEAD_layer");
        Invoke("DelayedMAND_BIGHEAD_SOLO", 2.1f);
    }
    /// <summary>
    /// Runs 2.1 seconds after the big-head animation starts and replaces it with the big-head idle
    /// state.
    /// </summary>
    void DelayedMAND_BIGHEAD_SOLO()
    {
        MANDI.GetComponent<Animator>().Play("MANDI_idle_BIG_HEAD");
    }
    void WhiteScreen()
    {
        // Spawns the white screen prefab 2 units right of and 2 units above the player, with no
        // rotation; a player at (10, 3) gets it at (12, 5). The new instance is not kept.
        GameObject screen = Instantiate(wScreen, new Vector2(player.transform.position.x + 2, player.transform.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Fires only for the tagged player while alive, and only when the scene is neither running
        // nor completed, so touching the trigger again mid-scene does nothing.
        if (col.gameObject.tag == "player" && Player.player_health > 0 && DO_CUTSCENE == false && CUTSCENE_COMPLETED == false)
        {
            GlobalVars.PLAYER_CONTROLLER = false;
            player.playerAnim.Play(PLAYER_STATE);
            // Moves the player horizontally to cutPos and keeps the current height.
            player.transform.position = new Vector2(cutPos.position.x, player.transform.position.y);
            dialogueBoxObj.GetComponent<DialogueBox>().text_invest = text_asset;
            // Splits the text into one entry per line and stores the last index as the total, so 9
            // lines give 8. A trailing newline adds an empty final entry that is also counted.
            dialogueBox.textLines = (dialogueBox.text_invest.text.Split('\n'));
            dialogueBox.segment_count_total = dialogueBox.textLines.Length - 1;
            dialogueBox.DisplayDialogue(DIALOGUE_STRINGS);
            DO_CUTSCENE = true;
        }
    }
}
