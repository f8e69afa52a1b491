/*
 * Runs a two-wave street fight. Start finds the cameras and the player, places the player at the
 * left, right or middle spawn point according to GlobalVars.ROOM_START_AT, and hides wave two.
 * While CASE_PROGRESS_02 is 1 or below, FixedUpdate counts wave-one enemies that are knocked out
 * or turned friendly. Once all five are down, timed invokes flash a white screen, enable wave two
 * and pan the camera. Beating the sixth enemy runs CamCutscene_02, which shows the capsule, fades
 * the music and sets CASE_PROGRESS_02 to 2, after which both waves are kept inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinterStreet : MonoBehaviour
{

    [Header("PLAYER / OBJECT SETUPS")]
    [SerializeField] GameObject playerOBJ;
    [SerializeField] Player player;
    [SerializeField] GameObject CapsuleOBJ;
    [SerializeField] GameObject CapsuleOBJPOS;
    [HideInInspector] GameObject screen;
    [HideInInspector] GameObject screenHUD;
    [SerializeField] GameObject left_point, right_point, middle_point;

    [Header("GENERAL REF")]
    [HideInInspector] GameObject cam;
    [SerializeField] GlobalAudio globalAudio;
    [SerializeField] GameObject wScreen;

    [Header("WAVE 1 ENEMIES")]
    [SerializeField] GameObject enemy_wave_01;
    [SerializeField] SentientEnemy enemy_01, enemy_02, enemy_03, enemy_04, enemy_05, enemy_06;




    [Header("ENEMY DEFEATED - How many enemie defeated")]
    [SerializeField] int enemy_defeated;
    [SerializeField] bool ENEMY_DEFEAT_01;
    [SerializeField] bool ENEMY_DEFEAT_02;
    [SerializeField] bool ENEMY_DEFEAT_03;
    [SerializeField] bool ENEMY_DEFEAT_04;
    [SerializeField] bool ENEMY_DEFEAT_05;
    [SerializeField] bool ENEMY_DEFEAT_06;


    [Header("WAVE 2 ENEMIES")]
    [SerializeField] GameObject enemy_wave_02;




    bool DO_WAVE_ONCE_01;
    bool DO_WAVE_ONCE_02;

    void Start()
    {
        screen = GameObject.FindGameObjectWithTag("MainCamera");
        screenHUD = GameObject.FindGameObjectWithTag("SecondaryCamera");
        // screen and cam both hold the main camera; screen is also where the GlobalAudio component
        // is fetched from.
        cam = GameObject.FindGameObjectWithTag("MainCamera");

        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();

        // The left spawn turns the player to face right, while the right and middle spawns face
        // left; an unmatched value leaves the player where the scene placed them.
        if (GlobalVars.ROOM_START_AT == "LEFT")
        {
            player.transform.position = left_point.transform.position;
            if (!player.facingRight) player.FlipPlayer();
        }

        if (GlobalVars.ROOM_START_AT == "RIGHT")
        {
            player.transform.position = right_point.transform.position;
            if (player.facingRight) player.FlipPlayer();
        }

        if (GlobalVars.ROOM_START_AT == "MIDDLE")
        {
            player.transform.position = middle_point.transform.position;
            if (player.facingRight) player.FlipPlayer();
        }

        // Wave two starts hidden and is only enabled by EnemyWave_02.
        enemy_wave_02.SetActive(false);

    }

    void FixedUpdate()
    {

        // A respawn request clears both wave latches and the wave-one counters so the fight can
        // replay; pending wave-two timers are cancelled only while case two is not complete.
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            DO_WAVE_ONCE_01 = false;
            DO_WAVE_ONCE_02 = false;
            ENEMY_DEFEAT_01 = false;
            ENEMY_DEFEAT_02 = false;
            ENEMY_DEFEAT_03 = false;
            ENEMY_DEFEAT_04 = false;
            ENEMY_DEFEAT_05 = false;
            enemy_defeated = 0;

            if (!GameManager.CASES_COMPLETE_02)
            {
                CancelInvoke("WhiteScreen");
                CancelInvoke("CamCutscene_01");
                CancelInvoke("EnemyWave_02");
            }
        }

        //ACTIVE ENEMIES ONLY IF YOU HAVEN'T COMPLETE THE CASE - OPTIMISED
        if (GameManager.CASE_PROGRESS_02 == 2 || GameManager.CASE_PROGRESS_02 == 3)
        {
            enemy_wave_01.SetActive(false);
            enemy_wave_02.SetActive(false);
        }

        if (GameManager.CASE_PROGRESS_02 <= 1)
        {

            if (!DO_WAVE_ONCE_01)
            {

                if (enemy_01 != null)
                {

                    // The nested checks need all five wave-one enemies to exist and sit in an
                    // animator state tagged KO on layer 0; then the white flash, wave two and the
                    // camera pan follow at 2, 2.2 and 2.3 seconds.
                    if (enemy_01.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                        if (enemy_02 != null)
                        {
                            if (enemy_02.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                                if (enemy_03 != null)
                                {
                                    if (enemy_03.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                                        if (enemy_04 != null)
                                        {
                                            if (enemy_04.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                                                if (enemy_05 != null)
                                                {
                                                    if (enemy_05.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                                                    {
                                                        Invoke("WhiteScreen", 2f);
                                                        Invoke("EnemyWave_02", 2.2f);
                                                        Invoke("CamCutscene_01", 2.3f);
                                                        DO_WAVE_ONCE_01 = true;

                                                    }
                                                }
                                        }
                                }
                        }
                }

                // Second route through the counter: friendly enemies count as well, so for example
                // three knockouts plus two friendly enemies reach 5 and schedule the same
                // sequence.
                if (!DO_WAVE_ONCE_01 && enemy_defeated >= 5)
                {
                    Invoke("WhiteScreen", 2f);
                    Invoke("EnemyWave_02", 2.2f);
                    Invoke("CamCutscene_01", 2.3f);
                    DO_WAVE_ONCE_01 = true;
                }



                // Counts enemy_01 once, whether it turns friendly or is knocked out; the flag
                // stops it being added again on later frames.
                if ((enemy_01 != null && enemy_01.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_01 == false) || (enemy_01 != null && enemy_01.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_01 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_01 = true;
                }

                if ((enemy_02 != null && enemy_02.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_02 == false) || (enemy_02 != null && enemy_02.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_02 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_02 = true;
                }

                if ((enemy_03 != null && enemy_03.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_03 == false) || (enemy_03 != null && enemy_03.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_03 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_03 = true;
                }

                if ((enemy_04 != null && enemy_04.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_04 == false) || (enemy_04 != null && enemy_04.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_04 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_04 = true;
                }

                if ((enemy_05 != null && enemy_05.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_05 == false) || (enemy_05 != null && enemy_05.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_05 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_05 = true;
                }

            }



            // In wave two, a knockout of enemy_06 ends the fight at once, while reaching six
            // counted enemies, for example with enemy_06 turned friendly, ends it after 2 seconds.
            if (!DO_WAVE_ONCE_02 && enemy_06 != null)
            {

                if (enemy_06 != null)
                {
                    if (enemy_06.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO"))
                    {
                        CamCutscene_02();
                        DO_WAVE_ONCE_02 = true;
                    }
                }

                if (!DO_WAVE_ONCE_02 && enemy_defeated >= 6)
                {
                    Invoke("CamCutscene_02", 2f);
                    DO_WAVE_ONCE_02 = true;
                }


                if ((enemy_06 != null && enemy_06.MIND_STATE_FRIENDLY && ENEMY_DEFEAT_06 == false) || (enemy_06 != null && enemy_06.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO") && ENEMY_DEFEAT_06 == false))
                {
                    enemy_defeated += 1;
                    ENEMY_DEFEAT_06 = true;
                }

            }

        }

    }

    void Update()
    {
    }



    void WhiteScreen()
    {
        // The flash is spawned two units right and two units up from the player, with no rotation.
        Instantiate(wScreen, new Vector2(playerOBJ.transform.position.x + 2f, playerOBJ.transform.position.y + 2f), Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    //---------------------------------BIG_UPDATE - wAVE -------------------
    void EnemyWave_02()
    {
        // Enables wave two, respawns enemy_06 and marks it as alerted.
        enemy_wave_02.SetActive(true);
        enemy_06.respawn();
        enemy_06.ALERTED_ENEMY = true;
    }

    /// <summary>
    /// Respawns each wave-one enemy that exists, then two seconds later hides the wave and clears
    /// its counters.
    /// </summary>
    void resetEnemyWave_01()
    {
        if (enemy_01 != null)
        {
            enemy_01.respawn();
        }

        if (enemy_02 != null)
        {
            enemy_02.respawn();
        }

        if (enemy_03 != null)
        {
            enemy_03.respawn();
        }

        if (enemy_04 != null)
        {
            enemy_04.respawn();
        }

        if (enemy_05 != null)
        {
            enemy_05.respawn();
        }

        Invoke("deactivateEnemy_01", 2f);
    }

    void deactivateEnemy_01()
    {
        enemy_wave_01.SetActive(false);
        ENEMY_DEFEAT_01 = false;
        ENEMY_DEFEAT_02 = false;
        ENEMY_DEFEAT_03 = false;
        ENEMY_DEFEAT_04 = false;
        ENEMY_DEFEAT_05 = false;
        enemy_defeated = 0;


        CancelInvoke("deactivateEnemy_01");
    }

    void resetEnemyWave_02()
    {
        if (enemy_06 != null)
        {
            enemy_06.respawn();
        }
        ENEMY_DEFEAT_06 = false;
        enemy_defeated = 0;


        CancelInvoke("EnemyWave_02");
        CancelInvoke("CamCutscene_01");
        // InvokeRepeating first fires after 0.2 seconds, and deactivateEnemy_02 cancels itself on
        // that first run, so it acts as a single delayed call.
        InvokeRepeating("deactivateEnemy_02", .2f, 1f);
    }

    void deactivateEnemy_02()
    {
        enemy_wave_02.SetActive(false);

        CancelInvoke("deactivateEnemy_02");
    }

    void CamCutscene_01()
    {
        CamFollowPlayer.ChangeTarget("cam_point_01");
        // resetCam first runs after 4 seconds and cancels its own repeat, so the camera holds on
        // the cut point for about four seconds before returning to the player.
        InvokeRepeating("resetCam", 4f, 1f);
    }

    void CamCutscene_02()
    {
        WhiteScreen();
        CapsuleOBJ.transform.position = CapsuleOBJPOS.transform.position;
        CapsuleOBJ.SetActive(true);
        screen.GetComponent<GlobalAudio>().GoodMoveSound();
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;

        // Setting case progress to 2 makes the next FixedUpdate hide both waves and skip all wave
        // logic.
        GameManager.CASE_PROGRESS_02 = 2;
        CamFollowPlayer.ChangeTarget("cam_point_02");
        InvokeRepeating("resetCam", 4f, 1f);
    }

    void resetCam()
    {
        CamFollowPlayer.ChangeTarget("player");
        CancelInvoke("resetCam");
    }
}
