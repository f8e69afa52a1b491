/*
 * Starts a dialogue scene with a gang leader as soon as the object starts, with no trigger
 * involved. Start switches off player and shop control; for the Case_cut_01 string it also loads
 * the text into the shared DialogueBox, hides the gang member and makes the leader friendly.
 * Update then follows dialogueBox.segment_count for that context and plays each segment's clip on
 * Channel_02 once by alternating DO_AUDIO_ONCE. When DialogueBox.DIALOGUE_DISPLAY goes false,
 * resetAduioDialogue opens menu_01, re-enables CutCamObj and disables parObj.
 */
using UnityEngine;

public class Cutscene_gang_leader : MonoBehaviour
{


    [HideInInspector] public DialogueBox dialogueBox;
    [HideInInspector] private GameObject dialogueBoxOBJ;

    [HideInInspector] private GameObject playerOBJ;
    [HideInInspector] private Player player;

    [SerializeField] public SentientEnemy gangLeader;
    [SerializeField] public GameObject gangMmeber;
    [SerializeField] private TextAsset text_asset;
    [SerializeField] public GameObject parObj;
    [SerializeField] public GameObject itemObj;
    [SerializeField] public string DIALOGUE_STRING;
    /// <summary>
    /// Alternates per segment: even segments require false and set true, odd ones require true and
    /// set false, so each clip starts once while segment_count climbs one step at a time.
    /// </summary>
    [HideInInspector] private bool DO_AUDIO_ONCE;
    /// <summary>
    /// Set only on frames when the dialogue is closed, and consumed by resetAduioDialogue to open
    /// menu_01.
    /// </summary>
    [HideInInspector] private bool SEQUENCE_COMPLETE;

    [Header("Audio Channel used")]
    [SerializeField] private AudioSource Channel_00;
    [SerializeField] private AudioSource Channel_01;
    [SerializeField] private AudioSource Channel_02;

    [HideInInspector] private GameObject MainCam;
    [HideInInspector] private GlobalAudio globalAudio;

    [Header("Cutscene menus")]
    [SerializeField] public GameObject menu_01;

    [Header("Cutscene DIALOGUE")]
    [SerializeField] AudioClip Audio_00;
    [SerializeField] AudioClip Audio_01;
    [SerializeField] AudioClip Audio_02;
    [SerializeField] AudioClip Audio_03;
    [SerializeField] AudioClip Audio_04;
    [SerializeField] AudioClip Audio_05;

    [SerializeField] AudioClip Audio_2_01;
    [SerializeField] AudioClip Audio_2_02;
    [SerializeField] AudioClip Audio_2_03;
    [SerializeField] AudioClip Audio_2_04;
    [SerializeField] AudioClip Audio_2_05;
    [SerializeField] AudioClip Audio_2_06;


    [SerializeField] public GameObject CutCamObj;


    void Awake()
    {
        MainCam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = MainCam.GetComponent<GlobalAudio>();

        dialogueBoxOBJ = GameObject.FindGameObjectWithTag("dialogue");
        dialogueBox = dialogueBoxOBJ.GetComponent<DialogueBox>();


        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();

    }

    void Start()
    {
        // Player and shop control are switched off in Start for any value of DIALOGUE_STRING.
        GlobalVars.PLAYER_CONTROLLER = false;
        GlobalVars.SHOP_CONTROLLER = false;

        if (DIALOGUE_STRING == "Case_cut_01")
        {
            dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest = text_asset;
            // Splits the text into one entry per line and stores the last index as the total, so 6
            // lines give 5.
            dialogueBoxOBJ.GetComponent<DialogueBox>().textLines = (dialogueBoxOBJ.GetComponent<DialogueBox>().text_invest.text.Split('\n'));
            dialogueBoxOBJ.GetComponent<DialogueBox>().segment_count_total = dialogueBoxOBJ.GetComponent<DialogueBox>().textLines.Length - 1;
            dialogueBoxOBJ.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRING);           
            gangMmeber.SetActive(false);
            gangLeader.MIND_STATE_FRIENDLY = true;
            gangLeader.MIND_STATE_NEUTRAL = false;
            gangLeader.MIND_STATE_HOSTILE = false;
            gangLeader.enemyAnim.Play("idle_hostile");

        }

