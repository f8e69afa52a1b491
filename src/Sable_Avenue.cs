/*
 * Runs an encounter in a stage by checking shared flags on each physics step. Start fades out the
 * black screen, restarts a running grid screen timer and turns on the cutscene. FixedUpdate resets
 * the room while GlobalVars.RESPAWN_ENEMIES is set. During hostility it opens door A a little
 * after the cutscene enemy is knocked out, and it latches ENEMY_DEFEATED_01. When both wave-two
 * enemies are knocked out, it turns on jack_01, fades music channels and shows the plugging-in
 * tutorial. Trigger_Ambush_01 calls Ambush01, whose HOSTILITY flag lets the door-A check run.
 */
using UnityEngine;
using Spine.Unity;

public class Sable_Avenue : MonoBehaviour
{

    [Header("PLAYER'S SKIN & SETUP")]
    [SerializeField]
    private Player player;
    [SerializeField]
    private GlobalAudio globalAudio;
    [SerializeField]
    private GameObject cutscene;
    /// <summary>
    /// Static, so all instances share one reference; FixedUpdate only reads it and skips the door-A
    /// check while it is null.
    /// </summary>
    [HideInInspector]
    public static SentientEnemy NBGangsterCutscene;
    [Header("ENEMIES & OBJECTS USED")]
    [SerializeField]
    private GameObject NBGangsterSpawn;
    [SerializeField]
    private Jack jack_01;
    [SerializeField]
    private GameObject tutorial_plugging_in;
    [SerializeField]
    private GameObject enemyObj_01;
    [SerializeField]
    private Animator enemyAnim_01;
    [SerializeField]
    private GameObject enemyObj_02;
    [HideInInspector]
    private GameObject enemyObj_03;
    [SerializeField]
    private GameObject enemyObj_x_01;
    [SerializeField]
    private GameObject wave_01;
    [SerializeField]
    private GameObject wave_02;
    [SerializeField]
    private SentientEnemy wave_02_enemy_01;
    [SerializeField]
    private SentientEnemy wave_02_enemy_02;
    [HideInInspector]
    private SentientEnemy enemy;
    [HideInInspector]
    private GameObject cam;
    [SerializeField]
    private GameObject Ivestigation_door;

    [SerializeField]
    public CheckPoint check_point_00;

    [Header("STAGE MANAGER FLAGS")]
    [SerializeField]
    public bool DOOR_LOCKED_A = false;

    /// <summary>
    /// These static flags live apart from this component; this class resets ENEMY_DEFEATED_01 to
    /// false on respawn and ENEMY_DEFEATED_02 in SpawnDelay.
    /// </summary>
    [HideInInspector]
    public static bool DANGER_IN_ROOM_01 = false;
    [HideInInspector]
    public static bool ENEMY_SPAWNED_01 = false;
    [HideInInspector]
    public static bool ENEMY_DEFEATED_01 = false;
    [HideInInspector]
    public static bool ENEMY_DEFEATED_02 = false;
    [HideInInspector]
    public static bool ENEMY_AMBUSH = false;
    [Header("STAGE MANAGER OBJECTS")]
    [SerializeField]
    public LockedDoor DOOR_A;
    [Header("STAGE SPAWN POINTS")]
    [SerializeField]
    private Transform SPAWN_POINT_01;
    [SerializeField]
    private Transform SPAWN_POINT_02;
    [SerializeField]
    private Transform SPAWN_POINT_03;
    
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        if (GameManager.Bscreen != null)
        {
            GameManager.BLACK_SCREEN_FADE_OUT = true;
        }

        // Only a timer that is already running is restarted at 680; a timer at zero stays at zero.
        if (GridScreenClass.screenTimer > 0)
        {
            GridScreenClass.screenTimer = 680;
        }

