/*
 * Runs a two-step pickup while the "player" stays in this trigger. From idle or run, it starts the
 * found-item animation, plays the collect sound, shows the "skipping" dialogue and points the
 * camera at the parent item. After the dialogue closes and found_item_loop plays, it sets
 * PLAYER_SKIPPING_ROPE to 1.
 */
using UnityEngine;

public class ItemUpgradeSkippingAbsorb : MonoBehaviour {
	[SerializeField] ItemUpgrade parentObj;
	[HideInInspector] GameObject dialogueObj;
	int idNum;
	Player player;

	void Start() {
		dialogueObj = GameObject.FindGameObjectWithTag("dialogue");
	}

	void OnTriggerStay2D(Collider2D col) {
		if (col.gameObject.tag == "player") {

			player = col.gameObject.GetComponent<Player>();

			if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("run")) {
				player.playerAnim.SetLayerWeight(1, 0);
				player.playerAnim.SetLayerWeight(3, 0);
				player.playerAnim.Play("found_item_ease_in");
				parentObj.CollectSound();

				dialogueObj.GetComponent<DialogueBox>().DisplayDialogue("skipping");
				CamFollowPlayer.ChangeTarget(parentObj.tag);
				CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
			}

			if (!DialogueBox.DIALOGUE_DISPLAY) {
				if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("found_item_loop")) {
					// Writing the flag as 1 on every frame in the loop state is harmless, because
					// the assignment does not change after the first frame.
					GlobalVars.PLAYER_SKIPPING_ROPE = 1;
					player.playerAnim.Play("found_item_ease_out");
					parentObj.itemAnim.Play("item_collected");
				}
			}

		}
	}
}
