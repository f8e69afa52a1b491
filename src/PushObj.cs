/*
 * Turns the player's run into a wall push, and a crawl into a crawl push, when the player's hand
 * area touches this object and a left or right button is held. It keeps the player's push_timer at
 * zero for as long as the push continues.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PushObj : MonoBehaviour
{
    private GameObject playerObj;
    private Player playerClass;

    void Awake()
    {
        playerObj = GameObject.FindGameObjectWithTag("player");
        playerClass = playerObj.GetComponent<Player>();
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "Player_hand_area")
        {
            // A push starts from the run state only, not from run_turn or other run-like states.
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                if (playerClass.btn_right_active || playerClass.btn_left_active)
                {
                    // Animator layer 1 is set to zero weight before each push clip is played.
                    playerClass.playerAnim.SetLayerWeight(1, 0);
                    playerClass.playerAnim.Play("push_wall");
                }
            }
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
            {
                if (playerClass.btn_right_active || playerClass.btn_left_active)
                {
                    // Holding a direction during a pushing-tagged state keeps push_timer at zero
                    // on every step of the overlap.
                    playerClass.push_timer = 0;
                }
            }
            if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_walk"))
            {
                if (playerClass.btn_right_active || playerClass.btn_left_active)
                {
                    playerClass.playerAnim.SetLayerWeight(1, 0);
                    // The crawl version works the same way: crawl_walk plus a held direction plays
                    // crawl_push_wall.
                    playerClass.playerAnim.Play("crawl_push_wall");
                }
            }



        }
    }
}
