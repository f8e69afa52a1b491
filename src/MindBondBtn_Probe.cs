/*
 * In fixed steps, runs the probe button of the mind bond screen, shown only while
 * GlobalVars.PLAYER_MIND_BOND_PROBE is above 0. Holding up and left, with down and right released,
 * lights it when no bond is confirmed. Attack one while lit plays activate and sets
 * MIND_BOND_RROBE_CONFIRM, which every bond button checks.
 */
using UnityEngine;

public class MindBondBtn_Probe : MonoBehaviour
{

    Animator btnAnim;
    [SerializeField] PlayerAudio playerAudio;
    [SerializeField] GameObject btn;
    [SerializeField] Player player;



    // Start is called before the first frame update
    void Start()
    {
        btnAnim = GetComponent<Animator>();



        if (GlobalVars.PLAYER_MIND_BOND_PROBE > 0)
        {
            btn.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (GlobalVars.PLAYER_MIND_BOND_PROBE > 0)
        {
            btn.SetActive(true);
            // Requiring down and right to be released keeps this input apart from the nightmare
            // button, which needs right and up, and from the seduce and cage diagonals.
            if ((player.btn_left_active && player.btn_up_active && !player.btn_down_active && !player.btn_right_active))
            {
                if (GlobalVars.MIND_BOND_RROBE_CONFIRM == false && GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false && GlobalVars.MIND_BOND_RROBE_CONFIRM == false && GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false && GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
                {
                    // The lit check reads the animator's current state, so activation needs
                    // btn_lit to have taken effect before attack one counts.
                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("unlit"))
                    {
                        btnAnim.Play("btn_lit");
                    }

                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("lit") && player.btn_attack_one_active)
                    {
                        btnAnim.Play("btn_activate");
                        GlobalVars.MIND_BOND_RROBE_CONFIRM = true;

                    }
                }
            }
            else
            {

                // Without a confirmation, leaving the direction returns the button to btn_loop. A
                // confirmed button keeps its activate animation.
                if (GlobalVars.MIND_BOND_RROBE_CONFIRM == false)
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
