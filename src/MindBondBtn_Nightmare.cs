/*
 * In fixed steps, runs the nightmare button of the mind bond screen, shown only while
 * GlobalVars.PLAYER_MIND_BOND_NIGHTMARE is above 0. Holding right and up with no bond confirmed
 * lights the button. Attack one then activates it and sets MIND_BOND_NIGHTMARE_CONFIRM, which the
 * other bond buttons also check.
 */
using UnityEngine;

public class MindBondBtn_Nightmare : MonoBehaviour
{

    Animator btnAnim;
    [SerializeField] PlayerAudio playerAudio;
    [SerializeField] GameObject btn;
    [SerializeField] Player player;



    // Start is called before the first frame update
    void Start()
    {
        btnAnim = GetComponent<Animator>();

        if (GlobalVars.PLAYER_MIND_BOND_NIGHTMARE > 0)
        {
            btn.SetActive(true);
        }
    }

    void FixedUpdate()
    {
        if (GlobalVars.PLAYER_MIND_BOND_NIGHTMARE > 0)
        {
            btn.SetActive(true);
            if ((player.btn_right_active && player.btn_up_active))
            {
                // Any set confirm flag blocks this button, so once one bond is confirmed the
                // others stop lighting or activating.
                if (GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false && GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false && GlobalVars.MIND_BOND_RROBE_CONFIRM == false && GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false && GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
                {
                    // Lighting and activating are separate checks on the animator's current state
                    // tag. Attack held while the button still reads unlit does nothing until
                    // btn_lit has taken effect and reports the lit tag.
                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("unlit"))
                    {
                        btnAnim.Play("btn_lit");
                    }

                    if (btnAnim.GetCurrentAnimatorStateInfo(0).IsTag("lit") && player.btn_attack_one_active)
                    {
                        btnAnim.Play("btn_activate");
                        GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM = true;

                    }
                }
            }
            else
            {

                // Releasing the direction sends the button back to its loop, unless it was
                // confirmed, in which case it keeps playing its activate animation.
                if (GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false)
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
