/*
 * In fixed steps, runs the mind cage button of the mind bond screen, shown only while
 * GlobalVars.PLAYER_MIND_BOND_CAGE is above 0. Holding down and right, with left and up released,
 * lights it when no bond is confirmed. Attack one while lit plays activate and sets
 * MIND_BOND_CAGE_CONFIRM, which blocks the other bond buttons.
 */
using UnityEngine;

public class MindBond_Cage_btn : MonoBehaviour
{

    [SerializeField] PlayerAudio playerAudio;
    [SerializeField] GameObject btn;
    [SerializeField] Player player;

    Animator btnAnim;



    // Start is called before the first frame update
    void Start()
    {
        btnAnim = GetComponent<Animator>();



        if (GlobalVars.PLAYER_MIND_BOND_CAGE > 0)
        {
            btn.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (GlobalVars.PLAYER_MIND_BOND_CAGE > 0)
        {
            btn.SetActive(true);
            // With left and up required to be released, this input cannot overlap the seduce
            // button, which needs left, or the nightmare and probe buttons, which need up.
            if ((!player.btn_left_active && !player.btn_up_active && player.btn_down_active && player.btn_right_active))
            {
                if (GlobalVars.MIND_BOND_CAGE_CONFIRM == false && GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false && GlobalVars.MIND_BOND_RROBE_CONFIRM == false && GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false && GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
                {
                    // The lit tag is checked after the unlit one, so attack one only activates the
                    // button once btn_lit has taken effect in the animator.
                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("unlit"))
                    {
                        btnAnim.Play("btn_lit");
                    }

                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("lit") && player.btn_attack_one_active)
                    {
                        btnAnim.Play("btn_activate");
                        GlobalVars.MIND_BOND_CAGE_CONFIRM = true;

                    }
                }
            }
            else
            {

                // Leaving the direction without a confirmation sends the button back to btn_loop.
                // After confirming, it keeps btn_activate.
                if (GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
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
