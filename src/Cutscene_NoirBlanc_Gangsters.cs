/*
 * Plays a three-segment exchange between the player and two gang members when the player enters
 * this trigger. The trigger takes away control and loads the dialogue into the shared DialogueBox.
 * FixedUpdate then follows dialogueBox.segment_count and uses DO_SEGMENT so that each segment's
 * clip and enemy actions run once. When DialogueBox.DIALOGUE_DISPLAY goes false, the camera and
 * control are restored, both enemies are hidden, the music is switched and parObj is disabled.
 */
using UnityEngine;

public class Cutscene_NoirBlanc_Gangsters : MonoBehaviour
{

    private GameObject playerObj;
    private Player player;

    private bool DO_CUTSCENE;

    private GameObject dialogueBoxObj;
    private DialogueBox dialogueBox;

    private GameObject camObj;
    private CamFollowPlayer cam;

    private bool CUTSCENE_COMPLETED;
    private bool DO_SEGMENT;

    [Header("SETUP & BEHAVIOURS")]
    [SerializeField] public TextAsset text_asset;
    [SerializeField] public string DIALOGUE_STRINGS;
    [SerializeField] public string PLAYER_STATE;
    [SerializeField] private bool RESPAWN_CUTSCENE;

    [Header("Audio Channels")]
    [SerializeField] private AudioSource channel_00;

    [Header("BESPOKE ASSISTANCE/OBJ")]
    [SerializeField] private string CAM_TARGET_00;
    [SerializeField] public GameObject parObj;
    [SerializeField] private GameObject enemy_00;
    [SerializeField] private GameObject enemy_01;
    [SerializeField] private GameObject CamCutObj;


    [Header("BESPOKE SOUNDS")]
    [SerializeField] private AudioClip Dialogue_00;
    [SerializeField] private AudioClip Dialogue_01;
    [SerializeField] private AudioClip Dialogue_02;

    void Awake()
    {
        dialogueBoxObj = GameObject.FindGameObjectWithTag("dialogue");
        dialogueBox = dialogueBoxObj.GetComponent<DialogueBox>();

        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();

        camObj = GameObject.FindGameObjectWithTag("MainCamera");
        cam = camObj.GetComponent<CamFollowPlayer>();
    }

    void Start()
    {
        dialogueBoxObj.GetComponent<DialogueBox>().text_invest = text_asset;
    }

    void FixedUpdate()
    {
        // A global enemy respawn halts the scene, and it is re-armed to play again only when
        // RESPAWN_CUTSCENE is set.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            DO_CUTSCENE = false;
            if (RESPAWN_CUTSCENE == true)
            {
                CamCutObj.SetActive(true);
                CUTSCENE_COMPLETED = false;
            }
        }

        if (DO_CUTSCENE == true && CUTSCENE_COMPLETED == false)
        {
            if (dialogueBox.segment_count == 0)
            {
                // The music fade-out and hiding CamCutObj repeat on every step of segment 0, while
                // the enemies appear and the first clip plays only once.
                SoundMixer.FADE_OUT_MUSIC_TRACK = true;
                CamCutObj.SetActive(false);
                dialogueBox.name_data.text = "Huru";
                // The player plays turn when facingRight is true, the reverse of the check in the
                // MANDI cutscene.
                if (player.facingRight == true)
                {
                    player.playerAnim.Play("turn");
                }
                else
                {
                    player.playerAnim.Play("idle");
                }

                if (DO_SEGMENT == false)
                {
                    enemy_00.SetActive(true);
                    enemy_01.SetActive(true);

                    channel_00.clip = Dialogue_00;
                    channel_00.Play();
                    DO_SEGMENT = true;
                }

                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
            }

            if (dialogueBox.segment_count == 1)
            {
                dialogueBox.name_data.text = "Noirblanc Gang member";
                // DO_SEGMENT must be true here, so this clip plays only after segment 0 has run
                // its one-time block.
                if (DO_SEGMENT == true)
                {

                    channel_00.clip = Dialogue_01;
                    channel_00.Play();

                    DO_SEGMENT = false;
                }
                CamFollowPlayer.ChangeTarget(CAM_TARGET_00);
            }

            if (dialogueBox.segment_count == 2)
            {
                dialogueBox.name_data.text = "Huru";
                CamFollowPlayer.ChangeTarget("player");
                if (DO_SEGMENT == false)
                {
                    // SentientEnemy is found with GetComponentInChildren, so the component can sit
                    // below each enemy's root object. enemy_00 is flipped and evades, and enemy_01
                    // backs off, as the player's last line plays.
                    enemy_00.GetComponentInChildren<SentientEnemy>().FlipEnemy();
                    enemy_00.GetComponentInChildren<SentientEnemy>().enemyAnim.Play("evade");
                    enemy_01.GetComponentInChildren<SentientEnemy>().enemyAnim.Play("back_peddle");
                    channel_00.clip = Dialogue_02;
                    channel_00.Play();
                    DO_SEGMENT = true;
                }
            }

            if (DialogueBox.DIALOGUE_DISPLAY == false)
            {
                // The teardown runs once: clearing DO_CUTSCENE and setting CUTSCENE_COMPLETED fail
                // the outer check and block the trigger until a respawn re-arms it.
                CamFollowPlayer.DO_CAM_ZOOM_CHARACTER = false;
                CamFollowPlayer.DO_CAM_RESET = true;
                CamFollowPlayer.ChangeTarget("player");

                GlobalVars.PLAYER_CONTROLLER = true;  
                // Both enemies are deactivated again; segment 0 is what activates them, so they
                // are active only while the scene runs.
                enemy_00.SetActive(false);
                enemy_01.SetActive(false);
                SoundMixer.FADE_IN_MUSIC_TRACK = true;
                SoundMixer.PLAY_TRACK_DREAMING_CITY = true;
                CamCutObj.SetActive(true);
                
                DO_SEGMENT = false;
                CUTSCENE_COMPLETED = true;
                DO_CUTSCENE = false;
                parObj.SetActive(false);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Fires only for the tagged player while alive, and only when the scene is neither running
        // nor completed.
        if (col.gameObject.tag == "player" && Player.player_health > 0 && DO_CUTSCENE == false && CUTSCENE_COMPLETED == false)
        {
            GlobalVars.PLAYER_CONTROLLER = false;
            player.playerAnim.Play(PLAYER_STATE);
            // The player's x is snapped to this trigger's own position rather than to a separate
            // marker, and y is kept.
            player.transform.position = new Vector2(transform.position.x, player.transform.position.y);
            dialogueBoxObj.GetComponent<DialogueBox>().text_invest = text_asset;
            dialogueBox.textLines = (dialogueBox.text_invest.text.Split('\n'));
            // Stores the last line index of the split text, so 3 lines give 2.
            dialogueBox.segment_count_total = dialogueBox.textLines.Length - 1;
            dialogueBox.DisplayDialogue(DIALOGUE_STRINGS);
            DO_CUTSCENE = true;
        }
    }

}
