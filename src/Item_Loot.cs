/*
 * Opens a loot menu when the player interacts at this spot. The player's area collider must be in
 * the trigger, there must be no hostility, and the reject button must be active in one of four
 * animation states. The player is then moved and turned into place, control is taken, the menu and
 * a sound play, and the camera may zoom or close in. OPEN_DIALOGUE blocks reopening until a
 * delayed reset, queued after the menu and tutorial box close, plays a closing sound and clears
 * it; a global respawn also clears it and hides the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class Item_Loot : MonoBehaviour
{
    [Header("REFERENCES & SETUPS")]
    [SerializeField] private GameObject[] parentObj = default;        //The spesified tag of all objects,
    /// <summary>
    /// This serialized field hides the inherited Component.transform, so every use of transform in
    /// this class means the Transform set in the Inspector.
    /// </summary>
    [SerializeField] private Transform transform = default;
    [SerializeField] private GameObject globalAudioObj = default;
    [HideInInspector] private GlobalAudio globalAudio = default;

    [Header("Sound Channel")]
    [SerializeField] private AudioSource Channel_00 = default;
    [SerializeField] private AudioSource Channel_01 = default;

    [Header("Audio Clips")]
    [SerializeField] private AudioClip Sound_00 = default;
    [SerializeField] private AudioClip Sound_01 = default;

    [HideInInspector] private GameObject playerObj = default;
    private Player player;

    [Header("FLAGS & SETUPS")]
    [SerializeField] private bool ACTIVE = default;
    [SerializeField] private bool PLAYER_FACE_RIGHT = default;
    [HideInInspector] private bool OPEN_DIALOGUE;
    [SerializeField] private string PLAYER_ANIMATED_STATE = default;
    [SerializeField] private bool SHOULD_CAM_ZOOM = default;
    [SerializeField] private GameObject CameraObj = default;
    [Header("If CAM should animate, which anim state should be used")]
    [SerializeField] private string CAM_ANIMATION = default;
    [SerializeField] private bool SHOULD_CAM_CLOSE_SHOT = default;
    [Header("OBJECT TO USE TAG FROM")]
    [SerializeField] private Transform parentTag = default;

    [Header("ACTIVATE MENU")]
    [SerializeField] private GameObject Loot_Menu = default;

    private void Awake()
    {
        // Collects every object tagged INVESTIGATE in the scene, not just this one; the camera
        // loops below run once per entry.
        parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");

        playerObj = GameObject.FindGameObjectWithTag("player");
        player = playerObj.GetComponent<Player>();
    }

    private void FixedUpdate()
    {
        // This runs every physics step while the respawn flag holds; clearing OPEN_DIALOGUE here
        // does not cancel a reset already queued with Invoke.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            Loot_Menu.SetActive(false);

            OPEN_DIALOGUE = false;
        }
    }


    private void OnTriggerStay2D(Collider2D other)
    {
        if (ACTIVE == true)
        {
            if(GlobalVars.HOSTILITY == false)
            {
                if (other.gameObject.tag == "player_area")
                {
                    if (OPEN_DIALOGUE == false)
                    {
                        // Because && binds tighter than ||, each of the four state checks also
                        // needs btn_reject_active to be true.
                        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && player.btn_reject_active == true ||
                            player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("reject_soul") && player.btn_reject_active == true ||
                                player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") && player.btn_reject_active == true ||
                                    player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating") && player.btn_reject_active == true)
                        {
                            // Only the x coordinate is matched to the spot; the player keeps its
                            // own height.
                            player.playTransForm.position = new Vector2(transform.position.x, player.playTransForm.position.y);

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

                            if (OPEN_DIALOGUE == false)
                            {
                                player.playerAnim.Play(PLAYER_ANIMATED_STATE);
                            }

                            Loot_Menu.SetActive(true);
                            GlobalVars.LOOT_SCREEN = true;

                            Channel_00.clip = Sound_00;
                            Channel_00.Play();

                            if (SHOULD_CAM_ZOOM == true)
                            {
                                // Repeats the same activation once per INVESTIGATE object; with no
                                // such object in the scene, the camera is left untouched.
                                foreach (GameObject g in parentObj)
                                {
                                    CameraObj.SetActive(true);
                                    CameraObj.GetComponentInChildren<Animator>().Play(CAM_ANIMATION);
                                }
                            }

                            // The close shot follows the same rule: it is set only if at least one
                            // INVESTIGATE object exists.
                            if (SHOULD_CAM_CLOSE_SHOT == true)
                            {
                                foreach (GameObject g in parentObj)
                                {
                                    CamFollowPlayer.ChangeTarget(player.tag);

                                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
                                }
                            }

                            // Nothing in this class gives control back; ResetInvestigation only
                            // plays a sound and clears the flag.
                            GlobalVars.PLAYER_CONTROLLER = false;

                            OPEN_DIALOGUE = true;
                        }
                    }
                }

                // Once the tutorial dialogue is hidden and the loot menu has closed, this schedules
                // a single reset; no further one is queued while it is pending.
                if (OPEN_DIALOGUE == true)
                {
                    if (TutorialBox.DIALOGUE_DISPLAY == false && Loot_Menu.activeSelf == false && !IsInvoking("ResetInvestigation"))
                    {
                        // The reset is queued only while the player's area is still inside the
                        // trigger, since this check lives in OnTriggerStay2D; Invoke waits 2
                        // seconds of scaled game time.
                        Invoke("ResetInvestigation", 2.0f);
                    }
                }
            }
        }
    }

    private void ResetInvestigation()
    {
        // Clearing OPEN_DIALOGUE lets the next qualifying interaction open the menu again.
        Channel_00.clip = Sound_01;
        Channel_00.Play();

        OPEN_DIALOGUE = false;
    }
}
