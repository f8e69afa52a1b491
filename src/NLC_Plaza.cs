/*
 * Runs one room's scripted events from shared progress values. Awake finds the player, cameras and
 * inventory by tag, and Start restores puzzle objects from GameManager case progress. Half a
 * second later, StartupPos places the player at the entry named by GlobalVars.ROOM_START_AT. Each
 * frame, Update starts a leader cutscene once the gang leader is beaten, befriended or killed, and
 * re-applies door, case and item visibility from case progress.
 */
using UnityEngine;

public class NLC_Plaza : MonoBehaviour
{
    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField] private GameObject playerOBJ;
    [SerializeField] private Player player;
    [HideInInspector] private GameObject screen;
    [HideInInspector] private GameObject screenHUD;
    [SerializeField] private GameObject left_point;
    [SerializeField] private GameObject right_point;
    [SerializeField] private GameObject middle_point;

    [Header("GENERAL REF")]
    [HideInInspector] private GameObject cam;
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Cutscene - Good/Bad outcome")]
    [SerializeField] private GameObject CutsceneSetup;
    [SerializeField] private GameObject CutsceneGood;
    [SerializeField] private GameObject CutsceneBad;
    [SerializeField] private SentientEnemy gangLeader;

    /// <summary>
    /// Makes the leader cutscene fire once. It is set after either outcome and cleared only by the
    /// enemy-respawn branch in Update.
    /// </summary>
    bool do_cut_setup = false;
    bool do_cut_good = false;
    bool do_cut_bad = false;

    [SerializeField] private GameObject wScreen;

    [SerializeField] private GameObject position_A;
    [SerializeField] private GameObject position_B;
    [SerializeField] private GameObject position_C;

    [Header("Puzzles...")]
    [SerializeField] public LockedDoor door;
    [SerializeField] public GameObject case_O1;
    [SerializeField] public GameObject case_O2;
    [SerializeField] public GameObject case_O2_inv;
    [SerializeField] public GameObject case_O2_cut;
    [SerializeField] public GameObject case_O2_save_point;
    [SerializeField] public GameObject loot_in_safe;
    [SerializeField] public GameObject item_obj;

    [Header("PASSIVE ITEM - gets used automatically to trigger cutscene")]
    [SerializeField] private string REQUEST_ITEM_STRING = null;
    [HideInInspector] private GameObject main_inv_OBJ;

    // Start is called before the first frame update
    void Start()
    {
        if (GameManager.CASE_PROGRESS_01 == 1)
        {
            loot_in_safe.SetActive(true);
        }

        if (GameManager.CASE_PROGRESS_02 == 0)
        {
            case_O2_inv.SetActive(true);
        }

        // StartupPos is invoked by name, so renaming it breaks this call without a compile error.
        Invoke("StartupPos", .5f);
    }

    void Awake()
    {
        screen = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");

        //main player camera
        //main camera
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        //player obj and script
        playerOBJ = GameObject.FindGameObjectWithTag("player");
        // The tagged lookups here overwrite any Inspector values for playerOBJ and player.
        player = playerOBJ.GetComponent<Player>();

        //main inventory
        main_inv_OBJ = GameObject.FindGameObjectWithTag("inventory");

        //cam
        cam = GameObject.FindGameObjectWithTag("MainCamera");

    }

    // Update is called once per frame
    void Update()
    {
        // On enemy respawn the setup cutscene is hidden, but the guard is cleared only while case
        // 01 progress is 0. A finished case therefore does not replay it.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            if (GameManager.CASE_PROGRESS_01 == 0)
            {
                do_cut_setup = false;
            }
            CutsceneSetup.SetActive(false);
        }

        if (do_cut_setup == false)
        {
            // KO or friendly leads to CutsceneSetup, and death leads to CutsceneGood. A leader
            // flagged both KO and dead takes the first branch.
            if (gangLeader.ENEMY_KO == true || gangLeader.MIND_STATE_FRIENDLY == true)
            {
                WhiteScreen();
                CutsceneSetup.SetActive(true);
                player.transform.position = position_A.transform.position;
                gangLeader.transform.position = position_B.transform.position;
                do_cut_setup = true;
            }
            else if (gangLeader.ENEMY_DEAD == true)
            {
                WhiteScreen();
                CutsceneGood.SetActive(true);
                player.transform.position = position_A.transform.position;
                gangLeader.transform.position = position_B.transform.position;
                do_cut_setup = true;
            }
        }

        // These checks run every frame, so the objects follow case progress changed during play.
        // Case 02 at 1 or 2 shows the item; at 3 it hides the item and shows the save point.
        if (GameManager.CASE_PROGRESS_01 == 1)
        {
            door.LOCKED = false;
            case_O1.SetActive(false);
            loot_in_safe.SetActive(true);
        }

        if (GameManager.CASE_PROGRESS_02 == 1 || GameManager.CASE_PROGRESS_02 == 2)
        {
            item_obj.SetActive(true);
        }

        if (GameManager.CASE_PROGRESS_02 == 3)
        {
            case_O2_save_point.SetActive(true);
            item_obj.SetActive(false);
        }

    }

    void BgmMusic()
    {
        // Raises the flag that SoundMixer.Update consumes on its next frame to stop the BGM and
        // ambience channels.
        SoundMixer.STOP_TRACK_TITLE = true;
    }

    void WhiteScreen()
    {
        // The flash spawns two units right of and above the player. The returned instance is not
        // stored.
        GameObject w_screen = Instantiate(wScreen, new Vector2(playerOBJ.transform.position.x + 2f, playerOBJ.transform.position.y + 2f), Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    void StartupPos()
    {
        // LEFT faces the player right, while RIGHT and MIDDLE face it left. FlipPlayer is called
        // only when facingRight disagrees with that direction, and any other string leaves the
        // player where it is.
        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            player.transform.position = left_point.transform.position;

            if (player.facingRight == false)
            {
                player.FlipPlayer();
            }
        }

        if (GlobalVars.ROOM_START_AT == "RIGHT")
        {
            player.transform.position = right_point.transform.position;

            if (player.facingRight == true)
            {
                player.FlipPlayer();
            }
        }

        if (GlobalVars.ROOM_START_AT == "MIDDLE")
        {
            player.transform.position = middle_point.transform.position;

            if (player.facingRight == true)
            {
                player.FlipPlayer();
            }
        }
    }
}
