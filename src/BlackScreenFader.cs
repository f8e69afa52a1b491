/*
 * Turns the static fade flags into Animator plays: other code sets a flag, and the next Update
 * plays the clip and clears both flags, so each request runs once.
 */
using UnityEngine;

public class BlackScreenFader : MonoBehaviour 
{
  [HideInInspector]
  public Animator black_anim;
    [HideInInspector]
    public static bool BLACK_SCREEN_FADE_OUT;
    [HideInInspector]
    public static bool BLACK_SCREEN_FADE_IN = false;

    [Header("PARENT & LOADINGICON OF SCREEN")]
    [SerializeField]
    public GameObject parentObj;
    [SerializeField]
    public GameObject loadingIconObj;

    [Header("UNLOAD SCREEN")]
    [SerializeField]
    private float KILL_SCREEN;

    private void Start()
    {
        black_anim = GetComponent<Animator>();
    }


	void Update () 
	{

      // Fade-in is handled first and clears the fade-out flag, so if both are set in one frame
      // only the fade-in plays. Cancelling ResetScreen stops an earlier fade-out's delayed reset
      // from cutting into it.
      if(BLACK_SCREEN_FADE_IN)
      {
            CancelInvoke("ResetScreen");
            // Layer -1 with time 0 restarts the clip from its start even if it is already playing.
            black_anim.Play("black_screen_fade_in", -1, 0f);

            BLACK_SCREEN_FADE_OUT = false;
            BLACK_SCREEN_FADE_IN = false;
        }

      if(BLACK_SCREEN_FADE_OUT)
      {
            black_anim.Play("black_screen_fade_out");

            // ResetScreen runs KILL_SCREEN seconds later in scaled time; it returns the animator
            // to default and hides the loading icon.
            Invoke("ResetScreen", KILL_SCREEN);

            BLACK_SCREEN_FADE_IN = false;
            BLACK_SCREEN_FADE_OUT = false;
            
        }
        
        
	}

    public void ResetScreen()
    {
        black_anim.Play("black_screen_default");
        loadingIconObj.SetActive(false);
    }
}
