/*
 * While hard-paused and not inside the settings screen, runs the pause menu's resume entry at
 * cursor index 0. The entry idles when selected and plays the select sound on confirm timer value
 * 1. When the player's attack one flag is set, it plays the confirm sound and calls
 * PauseScreen.StartButton.
 */
using UnityEngine;

public class MenuResume : MonoBehaviour
{

    Animator menuAnim;
    [SerializeField] public GlobalAudio globalAudio;
    [SerializeField] PauseScreen pauseScreen;
    private GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        menuAnim = GetComponent<Animator>();

        player = GameObject.FindGameObjectWithTag("player");

    }

    // Update is called once per frame
    void Update()
    {





        // When MENU_SETTINGS is set, none of this runs, so an attack press on the settings screen
        // cannot reach StartButton through this entry.
        if (GlobalVars.PAUSE_HARD && !GlobalVars.MENU_SETTINGS)
        {
            if (PauseScreen.MENU_COUNT == 0)
            {
                menuAnim.Play("menu_idle");

                if (PauseScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.MenuSelect();
                }

                if (player.GetComponent<Player>().btn_attack_one_active)
                {
                    globalAudio.MenuConfirm();
                    pauseScreen.StartButton();


                }
            }
            else
            {
                menuAnim.Play("menu_static");

            }
        }






    }
}
