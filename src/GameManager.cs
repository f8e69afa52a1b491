using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Story flags and case progress held in static fields, so they outlive scene loads, plus the
/// stage change and the return to the title scene once the exit black screen is up.
/// </summary>
public class GameManager : MonoBehaviour
{
    [Header("STORY OBJECTIVES & CASES")]
    public static bool OBJECTIVE_MEET_THE_BOSS;
    public static bool CASES_COMPLETE_01;
    public static bool CASES_COMPLETE_02;
    /// <summary>
    /// Case progress runs from 0 (not started) to 3.
    /// </summary>
    public static int CASE_PROGRESS_01;
    public static int CASE_PROGRESS_02;

    [Header("CLUES & VIRTUES")]
    public static bool CLUE_NLCO_HQ_01;
    public static bool CLUE_NLCO_HQ_02;
    public static bool VIRTUE_YOUNG_GANG_LEADER_ALIVE;

    [Header("SAVE LOCATIONS")]
    public static bool SAVE_LOCATION_CYBER_LAB_A_01;
    public static bool SAVE_LOCATION_CYBER_LAB_UNDERGROUND_A_01;

    /// <summary>
    /// Set for a new game: the HQ prologue plays while it is set, and the HQ clears it once the
    /// prologue ends or is skipped.
    /// </summary>
    [Header("CUTSCENES")]
    public static bool CUTSCENE_PROLOGUE = true;

    /// <summary>
    /// The loading black screen (the object with BlackScreenFader). Copied from black_screen in
    /// Awake; the room scripts move it over the camera and fade it out when a room starts.
    /// </summary>
    [Header("SCREENS")]
    public static GameObject Bscreen;
    /// <summary>
    /// Set by GlobalVars.ExitStage together with the black screen; Update loads the title scene
    /// once the screen is black and clears it.
    /// </summary>
    public static bool RETURN_TO_TITLE;

    /// <summary>
    /// The room scripts fade the loading black screen out through this name; it is BlackScreenFader's flag.
    /// </summary>
    public static bool BLACK_SCREEN_FADE_OUT { get => BlackScreenFader.BLACK_SCREEN_FADE_OUT; set => BlackScreenFader.BLACK_SCREEN_FADE_OUT = value; }

    [Header("LOADING BLACK SCREEN - the object with BlackScreenFader")]
    [SerializeField]
    private GameObject black_screen;

    [Header("TITLE SCENE - name of the scene loaded on exit to title")]
    [SerializeField]
    private string TITLE_SCENE;

    [HideInInspector]
    private FadeToBlack fadeToBlack;

    private void Awake()
    {
        // Runs in Awake so the room scripts find the black screen in their Start. A scene without
        // one leaves the last value; a destroyed screen compares equal to null.
        if (black_screen != null)
        {
            Bscreen = black_screen;
        }
    }

    private void Update()
    {
        if (RETURN_TO_TITLE)
        {
            if (ScreenIsBlack())
            {
                Debug.Log("RETURN TO TITLE: " + TITLE_SCENE);
                RETURN_TO_TITLE = false;
                // Pause and alert state must not carry over into the title scene, nor the dead
                // player that the exit left for hiding the pause menus, so a new game can start.
                GlobalVars.SceneRefresh();
                Player.PLAYER_ALIVE = true;
                SceneManager.LoadScene(TITLE_SCENE);
            }
        }
    }

    /// <summary>
    /// Black means FadeToBlack has taken the DO_BLACK_SCREEN request and its screen has played
    /// "black_screen_fade_in" to the end. With no FadeToBlack in the scene nothing can darken it,
    /// so the screen counts as ready at once.
    /// </summary>
    private bool ScreenIsBlack()
    {
        if (fadeToBlack == null)
        {
            fadeToBlack = FindObjectOfType<FadeToBlack>();
        }
        if (fadeToBlack == null)
        {
            return true;
        }
        if (GlobalVars.DO_BLACK_SCREEN || !fadeToBlack.screen.activeInHierarchy)
        {
            return false;
        }
        Animator screenAnim = fadeToBlack.screen.GetComponentInChildren<Animator>();
        return screenAnim.GetCurrentAnimatorStateInfo(0).IsName("black_screen_fade_in")
            && screenAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
    }

    /// <summary>
    /// Loads the stage in place of the open scenes through the scene's LoadingScreenManager, which
    /// also records it as GlobalVars.CURRENT_STAGE, then clears the state a scene load must reset.
    /// </summary>
    public static void GoToStage(string stage)
    {
        LoadingScreenManager loadingScreen = FindObjectOfType<LoadingScreenManager>();
        Debug.Log("GO TO STAGE: " + stage);
        loadingScreen.LoadLevel(stage, true);
        GlobalVars.SceneRefresh();
    }
}
