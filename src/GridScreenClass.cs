/*
 * Shows and hides a grid overlay driven by the static GridScreen.DO_SCREEN flag, counting
 * FixedUpdate steps while the flag is set. The Animator on this object plays grid_enter from the
 * inactive state. Once the active state is reached and screenTimerTotal steps have passed in all,
 * it plays grid_exit and clears the flag. The screen object is switched off near the end of
 * grid_exit, and player death or GridScreenOff resets everything at once.
 */
using UnityEngine;

public class GridScreenClass : MonoBehaviour
{
    /// <summary>
    /// Makes the screen object switch on only on the first step of each showing.
    /// </summary>
    private bool DO_ONCE;
    public static int screenTimer;
    public static int screenTimerTotal = 720;

    private Animator screenAnim;
    [SerializeField] private GameObject screen;

    // Use this for initialization
    void Start ()
    {
        screen.SetActive(false);
        screenAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (GridScreen.DO_SCREEN)
        {
            screenTimer++;

            if(DO_ONCE == false)
            {
                screen.SetActive(true);
                DO_ONCE = true;
            }

            if (screenAnim.GetCurrentAnimatorStateInfo(0).IsTag("grd_inactive"))
            {
                screenAnim.Play("grid_enter", -1, 0f);
            }
            if (screenAnim.GetCurrentAnimatorStateInfo(0).IsTag("grd_active"))
            {
                // screenTimer starts counting when DO_SCREEN is raised, so the 720 steps include
                // the time spent in the enter animation.
                if (screenTimer >= screenTimerTotal)
                {
                    screenAnim.Play("grid_exit");
                    screenTimer = 0;
                    GridScreen.DO_SCREEN = false;
                    DO_ONCE = false;
                }
            }
        }
        
        if(screenAnim.GetCurrentAnimatorStateInfo(0).IsName("grid_exit"))
        {
            if(screenAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f)
            {
                Debug.Log("GRID_OFF");
                screen.SetActive(false);
            }
        }

        if (Player.player_health <= 0)
        {
            screenAnim.Play("grid_default");
            screenTimer = 0;
            GridScreen.DO_SCREEN = false;
            DO_ONCE = false;
            screen.SetActive(false);
        }
    }

    public void GridScreenOff()
    {
        screenAnim.Play("grid_default");
        screenTimer = 0;
        GridScreen.DO_SCREEN = false;
        DO_ONCE = false;
        screen.SetActive(false);
        Debug.Log("GRID_OFF MTETHOD");
    }
}
