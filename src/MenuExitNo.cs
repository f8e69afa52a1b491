/*
 * Handles the No option of the exit prompt while the game is hard-paused. With ExitScreen's cursor
 * on 0 the option highlights, and the attack button plays the confirm sound, shows the pause menu
 * again and hides the exit screen.
 */
using UnityEngine;

public class MenuExitNo : MonoBehaviour
{
    private Animator menuAnim;
    [SerializeField] public GameObject globalAudio;
    [SerializeField] private GameObject player;
    [SerializeField] private PauseScreen pauseScreen;
    [SerializeField] private ExitScreen exitScreen;
    private bool do_once = false;

    void Start()
    {
        menuAnim = GetComponent<Animator>();
        // GlobalAudio is looked up on the object tagged MainCamera, replacing any value set in the
        // inspector.
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("player");
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.PAUSE_HARD == true)
        {
            if (ExitScreen.MENU_COUNT == 0)
            {
                menuAnim.Play("exit_menu_NO_idle");
                // Plays the select sound once each time the cursor arrives on this option; leaving
                // the option resets the flag.
                if (do_once == false)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuSelect();
                    do_once = true;
                }
                if (player.GetComponent<Player>().btn_attack_one_active == true)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuConfirm();
                    pauseScreen.showScreen();
                    exitScreen.HideExitScreen();
                }
            }
            else
                if (ExitScreen.MENU_COUNT != 0)
            {
                menuAnim.Play("exit_menu_NO_static");
                do_once = false;
            }
        }
    }
}
