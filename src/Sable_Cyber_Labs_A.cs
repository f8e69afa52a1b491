/*
 * Runs a lab room. Start clears hostility, fades out the black screen, restores the saved data pad
 * state and puts the player at the left or right entry. Update keeps the black screen by the
 * camera. While GlobalVars.RESPAWN_ENEMIES is set, Update also resets the one-shot flags and moves
 * the player and camera to a reached checkpoint; a second later Delayed turns off the firewall and
 * hides the first enemy and the cutscene. Once enemy_02 is knocked out, Update opens DOOR_02 and
 * releases enemy_03. The first playback of the desktop video is rewarded with the data pad, a save
 * flag, a note and a clue sound.
 */
using UnityEngine;
using Spine;

public class Sable_Cyber_Labs_A : MonoBehaviour
{

    [Header("PLAYER'S SKIN & SETUP")]
    [SerializeField]
    private Player player;
    [Header("REFERENCES")]
    [HideInInspector]
    private GameObject cam;
    [SerializeField]
    private SentientEnemy enemy_01;
    [SerializeField]
    private SentientEnemy enemy_02;
    [SerializeField]
    private GameObject enemy_OBJ_01;
    [SerializeField]
    private GameObject enemy_OBJ_03;
    [SerializeField]
    private FireWall fireWall;
    [SerializeField]
    private SentientEnemy enemy_03;
    [SerializeField]
    private LockedDoor DOOR_02;
    [SerializeField]
    private Popups SPIRIT_DEKTOP_DEVICE_01;
    [SerializeField]
    private DataPad DATA_PAD_01;
    [SerializeField]
    private CheckPoint check_point_00;
    [SerializeField]
    private CheckPoint check_point_01;
    [SerializeField]
    private GameObject cutscene;
    [SerializeField]
    private GameObject noteWorthy;
    [SerializeField]
    private GlobalAudio globalAudio;
    [SerializeField]
    private GameObject left_point;
    [SerializeField]
    private GameObject right_point;

    /// <summary>
    /// One-shot guards: 00 covers the door and enemy_03 release, 01 covers the video reward;
    /// respawn clears both.
    /// </summary>
    private bool DO_TASK_ONCE_00 = false;
    private bool DO_TASK_ONCE_01 = false;

    void Start()
    {
        GlobalVars.HOSTILITY = false;
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        if (GameManager.Bscreen != null)
        {
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1, cam.transform.position.y + 1, 0);
            GameManager.BLACK_SCREEN_FADE_OUT = true;
        }

        if (GridScreenClass.screenTimer > 0)
        {
            GridScreenClass.screenTimer = 680;
        }

        if (GameManager.SAVE_LOCATION_CYBER_LAB_A_01)
        {
            this.DATA_PAD_01.ACTIVE = true;
            // Marking the reward done on a saved run stops the note and clue sound from repeating.
            this.DO_TASK_ONCE_01 = true;
        }

        // Any other value keeps the player where the scene placed them.
        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            player.transform.position = left_point.transform.position;

