/*
 * Lets the player inspect an item while ACTIVE is set and GlobalVars.HOSTILITY is false. The
 * player area in the trigger, with the reject button active in one of three player states, moves
 * and turns the player to the item, plays PLAYER_ANIMATED_STATE, and loads text_asset into the
 * DialogueBox and shows it. It can also retarget the camera or start a cutscene, and it sets
 * GlobalVars.PLAYER_CONTROLLER to false. OPEN_DIALOGUE then blocks a second start until
 * ResetInvestigation clears it two seconds after the box closes. Awake needs objects tagged
 * dialogue, MainCamera and player.
 */
using UnityEngine;

public class Item_ivestigate : MonoBehaviour
{

    [Header("REFERENCES & SETUPS")]
    [SerializeField]
    private GameObject[] parentObj;

    [SerializeField]
    private GameObject parentItem;

    /// <summary>
    /// This field hides the inherited Component.transform, so transform.position below reads the
    /// assigned Transform, not the object this script sits on.
    /// </summary>
    [SerializeField]
    private Transform transform;

    [SerializeField]
    public TextAsset text_asset;

    [HideInInspector]
    private GameObject dialogueObj;

    [SerializeField]
    private GameObject cutsceneObj;

    [HideInInspector]
    private GameObject globalAudioObj;

    [HideInInspector]
    private GlobalAudio globalAudio;

    [HideInInspector]
    private GameObject playerObj;

    private Player player;

    [Header("FLAGS & SETUPS")]
    [SerializeField]
    private bool ACTIVE;

    [SerializeField]
    private bool PLAYER_FACE_RIGHT;

    [HideInInspector]
    private bool OPEN_DIALOGUE;

    [SerializeField]
    private string PLAYER_ANIMATED_STATE;

    [SerializeField]
    private string DIALOGUE_STRINGS;

    [SerializeField]
    private bool SHOULD_CAM_ZOOM;

    [SerializeField]
    private bool SHOULD_CAM_CLOSE_SHOT;

    [SerializeField]
    private bool SHOULD_CONSUME;

    [SerializeField]
    private bool SHOULD_CUTSCENE;

    void Awake()
    {
        // Replaces any inspector value with every INVESTIGATE-tagged object in the scene at Awake.
        parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");
        dialogueObj = GameObject.FindGameObjectWithTag("dialogue");
        globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = globalAudioObj.GetComponent<GlobalAudio>();
        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    void FixedUpdate()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            OPEN_DIALOGUE = false;

            // Reactivates every INVESTIGATE object, which brings back consumed items that carry
            // that tag.
            foreach (GameObject obj in parentObj)
            {
                obj.SetActive(true);
            }

        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (ACTIVE && !GlobalVars.HOSTILITY)
        {
            if (other.gameObject.tag == "player_area" && OPEN_DIALOGUE == false)
            {                   // touch dialogue trigger area
                if ((player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && player.btn_reject_active) ||
                   (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("reject_soul") && player.btn_reject_active) ||
                    (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") && player.btn_reject_active))
                {

                    // Only x moves to the item; the player's y is kept.
                    player.playTransForm.position = new Vector2(transform.position.x, player.playTransForm.position.y);

                    #region FACE CHECKS
                    if (PLAYER_FACE_RIGHT)
                    {
                        if (!player.facingRight)
                        {
                            player.FlipPlayer();
                        }

                    }
                    else
                    {
                        if (player.facingRight)
                        {
                            player.FlipPlayer();
                        }
                    }
                    #endregion

                    if (!OPEN_DIALOGUE)
                    {
                        player.playerAnim.Play(PLAYER_ANIMATED_STATE);
                    }

                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset;
                    // Splits on newline and stores the last index. Text with lines a, b and c
                    // gives three lines and a total of 2, and a trailing newline adds an empty
                    // final line, raising the total by one.
                    dialogueObj.GetComponent<DialogueBox>().textLines = dialogueObj.GetComponent<DialogueBox>().text_invest.text.Split('\n');
                    dialogueObj.GetComponent<DialogueBox>().segment_count_total = dialogueObj.GetComponent<DialogueBox>().textLines.Length - 1;

                    dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS);

                    #region camera func
                    if (SHOULD_CAM_ZOOM)
                    {
                        foreach (GameObject obj in parentObj)
                        {
                            CamFollowPlayer.ChangeTarget(player.tag);
                            CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
                        }
                    }

                    if (SHOULD_CAM_CLOSE_SHOT)
                    {
                        foreach (GameObject obj in parentObj)
                        {
                            CamFollowPlayer.ChangeTarget(player.tag);
                            CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
                        }
                    }

                    if (SHOULD_CUTSCENE && cutsceneObj != null)
                    {
                        cutsceneObj.SetActive(true);
                    }
                    #endregion
                    // Setting OPEN_DIALOGUE keeps the start block from running again on the next
                    // step.
                    GlobalVars.PLAYER_CONTROLLER = false;
                    OPEN_DIALOGUE = true;

                }
            }

            // This is not tied to the collider's tag, so any collider staying in the trigger after
            // the box closes reaches it. Each such step schedules another ResetInvestigation call
            // two seconds out.
            if (OPEN_DIALOGUE && DialogueBox.DIALOGUE_DISPLAY == false)
            {
                if (SHOULD_CONSUME)
                {
                    foreach (GameObject obj in parentObj)
                    {
                        globalAudio.MenuPause();
                        // The respawn reset only reactivates objects in parentObj, so parentItem
                        // returns only if it is among them.
                        parentItem.SetActive(false);
                    }
                }

                Invoke("ResetInvestigation", 2);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke. Clearing the flag lets the item be inspected again.
    /// </summary>
    void ResetInvestigation()
    {
        OPEN_DIALOGUE = false;
    }
}
