/*
 * Runs the same two-step pickup as the mind-time upgrade, but with the seduce dialogue. Entering
 * from idle or run starts the found-item animation, sound, dialogue and camera zoom on the parent.
 * After the dialogue closes with the player in found_item_loop, it sets PLAYER_MIND_BOND_SEDUCE to
 * 1 and plays the exit and collected animations.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ItemUGSeduceAbsorb : MonoBehaviour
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
        if (col.gameObject.tag == "player")
        {
            player = col.gameObject.GetComponent<Player>();

            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run"))
            {
                player.playerAnim.SetLayerWeight(1, 0);
                player.playerAnim.SetLayerWeight(3, 0);
                player.playerAnim.Play("found_item_ease_in");

                parentObj.CollectSound();
                dialogueObj.GetComponent<DialogueBox>().DisplayDialogue("seduce");

                CamFollowPlayer.ChangeTarget(parentObj.tag);
                CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
            }

            // This reads the static DialogueBox flag on each physics step while the player stays
            // inside, so the finish waits until the box reports no dialogue shown.
            if (DialogueBox.DIALOGUE_DISPLAY == false)
            {
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("found_item_loop"))
                {
                    GlobalVars.PLAYER_MIND_BOND_SEDUCE = 1;

                    player.playerAnim.Play("found_item_ease_out");

                    parentObj.itemAnim.Play("item_collected");
                }
            }
        }
    }
}
