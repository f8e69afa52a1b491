/*
 * In fixed steps, animates an on-screen analogue stick that mirrors the Player's directional flags
 * while the mind button is held and no bond or global confirm is active. A held pair of directions
 * is resolved into one of eight stick poses, with diagonals tested first. Opposite pairs are
 * cleared on the shared Player so they cancel out. After 20 steps with no direction, the stick
 * returns to its default pose. When the grid screen appears, the stick resets and deactivates
 * itself until something re-enables it, such as MindBondScreenClass activating its bond_stick
 * object.
 */
using UnityEngine;

public class MindBondStick : MonoBehaviour
{

    [SerializeField] Player player;

    Animator stickAnim;

    /// <summary>
    /// Counts fixed steps with no direction held while the stick is active, and is reset only when
    /// it reaches 20. Pressing a direction does not zero it, so idle steps add up across presses.
    /// For example, 15 idle steps, a press, then 5 more idle steps trigger the reset.
    /// </summary>
    int stick_timer;
    // Start is called before the first frame update
    void Start()
    {
        stickAnim = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (GridScreen.DO_SCREEN == false)
        {
            // Holding the mind button is required. Any confirm flag freezes the stick in its last
            // pose, and the timer and pair clearing below also stop.
            if (player.btn_mind_active && !GlobalVars.BTN_CONFIRM && !GlobalVars.MIND_BOND_SEDUCE_CONFIRM && !GlobalVars.MIND_BOND_RROBE_CONFIRM && !GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM && !GlobalVars.MIND_BOND_CAGE_CONFIRM)
            {
                // Diagonals are tested before single directions, so left plus down plays
                // analogue_down_left even though left alone would match further down.
                if (player.btn_left_active && player.btn_down_active)
                {
                    // Each branch clears all nine bool parameters before Play, the same reset
                    // ResetStick does, so every parameter is false whenever a pose is played
                    // directly.
                    stickAnim.SetBool("up", false);
                    stickAnim.SetBool("down", false);
                    stickAnim.SetBool("left", false);
                    stickAnim.SetBool("right", false);
                    stickAnim.SetBool("down_left", false);
                    stickAnim.SetBool("down_right", false);
                    stickAnim.SetBool("up_right", false);
                    stickAnim.SetBool("up_left", false);
                    stickAnim.SetBool("cancel", false);
                    stickAnim.Play("analogue_down_left");
                }
                else
                {
                    // This is reached only when left plus down did not match, so down plus right
                    // picks this pose even if up is also held. For example, up, down and right
                    // together land here.
                    if (player.btn_down_active && player.btn_right_active)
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
                    else
                    {
                        // Up plus left is tested after both down diagonals. Holding up, left and
                        // down therefore plays analogue_down_left.
                        if (player.btn_up_active && player.btn_left_active)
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
                        else
                        {
                            if (player.btn_up_active && player.btn_right_active)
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
                            else
                            {
                                // Single right is reached only when no diagonal matched. Right and
                                // left held together, with up and down released, play
                                // analogue_right here because right is tested first. Both flags
                                // are then cleared below.
                                if (player.btn_right_active)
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
                                else
                                {
                                    // Left alone lands here only when right is not held, since
                                    // right is tested first.
                                    if (player.btn_left_active)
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
                                    else
                                    {
                                        // Up alone requires the other three released. Up plus down
                                        // matches no branch, plays nothing, and is cleared below.
                                        if (player.btn_up_active && player.btn_down_active == false && player.btn_left_active == false && player.btn_right_active == false)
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
                                        else
                                        {
                                            // Down alone likewise needs the other three released.
                                            // If no branch matches, the previous pose stays on
                                            // screen.
                                            if (player.btn_down_active && player.btn_up_active == false && player.btn_left_active == false && player.btn_right_active == false)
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
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Only steps with all four directions released count toward the timeout. On the
                // 20th such step, the stick is reset and the count restarts at 0.
                if (player.btn_down_active == false && player.btn_up_active == false && player.btn_left_active == false && player.btn_right_active == false)
                {
                    stick_timer = stick_timer + 1;
                    if (stick_timer >= 20)
                    {
                        ResetStick();
                        stick_timer = 0;
                    }
                }


                // Opposing flags are written back as false on the shared Player instance, which
                // the bond buttons also read. This runs after the pose choice, so the cancel
                // affects later reads, not the pose just chosen.
                if (player.btn_up_active == true && player.btn_down_active == true)
                {
                    player.btn_up_active = false;
                    player.btn_down_active = false;
                }

                if (player.btn_left_active == true && player.btn_right_active == true)
                {
                    player.btn_left_active = false;
                    player.btn_right_active = false;
                }
            }
        }
        else
        {
            // Deactivating the object stops its FixedUpdate calls, so the stick stays hidden at
            // its default pose until another object activates it again.
            ResetStick();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears all nine direction and cancel parameters and plays analogue_default. It is used by
    /// the idle timeout and when the grid screen appears.
    /// </summary>
    void ResetStick()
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
        stickAnim.Play("analogue_default");
    }

}
