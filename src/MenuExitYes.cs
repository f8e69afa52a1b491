/*
 * Handles the Yes option of the exit prompt while the game is hard-paused. With ExitScreen's
 * cursor on 1 it highlights, plays the select sound once per arrival and shows the exit warning in
 * the tutorial box. On the attack button it plays the confirm sound and calls
 * GlobalVars.ExitStage, which raises the black-screen, fade and return-to-title flags.
 */
using UnityEngine;

public class MenuExitYes : MonoBehaviour
{
    private Animator menuAnim;
    [SerializeField] public GameObject globalAudio;
    [SerializeField] private GameObject player;
    [SerializeField] private PauseScreen pauseScreen;
    [SerializeField] private TutorialBox tutBoxObj;
    private bool do_once = false;

    void Start()
    {
        menuAnim = GetComponent<Animator>();
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("player");
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.PAUSE_HARD == true)
        {
            if (ExitScreen.MENU_COUNT == 1)
            {
                menuAnim.Play("exit_menu_YES_idle");
                if (do_once == false)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuSelect();
                    do_once = true;
                }
                // DisplayDialogue is called on every frame the option stays highlighted, not just
                // once.
                tutBoxObj.DisplayDialogue("exit_warning");
                if (player.GetComponent<Player>().btn_attack_one_active == true)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuConfirm();
                    GlobalVars.ExitStage();
                    Debug.Log("GameManager.RETURN_TO_TITLE: " + GameManager.RETURN_TO_TITLE);
                }
            }
            else
                if (ExitScreen.MENU_COUNT != 1)
                {
                    menuAnim.Play("exit_menu_YES_static");
                    do_once = false;
                }
        }
    }
}
