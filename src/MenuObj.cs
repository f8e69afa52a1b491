/*
 * Each frame, mirrors the pause-menu cursor held in PauseScreen.MENU_COUNT onto four menu entry
 * animators, playing the selected entry's idle clip and the other entries' static clips.
 */
using UnityEngine;
public class MenuObj : MonoBehaviour
{
    [SerializeField] Animator menuAnim_01, menuAnim_02, menuAnim_03, menuAnim_04;

    // Start is called before the first frame update
    void Start()
    {




    }

    // Update is called once per frame
    void Update()
    {
        // An entry goes idle only when the cursor index matches and this object's own tag names
        // that entry. For example, on an object tagged menu_02 with MENU_COUNT 1, only menuAnim_02
        // plays idle and the other three play static.
        if (PauseScreen.MENU_COUNT == 0 && tag == "menu_01")
        {
            menuAnim_01.Play("menu_idle");
        }
        else
        {
            menuAnim_01.Play("menu_static");
        }

        if (PauseScreen.MENU_COUNT == 1 && tag == "menu_02")
        {
            menuAnim_02.Play("menu_restart_idle");
        }
        else
        {
            menuAnim_02.Play("menu_restart_static");
        }


        if (PauseScreen.MENU_COUNT == 2 && tag == "menu_03")
        {
            menuAnim_03.Play("menu_settings_idle");
        }
        else
        {
            menuAnim_03.Play("menu_settings_static");
        }


        if (PauseScreen.MENU_COUNT == 3 && tag == "menu_04")
        {
            menuAnim_04.Play("menu_exit_to_title_idle");
        }
        else
        {
            menuAnim_04.Play("menu_exit_to_title_static");
        }

    }
}