        // The static display flag is forced true even when no dialogue was started, so the
        // closed-dialogue branch in Update cannot run on the first frame.
        DialogueBox.DIALOGUE_DISPLAY = true;

        // Turns the player to face right before the scene begins.
        if (player.facingRight == false)
        {
            player.FlipPlayer();
        }
    }


    void Update()
    {
        if (DialogueBox.DIALOGUE_DISPLAY == true)
        {         
            if (dialogueBox.dialogue_context == "Case_cut_01")
            {
                // Only the Case_cut_01 context is scripted, and CutCamObj is hidden on every frame
                // while that context is shown.
                CutCamObj.SetActive(false);
                if (dialogueBox.segment_count == 0 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = string.Empty;
                   
                    // Segment 0 calls respawn() on the leader first and then sets the friendly
                    // mind state, clearing the hostile, neutral and enemy-versus-enemy flags.
                    gangLeader.respawn();
                    gangLeader.MIND_STATE_FRIENDLY = true;
                    gangLeader.MIND_STATE_ENEMY_VS_ENEMY = false;
                    gangLeader.MIND_STATE_HOSTILE = false;
                    gangLeader.MIND_STATE_NEUTRAL = false;                  
                    player.playerAnim.SetLayerWeight(2, 0f);
                    player.playerAnim.SetLayerWeight(6, 0f);
                    gangLeader.enemyAnim.SetLayerWeight(2, 0f);
                    gangLeader.enemyAnim.SetLayerWeight(4, 1f);
                    gangLeader.enemyAnim.Play("STOCK_enemy_scared");
                    Channel_02.clip = Audio_00;
                    Channel_02.Play();
                    DO_AUDIO_ONCE = true;
                }

                if (dialogueBox.segment_count == 1 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = string.Empty;
                    // Segment 1 switches the camera into its character zoom.
                    CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = true;
                    Channel_02.clip = Audio_01;
                    Channel_02.Play();
                    DO_AUDIO_ONCE = false;
                }

                if (dialogueBox.segment_count == 2 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = string.Empty;
                    player.playerAnim.SetLayerWeight(1, 0f);
                    Channel_02.clip = Audio_02;
                    Channel_02.Play();
                    DO_AUDIO_ONCE = true;
                }

                if (dialogueBox.segment_count == 3 && DO_AUDIO_ONCE == true)
                {
                    dialogueBox.name_data.text = string.Empty;
                    DO_AUDIO_ONCE = false;
                    Channel_02.clip = Audio_03;
                    Channel_02.Play();
                }

                if (dialogueBox.segment_count == 4 && DO_AUDIO_ONCE == false)
                {
                    dialogueBox.name_data.text = "Huru";
                    player.playerAnim.SetLayerWeight(1, 1f);
                    player.playerAnim.Play("stock_talk_hand_movement");
                    Channel_02.clip = Audio_04;
                    Channel_02.Play();
                    DO_AUDIO_ONCE = true;

                }

                if (dialogueBox.segment_count == 5 && DO_AUDIO_ONCE == true)
                {                 
                    dialogueBox.name_data.text = "Young Gang Leader";
                    // The last segment retargets the camera using the fixed name baddy_04.
                    CamFollowPlayer.ChangeTarget("baddy_04");
                    DO_AUDIO_ONCE = false;
                    Channel_02.clip = Audio_05;
                    Channel_02.Play();
                }
            }

        }
        else
        {
            // This branch runs on every frame while the dialogue is closed. SEQUENCE_COMPLETE is
            // set just before the call, so for Case_cut_01 menu_01 is activated and Channel_02 is
            // stopped on each of those frames.
            SEQUENCE_COMPLETE = true;
            resetAduioDialogue(); 
            Channel_02.Stop();
        }
    }

    void ResetPlayer()
    {
        player.playerAnim.Play("idle");
    }
    void resetAduioDialogue()
    {
        if (DIALOGUE_STRING == "Case_cut_01" && SEQUENCE_COMPLETE)
        {
            menu_01.SetActive(true);
            SEQUENCE_COMPLETE = false;
        }
        CutCamObj.SetActive(true);
        // Clearing DO_AUDIO_ONCE lets the segment 0 block run again if the dialogue reopens in the
        // same context.
        DO_AUDIO_ONCE = false;
        parObj.SetActive(false);
    }
}
