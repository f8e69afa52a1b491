/*
 * Runs a two-step pickup while the player stays inside this trigger. From idle or run, it starts
 * the found-item animation, the collect sound, the mind_time dialogue and a camera zoom on the
 * parent. Once the dialogue is closed and the player reaches found_item_loop, it sets
 * MIND_BOND_INTRUDE to 20 and plays the exit and collected animations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ItemUGMtimeAbsorb : MonoBehaviour
{
    [SerializeField] private ItemUpgrade parentObj = default;

    [HideInInspector] private GameObject dialogueObj = default;

    private int idNum = 0;

    private Player player;


    private void Start()
    {
        dialogueObj = GameObject.FindGameObjectWithTag("dialogue");
    }

    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "player")
        {
            player = col.gameObject.GetComponent<Player>();

            // This opening step repeats on any physics step where the player is back in idle or
            // run while still inside the trigger.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {               
                    player.playerAnim.SetLayerWeight(1, 0);
                    player.playerAnim.SetLayerWeight(3, 0);
                    player.playerAnim.Play("found_item_ease_in");

                    parentObj.CollectSound();
                    dialogueObj.GetComponent<DialogueBox>().DisplayDialogue("mind_time");

                    CamFollowPlayer.ChangeTarget(parentObj.tag);
                    CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
            }

            if (DialogueBox.DIALOGUE_DISPLAY == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("found_item_loop"))
                {
                    GlobalVars.MIND_BOND_INTRUDE = 20;

                    player.playerAnim.Play("found_item_ease_out");

                    parentObj.itemAnim.Play("item_collected");
                }
            }
        }
    }
}
