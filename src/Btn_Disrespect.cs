/*
 * One of the emote menu's buttons, acting in FixedUpdate while the player holds emote, is idle and
 * the game is not hard-paused. Holding down with no other direction lights it from the unlit or
 * confirm state. Pressing attack while it is lit plays confirm, raises the shared
 * GlobalVars.BTN_CONFIRM and calls player.Disrespect. Any other input returns it to the loop clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class Btn_Disrespect : MonoBehaviour
{
    private Animator btnAnim;

    [SerializeField]
    private PlayerAudio playerAudio;
    [SerializeField]
    private GameObject btn;
    [SerializeField]
    private Player player;

	// Use this for initialization
	void Start ()
    {
        btnAnim = GetComponent<Animator>();
        btn.SetActive(true);
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {

        if(player.btn_emote_active)
        {

            if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") && !GlobalVars.PAUSE_HARD)
            {
                if(player.btn_down_active && !player.btn_right_active && !player.btn_left_active && !player.btn_up_active)
                {
                    // && binds tighter than ||, so this is two checks, unlit or confirm, each
                    // needing no confirm pending. Lighting and confirming sit in separate
                    // branches, so a confirm takes at least two physics steps.
                    if(btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("unlit") && !GlobalVars.BTN_CONFIRM
                        || btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("confirm") && !GlobalVars.BTN_CONFIRM)
                    {
                        btnAnim.Play("btn_lit");
                    }
                    else if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("lit") && !GlobalVars.BTN_CONFIRM
                        && player.btn_attack_one_active)
                    {
                        btnAnim.Play("btn_confirm");
                        // GlobalVars.BTN_CONFIRM is shared by all four emote buttons; while it is
                        // set, none of them lights, confirms or returns to the loop.
                        GlobalVars.BTN_CONFIRM = true;
                        player.Disrespect();
                    }
                }
                else if(!GlobalVars.BTN_CONFIRM)
                {
                    btnAnim.Play("btn_loop");
                }
            }

        }

        

	}
}
