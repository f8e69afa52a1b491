/*
 * Runs an investigation spot that opens dialogue and, for one scripted exchange, a timed cutscene.
 * OnTriggerStay2D starts the dialogue either on the reject button from certain states or once
 * automatically; it moves and turns the player, takes control and sets the camera. FixedUpdate
 * then watches the dialogue box's segment_count to fire one-shot events. At segment 5 it spawns a
 * hostile enemy and starts a tick-counted run of camera moves, enemy actions and slow motion that
 * ends by handing control back. A delayed reset, the end of that run or a global respawn clears
 * OPEN_DIALOGUE, which blocks re-entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class Ivestigate_cutscene : MonoBehaviour
{
    [Header("REFERENCES & SETUPS")]
    [SerializeField] private GameObject[] parentObj = default;        //The spesified tag of all objects,
    /// <summary>
    /// This serialized field hides the inherited Component.transform, so transform here means the
    /// Transform set in the Inspector.
    /// </summary>
    [SerializeField] private Transform transform = default;
    [SerializeField] public TextAsset text_asset = default;
    [HideInInspector] private GameObject dialogueObj = default;
    [HideInInspector] private DialogueBox dialogueBox = default;
    [HideInInspector] private GameObject playerObj = default;
    private Player player;
    [Header("TRIGGERED AUTOMATICALLY OR BY PRESSING CONFIRM?")]
    [SerializeField] private bool TRIGGER_AUTOMATICALLY = default;
    /// <summary>
    /// Awake copies the Inspector value here so a respawn can re-arm an automatic trigger after it
    /// has fired and cleared TRIGGER_AUTOMATICALLY.
    /// </summary>
    [HideInInspector] private bool TRIGGER_AUTOMATICALLY_RESPAWN;

    [Header("FLAGS & SETUPS")]
    [SerializeField] private bool ACTIVE = default;
    [SerializeField] private bool PLAYER_FACE_RIGHT = default;
    [HideInInspector] private bool OPEN_DIALOGUE;
    [SerializeField] private string PLAYER_ANIMATED_STATE = default;
    [SerializeField] private string DIALOGUE_STRINGS = default;
    [SerializeField] private bool SHOULD_CAM_ZOOM = default;
    [SerializeField] private bool SHOULD_CAM_CLOSE_SHOT = default;

    [HideInInspector] private bool CINEMATIC_SEQUENCE;
    [Header("CAMERA POINTS - for camera to move to, during cutscene")]
    [SerializeField] private Transform CAM_POINT_01 = default;
    [SerializeField] private Transform CAM_POINT_02 = default;
    [SerializeField] private Transform CAM_POINT_03 = default;
    [SerializeField] private Transform CAM_POINT_04 = default;
    /// <summary>
    /// Step counters for the segment 4 and segment 5 events. Each rises to trigger_animation_total
    /// (5) and stops there, and its event fires only on the step it becomes 1.
    /// </summary>
    [HideInInspector] private int trigger_animation;
    private int trigger_animation_2;
    int trigger_animation_total = 5;
    /// <summary>
    /// Counts FixedUpdate calls since the cinematic started; the run acts at 20, 22, 40, 280, 350,
    /// 400 and 430.
    /// </summary>
    [HideInInspector] private int sequence_timer;
    private int sequence_timer_total;

    [Header("BESSPOKE CUTSCENE ASSETS")]
    [SerializeField] private GameObject enemySpawn = default;
    [HideInInspector] private GameObject enemyParentObj = default;
    [HideInInspector] private SentientEnemy enemy = default;
    [SerializeField] private GameObject audio_cut = default;

    private void Awake()
    {
        parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");

        dialogueObj = GameObject.FindGameObjectWithTag("dialogue");
        dialogueBox = dialogueObj.GetComponent<DialogueBox>();

        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();

        TRIGGER_AUTOMATICALLY_RESPAWN = TRIGGER_AUTOMATICALLY;
    }

    private void FixedUpdate()
    {
        // The respawn reset comes first, so OPEN_DIALOGUE is already false when the segment checks
        // below run in the same step.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            OPEN_DIALOGUE = false;

            TRIGGER_AUTOMATICALLY = TRIGGER_AUTOMATICALLY_RESPAWN;

            trigger_animation = 0;
            trigger_animation_2 = 0;

            audio_cut.SetActive(false);

            DestroyObject(enemyParentObj);
        }

        if (OPEN_DIALOGUE == true)
        {
            if (GlobalVars.PLAYER_CONTROLLER == false)                                   // Player is in cutscene
            {
                // segment_count is read on every physics step, so each check here stays true for
                // as long as the box shows that segment.
                if(dialogueBox.segment_count == 0)
                {
                    audio_cut.SetActive(true);
                }
                

                if (dialogueBox.segment_count == 4)
                {
                    audio_cut.SetActive(true);
                    dialogueBox.name_data.text = "Huru";

                    // Example: the first step on segment 4 raises the counter to 1 and plays turn.
                    // Later steps take it to 5 and stop, so turn is not replayed while segment 4
                    // lasts.
                    if (trigger_animation < trigger_animation_total) { trigger_animation++; }

                    if (trigger_animation == 1)
                    {
                        player.playerAnim.Play("turn");
                    }
                }

                if (dialogueBox.segment_count == 5)
                {
                    dialogueBox.name_data.text = string.Empty;

                    // Because this counter is cleared, turn would play again if the dialogue went
                    // back to segment 4.
                    trigger_animation = 0;

                    if (trigger_animation_2 < trigger_animation_total) { trigger_animation_2++; }

                    if (trigger_animation_2 == 1)
                    {
                        player.playerAnim.Play("investigate_02");

                         // Spawns the enemy at CAM_POINT_01 with no rotation; the timed steps
                         // below reach it through enemyParentObj.
                         enemyParentObj = Instantiate(enemySpawn, new Vector2(CAM_POINT_01.position.x, CAM_POINT_01.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));

                         enemy = enemyParentObj.GetComponentInChildren<SentientEnemy>();

                         enemyParentObj.SetActive(true);

                         enemy.START_ENEMY_FACING_LEFT = false;
                         enemy.IS_EVIL = 3;
                         enemy.MIND_STATE_NEUTRAL = false;
                         enemy.MIND_STATE_FRIENDLY = false;
                         enemy.MIND_STATE_HOSTILE = true;
                         enemy.TEAM = "B";

                         // Layers 1–3 of the enemy's Animator are zeroed before the hostile
                         // trigger; layer 3 is raised again at tick 350 for the shooting state.
                         enemyParentObj.GetComponentInChildren<Animator>().SetLayerWeight(1, 0);
                         enemyParentObj.GetComponentInChildren<Animator>().SetLayerWeight(2, 0);
                         enemyParentObj.GetComponentInChildren<Animator>().SetLayerWeight(3, 0);

                         enemyParentObj.GetComponentInChildren<Animator>().SetTrigger("do_hostile");

                         if (enemyParentObj != null)
                         {
                             Sable_Avenue.NBGangsterCutscene = enemyParentObj.GetComponentInChildren<SentientEnemy>();
                         }

                         GlobalVars.PLAYER_IN_CUTSCENE = true;

                         SoundMixer.START_MUSIC_TRACK = true;
                         SoundMixer.PLAY_TRACK_BATTLE_ONE = true;
                         SoundMixer.FADE_OUT_CHANNEL_04 = true;

                         Debug.Log("trigger_animation_2: " + trigger_animation_2);

                         // The timeline block below runs later in this same FixedUpdate, so
                         // sequence_timer reaches 1 on the spawning step and does not depend on
                         // OPEN_DIALOGUE afterwards.
                         CINEMATIC_SEQUENCE = true;

                         CamFollowPlayer.ChangeTarget(CAM_POINT_01.tag);
                    }
                }
            }
        }

        if(CINEMATIC_SEQUENCE == true)
        {                
            // Control is set to false again on every tick, so it stays with the cutscene until
            // tick 430 even if other code restores it.
            GlobalVars.PLAYER_CONTROLLER = false;      

            // Ticks follow the fixed timestep in game time: at the default 0.02 s step, tick 280
            // comes about 5.6 s after the spawn.
            sequence_timer++;

            if (sequence_timer == 20)
            {
                CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
            }

            if (sequence_timer == 22)
            {
                if (enemy.facingLeft == true)
                {
                    enemy.FlipEnemy();
                }
             }

            if (sequence_timer == 40)
            {
                enemyParentObj.GetComponentInChildren<Animator>().Play("idle_wait_2");
            }


            if (sequence_timer == 280)
            {
                enemyParentObj.GetComponentInChildren<Animator>().Play("evade");

                CamFollowPlayer.DO_CAM_RESET = true;
            }

            if (sequence_timer == 350)
            {
                enemyParentObj.GetComponentInChildren<Animator>().SetLayerWeight(3, 1);

                enemyParentObj.GetComponentInChildren<Animator>().Play("gun_aim_and_shoot_forward");

                CamFollowPlayer.ChangeTarget(CAM_POINT_02.tag);

                // Setting HOSTILITY also stops OnTriggerStay2D from starting or resetting this
                // spot, because all of its work sits behind HOSTILITY == false.
                GlobalVars.HOSTILITY = true;
            }

            if (sequence_timer == 400)
            {
                GlobalVars.HOSTILITY = true;

                CamFollowPlayer.ChangeTarget(CAM_POINT_03.tag);

                CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;

                player.playerAnim.Play("evade");

                // The 30 ticks up to 430 are 0.6 s of game time at a 0.02 s step; at a 0.3 time
                // scale that is about 2 s of real time.
                Time.timeScale = 0.3f;
            }

            if (sequence_timer == 430)
            {
                // Normal speed is restored before control returns. HOSTILITY stays true, so this
                // spot does not trigger again while it remains set.
                Time.timeScale = 1.0f;

                CamFollowPlayer.DO_CAM_RESET = true;

                CamFollowPlayer.ChangeTarget(player.tag);

                GlobalVars.PLAYER_CONTROLLER = true;

                dialogueBox.DO_TEXT_SCROLL = false;
                dialogueBox.HideDialogue();

                // Clears OPEN_DIALOGUE at once, without the 2 s delay used by the trigger path.
                ResetInvestigation();

                GlobalVars.HOSTILITY = true;

                GlobalVars.PLAYER_IN_CUTSCENE = false;

                // The timer and flag are cleared last, so the run can restart only from a new
                // segment 5 spawn.
                sequence_timer = 0;

                CINEMATIC_SEQUENCE = false;
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (ACTIVE == true)
        {
            if(GlobalVars.HOSTILITY == false)
            {
                // The manual path needs the player's area, no open dialogue, a spot that is not
                // automatic, and health above 0.
                if (other.gameObject.tag == "player_area" && OPEN_DIALOGUE == false && TRIGGER_AUTOMATICALLY == false && Player.player_health > 0)
                {
                    // Each of the three state checks needs btn_reject_active, since && binds
                    // tighter than ||. Unlike the loot spot, the investigating state is not
                    // accepted here.
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && player.btn_reject_active == true ||
                        player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("reject_soul") && player.btn_reject_active == true ||
                            player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") && player.btn_reject_active == true)
                    {
                        // Clearing the counters lets the segment 4 and 5 events fire once more in
                        // this dialogue.
                        trigger_animation = 0;
                        trigger_animation_2 = 0;

                        player.playTransForm.position = new Vector2(transform.position.x, transform.position.y);

                        if (PLAYER_FACE_RIGHT == true)
                        {
                            if (player.facingRight == false)
                            {
                                player.FlipPlayer();
                            }
                        }
                        else
                        {
                            if (player.facingRight == true)
                            {
                                player.FlipPlayer();
                            }
                        }

                        player.playerAnim.Play(PLAYER_ANIMATED_STATE);

                        dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset;

                        dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS);

                        if (SHOULD_CAM_ZOOM == true)
                        {
                            // As in the loot spot, this loop runs once per INVESTIGATE object, so
                            // with none in the scene the camera is not changed.
                            foreach (GameObject g in parentObj)
                            {
                                CamFollowPlayer.ChangeTarget(player.tag);

                                CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
                            }
                        }

                        if(SHOULD_CAM_CLOSE_SHOT == true)
                        {
                            foreach (GameObject g in parentObj)
                            {
                                CamFollowPlayer.ChangeTarget(player.tag);

                                CamFollowPlayer.DO_CAM_CLOSE_SHOT = true; 
                            }
                        }

                        GlobalVars.PLAYER_CONTROLLER = false;

                        OPEN_DIALOGUE = true;
                    }
                }
                else if (other.gameObject.tag == "player_area" && OPEN_DIALOGUE == false && TRIGGER_AUTOMATICALLY == true && Player.player_health > 0)
                {
                    trigger_animation = 0;
                    trigger_animation_2 = 0;

                    player.playTransForm.position = new Vector2(transform.position.x, transform.position.y);

                    if (PLAYER_FACE_RIGHT == true)
                    {
                        if (player.facingRight == false)
                        {
                            player.FlipPlayer();
                        }
                    }
                    else
                    {
                        if (player.facingRight == true)
                        {
                            player.FlipPlayer();
                        }
                    }

                    player.playerAnim.Play(PLAYER_ANIMATED_STATE);

                    dialogueObj.GetComponent<DialogueBox>().text_invest = text_asset;

                    dialogueObj.GetComponent<DialogueBox>().DisplayDialogue(DIALOGUE_STRINGS);

                    if (SHOULD_CAM_ZOOM == true)
                    {
                        foreach (GameObject g in parentObj)
                        {
                            CamFollowPlayer.ChangeTarget(player.tag);

                            CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
                        }
                    }

                    if(SHOULD_CAM_CLOSE_SHOT == true)
                    {
                        foreach (GameObject g in parentObj)
                        {
                            CamFollowPlayer.ChangeTarget(player.tag);

                            CamFollowPlayer.DO_CAM_CLOSE_SHOT = true; 
                        }
                    }

                    GlobalVars.PLAYER_CONTROLLER = false;

                    OPEN_DIALOGUE = true;

                    // Clearing the flag makes the automatic start fire only once; the copy saved
                    // in Awake restores it on respawn.
                    TRIGGER_AUTOMATICALLY = false;
                }

                // Once the dialogue is hidden, this schedules a single reset; no further one is
                // queued while it is pending.
                if (OPEN_DIALOGUE == true)
                {
                    if (DialogueBox.DIALOGUE_DISPLAY == false && !IsInvoking("ResetInvestigation"))
                    {
                        Invoke("ResetInvestigation", 2.0f);
                    }
                }
            }
        }
    }

    private void ResetInvestigation()
    {
        // Called by the delayed Invoke and at the end of the cinematic; it clears only
        // OPEN_DIALOGUE and leaves control and camera as they are.
        OPEN_DIALOGUE = false;
    }
}
