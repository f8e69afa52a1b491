/*
 * Holds the game's shared state as public static fields that any script reads and writes directly,
 * and runs the timers that lower short-lived flags. Other scripts raise a flag such as LET_GO,
 * PAUSE_DAMAGE, an emote or a confirm. FixedUpdate counts physics steps while the flag is set and
 * clears it once its total is reached. The static methods bundle the flag changes for restarting,
 * leaving and refreshing a stage. The instance methods rely on the GlobalAudio on this GameObject
 * and on the camera and tutorial objects found at startup. Because the fields are static, every
 * instance shares them and they keep their values across scene loads unless something resets them.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
    public static bool FIRST_TIME_PICK_UP_OBJECT = true;
    public static bool FIRST_TIME_INVESTIGATING = true;

    public static bool PLAYER_IN_CUTSCENE;
    public static int VIRTUE = 10;

    public static string CURRENT_STAGE = "SN_CombatTest";
    public static bool PLAYER_CONTROLLER = true;
    public static bool HOSTILITY;
    public static int STAGE_AREA_MUSIC;
    public static bool GAME_IS_SAVED;

    public static string ROOM_START_AT;
    public static int GLOBAL_SKIN;
    public static int CHKPT_CURRENT;
    public static bool SHOP_CONTROLLER;

    #region PARKOUR VARS
    public static bool LET_GO;
    private static int let_go_timer_total = 10;
    public static int let_go_timer;

    public static bool CLIMB_UP;
    private static int climb_up_time_total = 20;
    public static int climb_up_timer;

    #endregion PARKOUR
    #region PLAYER_MINDBONDS
    public static int MIND_BOND_ACTIVE;
    public static bool MIND_BOND_SEDUCE_CONFIRM;
    public static bool MIND_BOND_RROBE_CONFIRM;
    public static bool MIND_BOND_NIGHTMARE_CONFIRM;
    public static bool MIND_BOND_CAGE_CONFIRM;
    public static bool FORCE_M_BOND_SCREEN_VANISH;
    public static int MIND_BOND_INTRUDE = 100;
    /// <summary>
    /// btn_timer is one counter that the four mind bond confirms and BTN_CONFIRM all advance and
    /// reset.
    /// </summary>
    public static int btn_timer;
    private static int btn_timer_total = 220;
    private static int btn_timer_total_2 = 120;
    public static bool BTN_CONFIRM;
    public static bool BTN_GENERIC_CONFIRM;
    private static int btn_gen_timer_total = 120;
    /// <summary>
    /// This counter starts at its total, so the first raise of BTN_GENERIC_CONFIRM clears on the
    /// very next step (121 &gt;= 120). After the reset to 0, later raises last 120 steps.
    /// </summary>
    private static int btn_gen_timer = 120;

    public static int PLAYER_MIND_BOND_SEDUCE;
    public static int PLAYER_MIND_BOND_NIGHTMARE;
    public static int PLAYER_MIND_BOND_CAGE;
    public static int PLAYER_FATTY_CUT;
    public static int PLAYER_DOUBLE_DUTCH;
    public static int PLAYER_SKIPPING_ROPE;
    public static int PLAYER_TRIPLE_MANTIS;
    #endregion PLAYER_MINDBONDS

    #region PLAYER_ATTACKS_POWER_DAMAGE
    public static int PLAYER_DEAL_MINOR_DAMAGE = 1;
    public static int PLAYER_DEAL_MEDIUM_DAMAGE = 2;
    public static int PLAYER_DEAL_HEAVY_DAMAGE = 3;
    #endregion PLAYER_ATTACKS_POWER_DAMAGE

    #region PLAYER_MIND_PROBE
    public static int PLAYER_MIND_BOND_PROBE = 1;
    #endregion PLAYER_MIND_PROBE

    #region PLAYER_ITEMS
    public static int MONEY = 4;
    //stage_one_key_card
    public static int L_CARD = 1;
    public static int VIP;
    #endregion PLAYER_ITEMS

    #region ENEMY_MEMORY_TALLEY
    public static int ENEMIES_SEDUCED_TALLEY;
    public static int ENEMIES_SEDUCED_TALLEY_MAX;
    #endregion

    #region EMOTES
    public static int emote_timer;
    public static bool EMOTE_FIGHT;
    public static bool EMOTE_STOP;
    public static bool EMOTE_RESPECT;
    public static bool EMOTE_DISRESPECT;
    #endregion EMOTES
    
    private int soft_timer_total = 1;
    private int dmg_timer_total = 2;
    private int soft_timer;
    private int dmg_timer;

    private GlobalAudio globalAudio;

    #region ESCAPE MENUS
    [SerializeField]public static bool PAUSE_HARD;
    public static bool JOURNEL_ACTIVE;
    public static bool MAIN_INVENTORY_ACTIVE;
    public static bool MAIN_CASE_ACTIVE;
    public static bool LOOT_SCREEN;
    public static bool MENU_TITLE;
    public static bool MENU_SETTINGS;
    public static bool MENU_CONTROLS;
    public static bool REMOVE_PAUSE_MENUS;
    public static bool START_TIME_SCALE;
    public static bool PAUSE_SOFT;
    public static bool PAUSE_DAMAGE;
    #endregion ESCAPE MENUS

    [SerializeField] public static bool DEATH_EVENT;
    public static bool DEATH_EVENT_COMPLETE;
    
    public static bool DO_BLACK_SCREEN;
    public static int respawnEnemiesTimer;
    public static int respawnEnemiesTimerTotal = 20;
    public static bool RESPAWN_ENEMIES;

    #region RESPAWN_VARS
    [SerializeField] public static bool STEALTH_HIDDEN = true;
    public static bool ALERT_ENEMIES;
    private static int RESPAWN_TIMER_TOTAL = 20;
    public static int DO_DEATH_SEQUENCE_TIMER;
    public static float DO_DEATH_SEQUENCE_TIMER_TOTAL;
    public static bool DO_RESPAWN_TIMER;
    private static int RESPAWN_TIMER;
    #endregion RESPAWN_VARS

    /// <summary>
    /// Runs after Awake, so mainCam is already set. Clearing the parkour flags here drops values
    /// left from a previous scene, since statics survive scene loads. DeathSequence and UpdateQuest
    /// need a GlobalAudio on this GameObject, and ClearTutorial needs an object tagged "tutorial".
    /// </summary>
    void Start()
    {
        globalAudio = GetComponent<GlobalAudio>();
        LET_GO = false;
        CLIMB_UP = false;
        let_go_timer = 0;
        tutObj = GameObject.FindGameObjectWithTag("tutorial");
    }
    //establish cameras at start for all levels
    private void Awake()
    {
        // mainCam is the parent and anchor for NotifyIconSpawn; it stays null if no object carries
        // the MainCamera tag.
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");

    }
    void FixedUpdate()
    {
        #region PARKOUR
        // While LET_GO is set, the counter climbs 1, 2 up to 10. At 10 the flag drops, and on the
        // next step the else branch zeroes the counter, so each raise lasts 10 steps. CLIMB_UP
        // below works the same way with 20.
        if (LET_GO)
        {
            let_go_timer++;
        }
        else
        {
            let_go_timer = 0;
        }
        if (let_go_timer >= let_go_timer_total)
        {
            LET_GO = false;
        }
        if (CLIMB_UP)
        {
            climb_up_timer++;
        }
        else
        {
            climb_up_timer = 0;
        }
        if (climb_up_timer >= climb_up_time_total)
        {
            CLIMB_UP = false;
        }
        #endregion
        #region SLOW_ME_DOWN
        // Hit-stop. The first step sets timeScale to 0.1 and counts soft_timer to 1. The next step
        // finds soft_timer equal to its total of 1, restores 1 and clears the flag, so the
        // slowdown lasts one FixedUpdate step. PAUSE_DAMAGE below runs two steps at 0.09; if both
        // flags are set, the 0.09 written by the damage block is the last value written in that
        // step.
        if (PAUSE_SOFT)
        {
            if (soft_timer < soft_timer_total)
            {
                soft_timer++;
                Time.timeScale = 0.1f;
            }
            else
            {
                Time.timeScale = 1;
                soft_timer = 0;
                PAUSE_SOFT = false;
            }
        }
        if (PAUSE_DAMAGE)
        {
            if (dmg_timer < dmg_timer_total)
            {
                dmg_timer++;
                Time.timeScale = 0.09f;
            }
            else
            {
                Time.timeScale = 1;
                dmg_timer = 0;
                PAUSE_DAMAGE = false;
            }
        }
        #endregion

        #region MIND BOND CONFIMS
        // Each confirm keeps its flag up until btn_timer reaches 220, then also clears
        // FORCE_M_BOND_SCREEN_VANISH.
        if (MIND_BOND_SEDUCE_CONFIRM)
        {
            btn_timer++;
            if (btn_timer >= btn_timer_total)
            {
                btn_timer = 0;
                FORCE_M_BOND_SCREEN_VANISH = false;
                MIND_BOND_SEDUCE_CONFIRM = false;
            }
        }
        if (MIND_BOND_RROBE_CONFIRM)
        {
            btn_timer++;
            if (btn_timer >= btn_timer_total)
            {
                btn_timer = 0;
                FORCE_M_BOND_SCREEN_VANISH = false;
                MIND_BOND_RROBE_CONFIRM = false;
            }
        }
        if (MIND_BOND_NIGHTMARE_CONFIRM)
        {
            btn_timer++;
            if (btn_timer >= btn_timer_total)
            {
                btn_timer = 0;
                FORCE_M_BOND_SCREEN_VANISH = false;
                MIND_BOND_NIGHTMARE_CONFIRM = false;
            }
        }
        if (MIND_BOND_CAGE_CONFIRM)
        {
            btn_timer++;
            Debug.Log("btn_timer" + btn_timer);
            if (btn_timer >= btn_timer_total)
            {
                btn_timer = 0;
                FORCE_M_BOND_SCREEN_VANISH = false;
                MIND_BOND_CAGE_CONFIRM = false;
            }
        }
        #endregion MIND BOND CONFIMS

        #region CONFIRM BUTTON FLASH SETUP
        // Neither confirm timer advances while PAUSE_HARD is set. BTN_CONFIRM clears once the
        // shared btn_timer reaches 120.
        if (BTN_CONFIRM && !PAUSE_HARD)
        {
            btn_timer++;
            if (btn_timer >= btn_timer_total_2)
            {
                btn_timer = 0;
                BTN_CONFIRM = false;
            }
        }
        if (BTN_GENERIC_CONFIRM && !PAUSE_HARD)
        {
            btn_gen_timer++;
            if (btn_gen_timer >= btn_gen_timer_total)
            {
                btn_gen_timer = 0;
                BTN_GENERIC_CONFIRM = false;
            }
        }
        #endregion CONFIRM BUTTON FLASH SETUP 

        #region EMOTES
        // The else-if chain advances only the first raised emote, in the order fight, stop,
        // respect, disrespect. Each lasts 10 steps on the shared emote_timer, and a later one
        // waits until the ones before it have cleared.
        if (EMOTE_FIGHT)
        {
            emote_timer++;
            if (emote_timer >= 10)
            {
                EMOTE_FIGHT = false;
                emote_timer = 0;
            }
        }
        else if (EMOTE_STOP)
        {
            emote_timer++;
            if (emote_timer >= 10)
            {
                EMOTE_STOP = false;
                emote_timer = 0;
            }
        }
        else if (EMOTE_RESPECT)
        {
            emote_timer++;
            if (emote_timer >= 10)
            {
                EMOTE_RESPECT = false;
                emote_timer = 0;
            }
        }
        else if (EMOTE_DISRESPECT)
        {
            emote_timer++;
            if (emote_timer >= 10)
            {
                EMOTE_DISRESPECT = false;
                emote_timer = 0;
            }
        }
        #endregion

        #region DEATH AND RESPAWN
        // After 20 steps of DO_RESPAWN_TIMER, the stealth state resets: hidden again, enemies no
        // longer alerted and StealthHurtArea's counter zeroed. The flag then drops, and the next
        // step zeroes RESPAWN_TIMER.
        if (DO_RESPAWN_TIMER){
            RESPAWN_TIMER++;
        }else{
            RESPAWN_TIMER = 0;
        }
        if (RESPAWN_TIMER >= RESPAWN_TIMER_TOTAL){
            STEALTH_HIDDEN = true;
            ALERT_ENEMIES = false;
            StealthHurtArea.ATEMPT = 0;
            DO_RESPAWN_TIMER = false;
        }
        //death sequence transition/respawn
        if (DEATH_EVENT)
        {
            // Invoke finds DeathSequence by its name string, so renaming that method breaks this
            // call. Clearing DEATH_EVENT in the same step schedules the call only once per raise,
            // DO_DEATH_SEQUENCE_TIMER_TOTAL seconds later.
            Invoke("DeathSequence", DO_DEATH_SEQUENCE_TIMER_TOTAL);
            DEATH_EVENT = false;
        }
        // RESPAWN_ENEMIES stays raised for respawnEnemiesTimerTotal steps (20 unless changed),
        // then clears itself.
        if (RESPAWN_ENEMIES)
        {
            respawnEnemiesTimer++;
            if (respawnEnemiesTimer >= respawnEnemiesTimerTotal)
            {
                respawnEnemiesTimer = 0;
                RESPAWN_ENEMIES = false;
            }
        }
        #endregion
    }

    #region KILL SEQUENCE
    /// <summary>
    /// Requests a restart only by raising flags: black screen, pause menu removal, PauseScreen's
    /// time-scale confirm, and fades for the music and channel 04. Other scripts act on them.
    /// </summary>
    public static void RestartStage()
    {
        DO_BLACK_SCREEN = true;
        REMOVE_PAUSE_MENUS = true;
        PauseScreen.BTN_TIME_SCALE_CONFIRM = true;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.FADE_OUT_CHANNEL_04 = true;
    }
    /// <summary>
    /// Raises the same flags as RestartStage plus GameManager.RETURN_TO_TITLE, which is the only
    /// difference. MenuExitYes calls this on confirm.
    /// </summary>
    public static void ExitStage()
    {
        DO_BLACK_SCREEN = true;
        GameManager.RETURN_TO_TITLE = true;
        REMOVE_PAUSE_MENUS = true;
        PauseScreen.BTN_TIME_SCALE_CONFIRM = true;
        SoundMixer.FADE_OUT_MUSIC_TRACK = true;
        SoundMixer.FADE_OUT_CHANNEL_04 = true;
    }
    /// <summary>
    /// Resets state that would otherwise carry into the next scene because it is static: normal
    /// time, unpaused, stealth hidden, no alert, no pending enemy respawn, and PauseScreen's
    /// confirm cleared.
    /// </summary>
    public static void SceneRefresh()
    {
        Time.timeScale = 1f;
        PAUSE_HARD = false;
        ALERT_ENEMIES = false;
        STEALTH_HIDDEN = true;
        RESPAWN_ENEMIES = false;
        DO_DEATH_SEQUENCE_TIMER = 0;
        PauseScreen.BTN_CONFIRM_TIMER = 0;
        PauseScreen.BTN_CONFIRM = false;
    }

    /// <summary>
    /// Reached only through the named Invoke in FixedUpdate after a death. The jingle it plays also
    /// sets the music fade flags.
    /// </summary>
    public void DeathSequence()
    {
        DO_BLACK_SCREEN = true;
        globalAudio.JingleBlackScreenSound();
    }
    /// <summary>
    /// Needs tutObj from Start, which means an object tagged "tutorial" carrying a TutorialBox.
    /// </summary>
    public void ClearTutorial()
    {
        tutObj.GetComponent<TutorialBox>().HideDialogue();
    }
    #endregion KILL SEQUENCE
    /// <summary>
    /// Keeps VIRTUE within 1 to 10 when changed through these methods: at 10 VirtueUp does nothing,
    /// and at 1 VirtueDown does nothing.
    /// </summary>
    public static void VirtueUp()
    {
        if (VIRTUE < 10)
        {
            VIRTUE = VIRTUE + 1;
        }
    }
    public static void VirtueDown()
    {
        if (VIRTUE > 1)
        {
            VIRTUE = VIRTUE - 1;
        }
    }

    /// <summary>
    /// Marks a quest change with the on-screen icon and the clue chime on channel 04.
    /// </summary>
    public void UpdateQuest()
    {
        NotifyIconSpawn();
        globalAudio.Event_clue();
    }

    private GameObject tutObj;
    public Main_Quest quest;

    [SerializeField]public GameObject NoteworthyOBJ;
    public void NotifyIconSpawn()
    {
        // Places the icon 5 units left of and 4 units above the camera's position; for example, a
        // camera at (10, 0) gives (5, 4). Parenting it to the camera then makes it move with the
        // view.
        GameObject icon = Instantiate(NoteworthyOBJ, new Vector2(mainCam.transform.position.x - 5, mainCam.transform.position.y + 4), Quaternion.Euler(new Vector3(0, 0, 0)));
        icon.transform.parent = mainCam.transform;
    }

    private GameObject mainCam;
}
