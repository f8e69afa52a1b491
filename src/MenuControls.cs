/*
 * Drives the controls entry of the settings menu. While the settings menu is open and its cursor
 * is on entry 2, the entry plays its idle animation, and the attack button hides the pause and
 * settings screens and opens the binding screen. The select sound plays on the frame
 * PauseScreen.BTN_CONFIRM_TIMER equals 1; any other cursor position shows the static animation.
 */
using UnityEngine;

public class MenuControls : MonoBehaviour {

    private Animator menuAnim;
    [SerializeField] public GlobalAudio globalAudio;
    private GameObject player;
    [SerializeField] private PauseScreen pauseScreen;
    [SerializeField] private SettingsScreen settingsScreen;
    [SerializeField] private GameObject bindMScreen;

    void Start()
    {
        menuAnim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("player");
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.MENU_SETTINGS == true)
        {
            if (SettingsScreen.MENU_COUNT == 2)
            {
                menuAnim.Play("joypad_menu_idle");
                if (PauseScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.MenuSelect();
                }
                // Checked every frame, so the confirm steps repeat for each frame the attack flag
                // stays true.
                if (player.GetComponent<Player>().btn_attack_one_active == true)
                {
                    pauseScreen.hidePauseMenu();
                    settingsScreen.HideSettingsScreen();
                    bindMScreen.SetActive(true);
                    GlobalVars.MENU_CONTROLS = true;
                    globalAudio.MenuConfirm();
                }
            }
            else
                if (SettingsScreen.MENU_COUNT != 2)
            {
                menuAnim.Play("joypad_menu_static");
            }
        }
    }
}
