/*
 * Drives the emote overlay's enter, loop and exit animation from player and global state each
 * frame. It opens when emote is held at idle or a button confirm is pending, with no dialogue on
 * screen, and DO_SCREEN makes the opening run once per entry. When that condition drops, it plays
 * the exit clip from the loop and hides the screen near the end of the exit.
 */
using UnityEngine;

public class EmoteScreenClass : MonoBehaviour
{
    private Animator screenAnim;

    [SerializeField]
    private GameObject screen;
    [SerializeField]
    private Player player;
    [SerializeField]
    private PlayerAudio playerAudio;

    private bool DO_SCREEN;

    // Use this for initialization
    void Start ()
    {
        screenAnim = GetComponent<Animator>();
        screen.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {

        if((player.btn_emote_active && player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") && !DialogueBox.DIALOGUE_DISPLAY)
            || GlobalVars.BTN_CONFIRM && !DialogueBox.DIALOGUE_DISPLAY)
        {
            if(!DO_SCREEN)
            {
                screen.SetActive(true);
                // Skipping this while already in emo_loop avoids replaying the enter sound and
                // clip when the condition returns before the exit has started.
                if (!screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_loop"))
                {
                    playerAudio.MindBondEnterSound();
                    screenAnim.Play("emo_enter");
                }
                
                DO_SCREEN = true;
            }

        }
        else
        {
            // Every exit case requires emo_loop, so emo_exit starts once rather than restarting
            // each frame. The cases are emote released with no confirm pending, max health at or
            // below 0, dialogue shown, or player control turned off.
            if (!player.btn_emote_active && screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_loop") && !GlobalVars.BTN_CONFIRM
                || player.player_max_health <= 0 && screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_loop")
                || screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_loop") && DialogueBox.DIALOGUE_DISPLAY
                || screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_loop") && !GlobalVars.PLAYER_CONTROLLER)
            {
                screenAnim.Play("emo_exit");
            }

            if (screenAnim.GetCurrentAnimatorStateInfo(0).IsName("emo_exit"))
            {
                // The screen is hidden once 90% of the exit clip has played.
                if (screenAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9)
                {
                    screen.SetActive(false);
                }
            }


            DO_SCREEN = false;
        }

    }

   
}