            if (!player.facingRight)
            {
                player.FlipPlayer();
            }
        }

        if (GlobalVars.ROOM_START_AT == "RIGHT")
        {
            player.transform.position = right_point.transform.position;

            if (player.facingRight)
            {
                player.FlipPlayer();
            }
        }
        
    }

    private void Update()
    {

        if (GameManager.Bscreen != null)
        {
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1, cam.transform.position.y + 1, 0);
        }

        if (GlobalVars.RESPAWN_ENEMIES)
        {
            this.DO_TASK_ONCE_00 = false;
            this.DO_TASK_ONCE_01 = false;
            this.enemy_OBJ_03.SetActive(false);

            // Only checkpoint 01 reached goes to checkPoint01; checkpoint 00 reached, with or
            // without 01, goes to checkPoint00; if neither is reached, nothing moves.
            if (this.check_point_00.CHECK_POINT_REACHED == false && this.check_point_01.CHECK_POINT_REACHED == true)
            {
                checkPoint01();
            }
            else if (this.check_point_00.CHECK_POINT_REACHED == true && this.check_point_01.CHECK_POINT_REACHED == true
                || this.check_point_00.CHECK_POINT_REACHED == true && this.check_point_01.CHECK_POINT_REACHED == false)
            {
                checkPoint00();
            }
            else
            {

            }

        }

        if (this.enemy_01.MIND_STATE_HOSTILE)
        {
            // Held at 90 on every frame while the enemy stays hostile.
            this.enemy_01.TRUST_RATE = 90;
        }
                

        if (!DO_TASK_ONCE_00)
        {
            if (this.enemy_02.ENEMY_KO)
            {
                if (this.enemy_03 != null)
                {
                    enemy_OBJ_03.SetActive(true);
                    this.enemy_03.FlipEnemy();
                    this.enemy_03.enemyAnim.Play("evade");
                }

                if (this.DOOR_02 != null)
                {
                    this.DOOR_02.LOCKED = false;
                    this.DOOR_02.doorAnim.Play("Door_open");
                    // Setting the flag here, after the door opens, ends this block for the rest of
                    // the round.
                    this.DO_TASK_ONCE_00 = true;
                }
            }
        }

        if (!DO_TASK_ONCE_01 && this.SPIRIT_DEKTOP_DEVICE_01 != null)
        {
            if (this.SPIRIT_DEKTOP_DEVICE_01.VIDEO_ACTIVE)
            {
                this.DATA_PAD_01.ACTIVE = true;
                GameManager.SAVE_LOCATION_CYBER_LAB_A_01 = true;

                // The note appears 8 units left of and 8 units above the player; the returned
                // object is not kept.
                GameObject noteOBJ = Instantiate(noteWorthy, new Vector2(player.transform.position.x - 8, player.transform.position.y + 8), Quaternion.Euler(new Vector3(0, 0, 0)));
                this.globalAudio.Event_clue();
                this.DO_TASK_ONCE_01 = true;
            }
        }
    }

    private void StartAmbienceTrack()
    {
        GlobalVars.STAGE_AREA_MUSIC = 1;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
    }
    /// <summary>
    /// The same skin setup as in Sable_Avenue: detective skin, hat and dress overlays, layer 9 at
    /// full weight, cape_idle and SKIN_HUNTER 3.
    /// </summary>
    private void DetectiveSkin()
    {
        if (player != null)
        {
            player.pSkeleton.skeleton.SetSkin("DetectiveSkin");
            player.pSkeleton.skeleton.SetAttachment("Bone_hat", "hat");
            player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_left", "dress_overlay_left");
            player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_right", "dress_overlay_right");

            player.playerAnim.SetLayerWeight(9, 1);
            player.playerAnim.Play("cape_idle");
            player.SKIN_HUNTER = 3;
        }
    }

    private void checkPoint00()
    {
        // Also restores the save flag and data pad; checkPoint01 does neither.
        GameManager.SAVE_LOCATION_CYBER_LAB_A_01 = true;

        player.transform.position = new Vector2(check_point_00.transform.position.x, check_point_00.transform.position.y);
        // The camera is snapped onto the player, while checkPoint01 puts it one unit lower.
        cam.transform.position = new Vector2(player.transform.position.x, player.transform.position.y);

        this.DATA_PAD_01.ACTIVE = true;
        // Delayed first runs after 1 s. Its CancelInvoke() stops this repeat and every other
        // pending Invoke on this component, including copies queued by later respawn frames.
        InvokeRepeating("Delayed", 1f, 0.5f);

        // After a checkpoint respawn the player faces right.
        if (!player.facingRight)
        {
            player.FlipPlayer();
        }
    }

    private void checkPoint01()
    {
        player.transform.position = new Vector2(check_point_01.transform.position.x, check_point_01.transform.position.y);
        cam.transform.position = new Vector2(player.transform.position.x, player.transform.position.y - 1);
        InvokeRepeating("Delayed", 1f, 0.5f);

        if (!player.facingRight)
        {
            player.FlipPlayer();
        }
    }

    private void Delayed()
    {
        fireWall.DEACTIVATED = true;
        this.enemy_OBJ_01.SetActive(false);
        this.cutscene.SetActive(false);
        CancelInvoke();
    }

}