        cutscene.SetActive(true);

    }

    private void BgmMusic()
    {
    }

    private void StartAmbienceTrack()
    {
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.FADE_OUT_CHANNEL_04 = false;
    }

    private void FixedUpdate()
    {

        if (GameManager.Bscreen != null)
        {
            // Keeps the black screen object one unit right of and one unit above the camera, at z
            // 0, on every physics step.
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1, cam.transform.position.y + 1, 0);

        }

        // This block runs on every physics step while the flag stays true, so SpawnDelay may be
        // queued several times; its CancelInvoke("SpawnDelay") drops the copies still pending when
        // the first one runs.
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            GlobalVars.HOSTILITY = false;
            DOOR_LOCKED_A = true;
            DOOR_A.LOCKED = true;
            DOOR_A.doorAnim.Play("Door_closed");
            Sable_Avenue.ENEMY_DEFEATED_01 = false;
            Ivestigation_door.SetActive(true);
            tutorial_plugging_in.SetActive(false);

            Sable_Avenue.ENEMY_AMBUSH = false;

            CamFollowPlayer.DO_CAM_RESET = true;

            Invoke("SpawnDelay", 1f);
        }

        Debug.Log("UNITY IS BUGGY AND CRAPPY starttttttt");

        if (GlobalVars.HOSTILITY == true && Sable_Avenue.NBGangsterCutscene != null)
        {
            Debug.Log("UNITY IS BUGGY AND CRAPPY +  NBGangsterCutscene exists");

            // Needs hostility, a known cutscene enemy and a layer-0 animator state tagged KO.
            // Clearing DOOR_LOCKED_A below makes this fire once per lock, and the respawn block
            // locks it again.
            if (NBGangsterCutscene.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
            {
                if (DOOR_LOCKED_A == true)
                {
                    Debug.Log("UNITY IS BUGGY AND CRAPPY +  NBGangsterCutscene died, do spawn");

                    // UlockDoorA runs 2 s later. It then schedules the evade animation 1 s later
                    // and enemyObj_x_01 6 s later, which is 3 s and 8 s after the knockout.
                    Invoke("UlockDoorA", 2f);
                    ENEMY_SPAWNED_01 = true;
                    Ivestigation_door.SetActive(false);
                    DOOR_LOCKED_A = false;
                }
            }
        }

        if (!Sable_Avenue.ENEMY_DEFEATED_01)
        {
            if (enemyObj_01 != null)
            {
                // The true argument also searches inactive children; once set, ENEMY_DEFEATED_01
                // stays true until the respawn block clears it.
                if (enemyObj_01.GetComponentInChildren<SentientEnemy>(true).ENEMY_KO == true ||
                    enemyObj_01.GetComponentInChildren<SentientEnemy>(true).ENEMY_DEAD == true)
                {
                    Sable_Avenue.ENEMY_DEFEATED_01 = true;
                }
            }
        }

        if (wave_02_enemy_01.enemyAnim != null && wave_02_enemy_02.enemyAnim != null)
        {
            if (wave_02_enemy_01.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
            {
                if (wave_02_enemy_02.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                {
                    // Makes the wave-two reward run once per round; SpawnDelay clears the flag.
                    if (!ENEMY_DEFEATED_02)
                    {
                        jack_01.ACTIVE = true;
                        // The first call comes after 2 s, then one every 6 s. Since jack_01.ACTIVE
                        // was just set true, DoJackSapwn does nothing until something clears it.
                        // Then it turns jack_01 back on, clears hostility and stops repeating.
                        InvokeRepeating("DoJackSapwn", 2, 6f);

                        SoundMixer.FADE_OUT_CHANNEL_01 = true;
                        SoundMixer.FADE_OUT_CHANNEL_02 = true;
                        SoundMixer.FADE_OUT_CHANNEL_00 = true;

                        GlobalVars.HOSTILITY = false;
                        StartAmbienceTrack();
                        tutorial_plugging_in.SetActive(true);

                        ENEMY_DEFEATED_02 = true;
                    }
                }
            }
        }
    }

    public void UlockDoorA()
    {
        Debug.Log("UNITY IS BUGGY AND CRAPPY un;lock dooor");

        DOOR_A.LOCKED = false;
        DOOR_A.doorAnim.Play("Door_open");
        enemyObj_01.SetActive(true);
        Invoke("animateEnemy_01", 1f);
        Invoke("enemy_x_01", 6f);
        ENEMY_SPAWNED_01 = true;

    }

    private void enemy_x_01()
    {
        enemyObj_x_01.SetActive(true);
    }

    public void Ambush01()
    {
        enemyObj_02.SetActive(true);
        // Raising HOSTILITY lets FixedUpdate check the cutscene enemy for a knockout; the respawn
        // block clears ENEMY_AMBUSH again.
        GlobalVars.HOSTILITY = true;
        GlobalVars.HOSTILITY = true;
        Sable_Avenue.ENEMY_AMBUSH = true;
    }

    public void MakeInteractivesActive()
    {
        GlobalVars.HOSTILITY = false;
    }

    public void animateEnemy_01()
    {
        enemyAnim_01.Play("evade");
    }

    /// <summary>
    /// Gives the Spine skeleton the detective skin with hat and dress overlays, sets animator layer
    /// 9 to full weight, plays cape_idle and sets SKIN_HUNTER to 3.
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


    public void SpawnDelay()
    {

        // Unassigned or destroyed references are skipped. enemyObj_03 is destroyed rather than
        // hidden; in this class it is only ever set to a clone made by SpawnEnemy.
        if (enemyObj_01 != null)
        {
            enemyObj_01.SetActive(false);
        }

        if (enemyObj_02 != null)
        {
            enemyObj_02.SetActive(false);
        }

        if (enemyObj_03 != null)
        {
            Destroy(enemyObj_03);
        }

        if (enemyObj_x_01 != null)
        {
            enemyObj_x_01.SetActive(false);
        }

        if (wave_01 != null)
        {
            wave_01.SetActive(false);
        }

        if (wave_02 != null)
        {
            wave_02.SetActive(false);
        }

        Sable_Avenue.ENEMY_DEFEATED_02 = false;

        CancelInvoke("SpawnDelay");

    }

    public void DoJackSapwn()
    {
        // Acts only once jack_01 has become inactive, so the repeating call keeps checking until
        // its first success, then stops.
        if (!jack_01.ACTIVE)
        {
            jack_01.ACTIVE = true;
            MakeInteractivesActive();
            CancelInvoke("DoJackSapwn");
        }
    }

    public void SpawnEnemy(Transform pos, string enemyAnimState, bool enemyFacingLeft, int isEvil, bool alerted, string team, int instanceNumber)
    {

        // Makes an NBGangsterSpawn clone at the x and y of pos with no rotation; the SentientEnemy
        // and Animator are read from its children.
        GameObject spawnedObj = Instantiate(NBGangsterSpawn, new Vector2(pos.position.x, pos.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));
        enemy = spawnedObj.GetComponentInChildren<SentientEnemy>();
        enemy.START_ENEMY_FACING_LEFT = true;
        enemy.IS_EVIL = 3;

        // An alerted enemy is made hostile on team B, with animator layers 1 to 3 at zero weight,
        // before Alerted() runs; any other enemy starts neutral.
        if (alerted)
        {
            enemy.MIND_STATE_NEUTRAL = false;
            enemy.MIND_STATE_FRIENDLY = false;
            enemy.MIND_STATE_HOSTILE = true;
            enemy.TEAM = "B";
            spawnedObj.GetComponentInChildren<Animator>().SetLayerWeight(1, 0f);
            spawnedObj.GetComponentInChildren<Animator>().SetLayerWeight(2, 0f);
            spawnedObj.GetComponentInChildren<Animator>().SetLayerWeight(3, 0f);
            enemy.Alerted();
        }
        else
        {
            enemy.MIND_STATE_NEUTRAL = true;
            enemy.MIND_STATE_FRIENDLY = false;
            enemy.MIND_STATE_HOSTILE = false;
        }

        spawnedObj.GetComponentInChildren<Animator>().Play(enemyAnimState);

        // Stores the clone by slot so SpawnDelay can remove it: 0 or 1 replace enemyObj_01, 2
        // replaces enemyObj_02, 3 replaces enemyObj_03, and any other number keeps no reference.
        if (instanceNumber == 0 || instanceNumber == 1)
        {
            enemyObj_01 = spawnedObj;
        }

        if (instanceNumber == 2)
        {
            enemyObj_02 = spawnedObj;
        }

        if (instanceNumber == 3)
        {
            enemyObj_03 = spawnedObj;
        }

    }


}
