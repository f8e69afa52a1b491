/*
 * In fixed steps, runs the seduce button of the mind bond screen, shown only while
 * GlobalVars.PLAYER_MIND_BOND_SEDUCE is above 0. Holding left and down, with up released, lights
 * it when no bond is confirmed. Attack one while lit plays activate and sets
 * MIND_BOND_SEDUCE_CONFIRM, blocking the other bond buttons.
 */
using UnityEngine;

public class MindBondBtn_Seduce : MonoBehaviour
{

    Animator btnAnim;
    [SerializeField] PlayerAudio playerAudio;
    [SerializeField] GameObject btn;
    [SerializeField] Player player;



    // Start is called before the first frame update
    void Start()
    {
        btnAnim = GetComponent<Animator>();

        if (GlobalVars.PLAYER_MIND_BOND_SEDUCE > 0)
        {
            btn.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (GlobalVars.PLAYER_MIND_BOND_SEDUCE > 0)
        {
            btn.SetActive(true);
            // Up must be released, so this input cannot overlap the probe button, which needs left
            // and up.
            if ((player.btn_left_active && player.btn_down_active && !player.btn_up_active))
            {
                if (GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false && GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false && GlobalVars.MIND_BOND_RROBE_CONFIRM == false && GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false && GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
                {
                    // Activation checks the lit tag separately from lighting, so attack one only
                    // counts once the animator reports btn_lit's tag.
                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("unlit"))
                    {
                        btnAnim.Play("btn_lit");
                    }

                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("lit") && player.btn_attack_one_active)
                    {
                        btnAnim.Play("btn_activate");
                        GlobalVars.MIND_BOND_SEDUCE_CONFIRM = true;

                    }
                }
            }
            else
            {

                // When the direction is let go and nothing was confirmed, the button returns to
                // btn_loop. Once confirmed, it stays on btn_activate.
                if (GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false)
                {
                    btnAnim.Play("btn_loop");
                }
            }
        }
        else
        {
            btn.SetActive(false);
        }
    }

}
