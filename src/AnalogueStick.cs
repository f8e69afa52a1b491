/*
 * Mirrors the player's four direction flags on an animated stick sprite each fixed tick, but only
 * while player.btn_emote_active is set and every GlobalVars confirm flag tested here is false. One
 * animation state is chosen from the flag combination, with diagonals taking priority over single
 * directions. After about twenty idle ticks the stick returns to its default state. The same pass
 * also writes back to the player, clearing any pair of opposing flags held together, so this
 * component both reads and changes the player's input state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnalogueStick : MonoBehaviour
{
    [SerializeField]
    private Player player;

    /// <summary>
    /// Animator on this same object, fetched in Start; FixedUpdate uses it without checking that it
    /// exists.
    /// </summary>
    private Animator stickAnim;

    /// <summary>
    /// Counts fixed ticks with no direction held. It is not cleared when a direction is pressed, so
    /// idle ticks before and after a press add up toward the reset threshold.
    /// </summary>
    private int stick_timer;

    // Use this for initialization
    void Start ()
    {
        // Animator
        stickAnim = GetComponent<Animator>();
		
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {

        // The whole update is skipped while emote input is off or any listed confirm is pending,
        // including the reset countdown and the opposing-flag clearing, so the stick keeps its
        // last frame during that time.
        if (player.btn_emote_active == true && GlobalVars.BTN_CONFIRM == false &&
            GlobalVars.MIND_BOND_SEDUCE_CONFIRM == false &&
            GlobalVars.MIND_BOND_RROBE_CONFIRM == false &&
            GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == false &&
            GlobalVars.MIND_BOND_CAGE_CONFIRM == false)
        {
            // Branch order sets priority: the four diagonals are tested first, then right before
            // left, so right and left held together show right. Example: up and down held with no
            // side pressed match no branch, because the up-only and down-only tests each require
            // the other to be false, so the previous animation stays.
            if (player.btn_left_active == true && player.btn_down_active == true)
            {
                // Every branch clears the same nine bools before calling Play, so no parameter
                // left over from an earlier state can drive a transition away from the state
                // forced by Play.
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                // Play jumps straight to the named state on the base layer without waiting for
                // transition conditions.
                stickAnim.Play("analogue_down_left");
            }
            else if (player.btn_down_active == true && player.btn_right_active == true)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_right_down");
            }

            else if (player.btn_up_active == true && player.btn_left_active == true)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_up_left");
            }

            else if (player.btn_up_active == true && player.btn_right_active == true)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_up_right");
            }

            else if (player.btn_right_active == true)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_right");
            }

            else if (player.btn_left_active == true)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_left");
            }

            else if (player.btn_up_active == true && player.btn_down_active == false && player.btn_left_active == false && player.btn_right_active == false)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_up");
            }

            else if(player.btn_down_active == true && player.btn_up_active == false && player.btn_left_active == false && player.btn_right_active == false)
            {
                stickAnim.SetBool("up", false);
                stickAnim.SetBool("down", false);
                stickAnim.SetBool("left", false);
                stickAnim.SetBool("right", false);
                stickAnim.SetBool("down_left", false);
                stickAnim.SetBool("down_right", false);
                stickAnim.SetBool("up_right", false);
                stickAnim.SetBool("up_left", false);
                stickAnim.SetBool("cancel", false);
                stickAnim.Play("analogue_down");
            }

            // RESET
            if (player.btn_down_active == false && 
                player.btn_up_active == false && 
                player.btn_left_active == false && 
                player.btn_right_active == false )
            {
                // Runs only when all four flags are false. At 20 the stick resets, which at
                // Unity's default 0.02 s fixed step is 0.4 s of accumulated idle time.
                stick_timer++;

                if (stick_timer >= 20)
                {
                    ResetStick();
                    stick_timer = 0;
                }

            }

            // CANCEL FAILURE
            if (player.btn_up_active == true && player.btn_down_active == true)
            {
                // Opposing flags held together are both cleared after the animation was chosen, so
                // this tick's animation came from the uncleared flags and the next tick sees
                // neither flag.
                player.btn_up_active = false;
                player.btn_down_active = false;
            }

            if (player.btn_left_active == true && player.btn_right_active == true)
            {
                // Same rule for left and right, a pair the branches above had shown as the right
                // animation this tick.
                player.btn_left_active = false;
                player.btn_right_active = false;
            }
        }
    }

    // animate
    private void ResetStick()
    {
        // Clears every direction bool and cancel before forcing the default state, the same
        // preparation the direction branches use.
        stickAnim.SetBool("up", false);
        stickAnim.SetBool("down", false);
        stickAnim.SetBool("left", false);
        stickAnim.SetBool("right", false);
        stickAnim.SetBool("down_left", false);
        stickAnim.SetBool("down_right", false);
        stickAnim.SetBool("up_right", false);
        stickAnim.SetBool("up_left", false);
        stickAnim.SetBool("cancel", false);
        stickAnim.Play("analogue_default");
    }
}
