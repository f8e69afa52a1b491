/*
 * Turns two static requests into black-screen plays. GlobalVars.DO_BLACK_SCREEN shows the screen,
 * fades it in and marks the death event complete. RESET_BLACK_SCREEN restores the time scale and
 * fades the screen out. Each flag is cleared once handled, so each request runs once.
 */
using UnityEngine;

public class FadeToBlack : MonoBehaviour
{
    [SerializeField]
    public GameObject screen;
    [SerializeField]
    public Animator screenAnim;

    private Transform screenTransForm;

    int blackScreenTimer;
    int blackScreenRespawn = 170;
    int blackScreenTimerTotal = 180;

    public static bool RESET_BLACK_SCREEN = false;

    // Use this for initialization
    void Start ()
    {
        screen.SetActive(false);
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
        if(GlobalVars.DO_BLACK_SCREEN)
        {
            screen.SetActive(true);
            // The fade-in uses the first child Animator, while the fade-out in ClearBlackScreen
            // uses the Inspector-set screenAnim.
            screen.GetComponentInChildren<Animator>().Play("black_screen_fade_in");
            GlobalVars.DEATH_EVENT_COMPLETE = true;
            GlobalVars.DO_BLACK_SCREEN = false;
        }

        if(RESET_BLACK_SCREEN)
        {
            ClearBlackScreen();
            RESET_BLACK_SCREEN = false;
        }


	}

    public void ClearBlackScreen()
    {
        
        
        // Restores normal time scale before fading out, so scaled time runs again.
        Time.timeScale = 1;
        screenAnim.Play("black_screen_fade_out");
    }

    
}
