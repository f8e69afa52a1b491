/*
 * Puts the player at a room entry point and can start the TERRICK_CUTSCENE object. Start finds the
 * cameras and player by tag. It turns the cutscene on while GameManager.OBJECTIVE_MEET_THE_BOSS is
 * false. Half a second later, StartupPos moves the player to left_point or right_point, chosen by
 * GlobalVars.ROOM_START_AT, and flips them to face into the room.
 */
using UnityEngine;

public class NLCO_HQ_Third_Floor : MonoBehaviour
{
    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField]
    private GameObject playerOBJ;
    [SerializeField]
    private Player player;
    [HideInInspector]
    private GameObject screen;
    [HideInInspector]
    private GameObject screenHUD;
    [SerializeField]
    private GameObject left_point;
    [SerializeField]
    private GameObject right_point;
    [Header("GENERAL REF")]
    [HideInInspector]
    private GameObject cam;
    [SerializeField]
    private GlobalAudio globalAudio;
    [SerializeField]
    private GameObject TERRICK_CUTSCENE;

    // Start is called before the first frame update
    private void Start()
    {
        this.screen = GameObject.FindGameObjectWithTag("MainCamera");
        this.screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
        this.cam = GameObject.FindGameObjectWithTag("MainCamera");
        this.playerOBJ = GameObject.FindGameObjectWithTag("player");
        this.player = playerOBJ.GetComponent<Player>();
        this.cam = GameObject.FindGameObjectWithTag("MainCamera");

        if (GameManager.OBJECTIVE_MEET_THE_BOSS == false)
            TERRICK_CUTSCENE.SetActive(true);

        // Invoke finds the method by its string name, so renaming StartupPos breaks this call with
        // no compile error.
        Invoke("StartupPos", 0.5f);

    }

    private void Awake()
    {
       
    }

    // Update is called once per frame
    private void Update()
    {
        
    }

    private void BgmMusic()
    {
        // Sets the stage music index to -1 and raises the mixer flags that fade out the current
        // track and ask for the Dreaming City track.
        GlobalVars.STAGE_AREA_MUSIC = -1;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.PLAY_TRACK_DREAMING_CITY = true;
    }

    private void StartupPos()
    {
        // Any value other than "LEFT" or "RIGHT" leaves the player where the scene placed them.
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

}
