/*
 * Drives one underground lab area built around a conduit that takes a key. Start resets the
 * seduction tally and hostility, and places the background black screen by the camera. If this
 * area's save flag is set, Start also restores the solved state through CheckPointReturn_01. Each
 * frame, Update keeps the screen by the camera, handles respawn requests and saves once
 * check_point_00 is reached. On the first frame the conduit reports a key, it turns on the
 * checkpoint and door cutscene and calls CheckPoint01, which hides the key, unlocks the door and
 * disables the firewall.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Experimental.Rendering.Universal;
using Spine.Unity;
using UnityEngine.SceneManagement;



public class Sable_Underground_labs_A : MonoBehaviour {
    
    [Header("PLAYER'S SKIN & SETUP")]
    [SerializeField] Player player;

    [Header("REFERENCES")]
    [HideInInspector] GameObject cam;

    [Header("CONDUIT")]
    [SerializeField] Conduit conduit_A;
    [SerializeField] GameObject DNA_key_OBJ_A;
    [SerializeField] LockedDoor Door_A;

    [Header("MAKE ENEMIES & OBJECTS ACTIVE")]
    [SerializeField] GameObject d_assasin_enemy_02;
    [SerializeField] FireWall FireWall_OBJ_01;

    [SerializeField] GameObject cutscene_01;
    [SerializeField] GameObject audio_play_01;
    [SerializeField] GameObject cutscene_door;

    [SerializeField] CheckPoint check_point_00;
    [SerializeField] CheckPoint check_point_lasers;
   


    //------------------------------------------------------------------------
    bool DO_TASK_ONCE_00;
    bool DO_TASK_ONCE_01;

    void Start() {
        
        // Every load of this area refills the seduced-enemy tally to its maximum and clears
        // hostility, whatever values the previous scene left.
        GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX;
        GlobalVars.HOSTILITY = false;

        cam = GameObject.FindGameObjectWithTag("MainCamera");

        if (GameManager.Bscreen != null) {
            // The black background is centred one unit right and one unit up from the camera, at z
            // 0; Update repeats this each frame so it tracks the camera.
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1.0f, cam.transform.position.y + 1.0f, 0.0f);
            GameManager.BLACK_SCREEN_FADE_OUT = true;
        }

        if (GridScreenClass.screenTimer > 0)
            GridScreenClass.screenTimer = 680;

        // A set save flag means the key was already used, so the solved state is restored directly
        // and the opening cutscene is hidden.
        if(GameManager.SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01) {
            CheckPointReturn_01();
        }
        
    }

    
    void Update() {
        
        //BACKGROUND CAMERA FOLLOW
        if (GameManager.Bscreen != null) {
            GameManager.Bscreen.transform.position = new Vector3(cam.transform.position.x + 1.0f, cam.transform.position.y + 1.0f, 0.0f);
        }

        // ENEMIES AND AREA rESPAWN TASK
        if (GlobalVars.RESPAWN_ENEMIES) {
            d_assasin_enemy_02.SetActive(true);
            audio_play_01.SetActive(false);
            // While the respawn flag stays set, this schedules DelayedRespawn three seconds later;
            // that method only cancels its own pending calls.
            Invoke("DelayedRespawn", 3);
            // After the key has been inserted, a respawn reapplies CheckPoint01 so the door, key
            // and firewall stay in their solved state.
            if (DO_TASK_ONCE_00) {
                CheckPoint01();
            }
        }

        if(check_point_00.CHECK_POINT_REACHED) {
            GameManager.SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01 = true;
        }

        if(Player.player_health <= 0) {
            audio_play_01.SetActive(false);
        }

        // DO_TASK_ONCE_00 limits this block to the first frame the conduit reports a key; the
        // audio object is only switched on if the player is still alive.
        if (!DO_TASK_ONCE_00 && conduit_A.KEY_INSERTED) {

            if (Player.player_health >= 1)
                audio_play_01.SetActive(true);
            else
                audio_play_01.SetActive(false);

            check_point_00.ACTIVE = true;
            cutscene_door.SetActive(true);
            CheckPoint01();
            DO_TASK_ONCE_00 = true;
        }

    }


    ///////////////////////////////////////////////////////////////////////////
    private void StartAmbienceTrack() {
        GlobalVars.STAGE_AREA_MUSIC = 2;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
    }

    //PLAYER CHANGE TO DETECTIVE SKIN
    void DetectiveSkin() {
        if (player != null) {
            player.pSkeleton.skeleton.SetSkin("DetectiveSkin");
            player.pSkeleton.skeleton.SetAttachment("Bone_hat", "hat");
            player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_left", "dress_overlay_left");
            player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_right", "dress_overlay_right");
            player.playerAnim.SetLayerWeight(9, 1);
            player.playerAnim.Play("cape_idle");
            player.SKIN_HUNTER = 3;
        }
    }

    void DelayedRespawn() {
        CancelInvoke("DelayedRespawn");
    }

    /// <summary>
    /// Moves the player to the laser checkpoint and the camera onto the player at z -8, and clears
    /// DO_TASK_ONCE_00 so the key-insert block in Update can run again.
    /// </summary>
    void CheckPointLasers() {
        player.transform.position = new Vector2(check_point_lasers.transform.position.x, check_point_lasers.transform.position.y);
        cam.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -8.0f);
        DO_TASK_ONCE_00 = false;
    }

    void CheckPoint01() {
        GameManager.SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01 = true;
        cam.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -8.0f);
        DNA_key_OBJ_A.SetActive(false);
        Door_A.LOCKED = false;
        conduit_A.KEY_INSERTED = true;
        FireWall_OBJ_01.DEACTIVATED = true;
        if (player.facingRight)
            player.FlipPlayer();
    }

    void CheckPointReturn_01() {
        check_point_00.ACTIVE = true;
        cutscene_01.SetActive(false);
        DNA_key_OBJ_A.SetActive(false);
        Door_A.LOCKED = false;
        conduit_A.KEY_INSERTED = true;
        DO_TASK_ONCE_00 = true;
        FireWall_OBJ_01.DEACTIVATED = true;
        cutscene_door.SetActive(false);
        if (!player.facingRight)
            player.FlipPlayer();
    }
}
