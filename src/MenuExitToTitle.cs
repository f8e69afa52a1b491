/*
 * Handles the exit-to-title entry of the pause menu while the game is hard-paused. With
 * PauseScreen's cursor on 3 it highlights and plays the select sound when BTN_CONFIRM_TIMER is 1.
 * On the attack button it plays the confirm sound, hides the pause menu and activates the exit
 * prompt object.
 */
using UnityEngine;

public class MenuExitToTitle : MonoBehaviour
{
    private Animator menuAnim;
    [SerializeField] public GlobalAudio globalAudio;
    [SerializeField] private GameObject player;
    [SerializeField] private PauseScreen pauseScreen;
    [SerializeField] private GameObject exitScreen;

    void Start()
    {
        menuAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.PAUSE_HARD == true)
        {
            if (PauseScreen.MENU_COUNT == 3)
            {
                menuAnim.Play("menu_exit_to_title_idle");
                // Comparing with exactly 1 limits the select sound to the one frame the timer
                // holds that value.
                if (PauseScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.MenuSelect();
                }
                if (player.GetComponent<Player>().btn_attack_one_active == true)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuConfirm();
                    pauseScreen.hidePauseMenu();
                    exitScreen.SetActive(true);
                }
            }
            else
                if (PauseScreen.MENU_COUNT != 3)
            {
                menuAnim.Play("menu_exit_to_title_static");
            }
        }
    }
}
