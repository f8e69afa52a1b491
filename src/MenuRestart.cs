/*
 * While the game is hard-paused, runs the pause menu's restart entry at cursor index 1. The entry
 * idles while selected and plays the select sound when PauseScreen's confirm timer reads 1. The
 * stage restarts when the Player component on the object tagged "player" reports attack one
 * active.
 */
using UnityEngine;

public class MenuRestart : MonoBehaviour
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





        if (GlobalVars.PAUSE_HARD)
        {
            if (PauseScreen.MENU_COUNT == 1)
            {
                menuAnim.Play("menu_restart_idle");

                if (PauseScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.MenuSelect();
                }

                // This is checked on each frame the flag stays true while the entry is selected,
                // so restart and the confirm sound follow that flag directly.
                if (player.GetComponent<Player>().btn_attack_one_active)
                {
                    GlobalVars.RestartStage();
                    globalAudio.MenuConfirm();


                }
            }
            else if (PauseScreen.MENU_COUNT != 1)
            {
                menuAnim.Play("menu_restart_static");

            }
        }






    }
}
