/*
 * In fixed steps, runs the mind bond interface animator. While the player is in mind_bond_loop, it
 * shows the screen and enables bond_stick unless GridScreen.DO_SCREEN is set. Once the player
 * leaves that state, and unless seduce or RROBE is confirmed, it plays the exit clips with a sound
 * and hides the screen when exit finishes. Separately, FORCE_M_BOND_SCREEN_VANISH plays the
 * confirmed clips and is cleared after they finish.
 */
using UnityEngine;

public class MindBondScreenClass : MonoBehaviour
{

    Animator interfaceAnim;

    [SerializeField] public GameObject screen, bond_stick;
    [SerializeField] public Player player;
    [SerializeField] public Animator brainAnim;
    [SerializeField] PlayerAudio playerAudio;

    Transform screenTransForm;

    // Start is called before the first frame update
    void Start()
    {
        interfaceAnim = GetComponent<Animator>();


    }
    void FixedUpdate()
    {
        if (player.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsName("mind_bond_loop"))
        {
            if (GlobalVars.MIND_BOND_ACTIVE > 0)
            {
                MindBondScreen.exit_timer = MindBondScreen.exit_timer_total = 30;
            }

            screen.SetActive(true);


            // This is where bond_stick is switched on. MindBondStick switches itself off when
            // DO_SCREEN becomes true.
            if (GridScreen.DO_SCREEN == false)
            {
                bond_stick.SetActive(true);
            }
        }
        else
        {

            // With seduce or RROBE confirmed, the whole exit path is skipped and the screen stays
            // up.
            if (GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false)
            {
                if (GlobalVars.MIND_BOND_RROBE_CONFIRM == false)
                {
                    if (interfaceAnim.GetCurrentAnimatorStateInfo(0).IsName("MB_interface_anim_loop"))
                    {
                        playerAudio.MindBondExitSound();
                        // Layer -1 with normalizedTime 0 restarts exit from its first frame.
                        // Because the state then leaves the loop, this block fires once per exit
                        // and the sound plays once.
                        interfaceAnim.Play("MB_interface_exit", -1, 0f);
                        brainAnim.Play("brain_exit", -1, 0f);
                    }

                    // normalizedTime reaches 1 at the end of one pass. At 0.5 the screen stays up,
                    // and at 1.0 it is hidden.
                    if (interfaceAnim.GetCurrentAnimatorStateInfo(0).IsName("MB_interface_exit"))
                    {
                        if (interfaceAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                        {
                            screen.SetActive(false);
                        }
                    }
                    else
                    {
                        // In any state other than the loop or exit, the screen is hidden at once.
                        // Right after Play(exit) in the same step, the animator still reports the
                        // loop, so the screen stays up for that step.
                        if (interfaceAnim.GetCurrentAnimatorStateInfo(0).IsName("MB_interface_anim_loop") == false)
                        {
                            screen.SetActive(false);
                        }
                    }
                }
            }
        }

        // This runs independently of the branch above.
        if (GlobalVars.FORCE_M_BOND_SCREEN_VANISH)
        {
            if (interfaceAnim.GetCurrentAnimatorStateInfo(0).IsName("MB_interface_anim_loop"))
            {
                playerAudio.MindBondExitSound();
                interfaceAnim.Play("MB_interface_confirmed");
                brainAnim.Play("brain_confirmed");
            }

            if (interfaceAnim.GetCurrentAnimatorStateInfo(0).IsName("MB_interface_confirmed"))
            {
                // The flag is cleared only after the confirmed clip completes one pass.
                if (interfaceAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
                {
                    GlobalVars.FORCE_M_BOND_SCREEN_VANISH = false;
                }
            }
        }
    }
}
