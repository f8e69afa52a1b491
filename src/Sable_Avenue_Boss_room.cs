/*
 * Sets up a boss room and sends the chasing boss back to a start point after a respawn. Awake
 * finds the cameras, player and inventory by tag. Start runs after Awake; it restores the
 * seduction tally to its maximum, clears hostility, gives control back to the player and fades out
 * the black screen. On each physics step while GlobalVars.RESPAWN_ENEMIES is set, FixedUpdate
 * moves BOSS_CHASE_NEON to chk_pt_01 once that checkpoint is reached, and to spawn_pt_01 before
 * then.
 */
using UnityEngine;

public class Sable_Avenue_Boss_room : MonoBehaviour
{
    [Header("REFERENCES")]
    [HideInInspector]
    private GameObject main_inv_OBJ;

    [Header("PLAYER / OBJECT SETUPS")]
    [HideInInspector]
    private GameObject playerOBJ;
    [HideInInspector]
    private Player player;
    [HideInInspector]
    private GameObject screen;
    [HideInInspector]
    private GameObject screenHUD;
    [SerializeField]
    private GameObject left_point;
    [SerializeField]
    private GameObject right_point;
    [SerializeField]
    private GameObject middle_point;
    [Header("GENERAL REF")]
    [HideInInspector]
    private GameObject cam;
    [SerializeField]
    private GlobalAudio globalAudio;
    [SerializeField]
    private BossChaseType BOSS_CHASE_NEON;
    [Header("Checkpoint References - for Neon Heart")]
    [SerializeField]
    private GameObject spawn_pt_01;
    [SerializeField]
    private CheckPoint chk_pt_01;


    // Use this for initialization
    private void Start()
    {
        GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX;
        GlobalVars.HOSTILITY = false;
        GlobalVars.PLAYER_CONTROLLER = true;

        cam = GameObject.FindGameObjectWithTag("MainCamera");

        if (GameManager.Bscreen != null)
        {
            // The black screen is placed one unit right of and one unit above the camera before
            // its fade-out is requested.
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1, cam.transform.position.y + 1, 0);
            GameManager.BLACK_SCREEN_FADE_OUT = true;
        }

        if (GridScreenClass.screenTimer > 0)
        {
            // Only a running timer is restarted at 680.
            GridScreenClass.screenTimer = 680;
        }

    }

    // Use this for initialization
    private void Awake()
    {

        screen = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        playerOBJ = GameObject.FindGameObjectWithTag("player");
        // If no object has the "player" tag, playerOBJ is null and this line throws.
        player = playerOBJ.GetComponent<Player>();

        main_inv_OBJ = GameObject.FindGameObjectWithTag("inventory");

        cam = GameObject.FindGameObjectWithTag("MainCamera");

    }

    private void FixedUpdate()
    {

        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            if (!this.chk_pt_01.CHECK_POINT_REACHED)
            {
                this.BOSS_CHASE_NEON.transform.position = this.spawn_pt_01.transform.position;
            }
            else
            {
                this.BOSS_CHASE_NEON.transform.position = this.chk_pt_01.transform.position;
            }
        }

    }

    private void BgmMusic()
    {
        // Both music helpers set STAGE_AREA_MUSIC to 2 and fade the current track; they differ
        // only in whether the boss track or the ambience track is requested.
        GlobalVars.STAGE_AREA_MUSIC = 2;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.PLAY_TRACK_BOSS_ONE = true;
    }

    private void StartAmbienceTrack()
    {
        GlobalVars.STAGE_AREA_MUSIC = 2;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
    }


}
