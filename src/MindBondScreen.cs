/*
 * In fixed steps, watches the player's animator for the mind_bond_loop state. While the player is
 * in that state, the effect object is shown. If GlobalVars.MIND_BOND_ACTIVE is above 0, the screen
 * is also shown along with the buttons for the seduce, nightmare and cage bonds the player owns,
 * and the shared exit timer is held at 30.
 */
using UnityEngine;

public class MindBondScreen : MonoBehaviour
{

    [SerializeField] public GameObject screen, mindBondFX, btn_probe, btn_seduce, btn_nightmare, btn_mind_cage;
    [SerializeField] public Player player;

    /// <summary>
    /// These are statics so MindBondScreenClass can reset them too.
    /// </summary>
    public static int exit_timer;
    public static int exit_timer_total = 30;

    private Transform screenTransForm;

    // Start is called before the first frame update
    void Start()
    {
        mindBondFX.SetActive(false);
        screen.SetActive(false);
    }

    void FixedUpdate()
    {


        if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("mind_bond_loop"))
        {




            if (GlobalVars.MIND_BOND_ACTIVE > 0)
            {

                screen.SetActive(true);
                if (GlobalVars.PLAYER_MIND_BOND_SEDUCE > 0)
                {
                    // Buttons are only switched on here; this class never switches them off.
                    btn_seduce.SetActive(true);
                }

                if (GlobalVars.PLAYER_MIND_BOND_NIGHTMARE > 0)
                {
                    btn_nightmare.SetActive(true);
                }

                if (GlobalVars.PLAYER_MIND_BOND_CAGE > 0)
                {
                    btn_mind_cage.SetActive(true);
                }

                // The chained assignment sets both values to 30 on every step the loop state
                // lasts, so exit_timer cannot count down while the player stays in mind_bond_loop.
                exit_timer = exit_timer_total = 30;
            }
            mindBondFX.SetActive(true);
        }
        else
        {
            mindBondFX.SetActive(false);

        }

    }
}
