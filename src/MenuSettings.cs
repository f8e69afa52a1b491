/*
 * While hard-paused, runs the pause menu's settings entry at cursor index 2. The entry idles when
 * selected and plays the select sound on confirm timer value 1. On the player's attack one flag,
 * it hides the pause menu and opens the settings screen.
 */
using UnityEngine;

public class MenuSettings : MonoBehaviour
{

    Animator menuAnim;
    [SerializeField] public GlobalAudio globalAudio;
    [SerializeField] GameObject player, settingsScreen;
    [SerializeField] PauseScreen pauseScreen;

    // Start is called before the first frame update
    void Start()
    {
        menuAnim = GetComponent<Animator>();

        player = GameObject.FindGameObjectWithTag("player");


    }

    // Update is called once per frame
    void Update()
    {

        if (GlobalVars.PAUSE_HARD)
        {
            if (PauseScreen.MENU_COUNT == 2)
            {
                menuAnim.Play("menu_settings_idle");

                if (PauseScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.MenuSelect();
                }

                if (player.GetComponent<Player>().btn_attack_one_active)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuConfirm();
                    // The pause menu is hidden first, then the settings object is activated before
                    // ShowSettingsScreen is called on it, so the screen object is active when that
                    // method runs.
                    pauseScreen.hidePauseMenu();
                    settingsScreen.SetActive(true);
                    settingsScreen.GetComponent<SettingsScreen>().ShowSettingsScreen();


                }

            }
            else
            {
                menuAnim.Play("menu_settings_static");
            }
        }




    }
}
