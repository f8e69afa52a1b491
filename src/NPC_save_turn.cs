using UnityEngine;

/// <summary>
/// Child trigger that turns the save-point character toward the player.
/// </summary>
public class NPC_save_turn : MonoBehaviour {

	[SerializeField] public NPC_Save_Point parent;

	void OnTriggerStay2D(Collider2D other){

		if(other.gameObject.tag == "player"){


			// if NPC isnt near
			if(parent.anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive")){
				parent.FlipNPC();

			}

			// while NPC is near
			if(parent.anim.GetCurrentAnimatorStateInfo(0).IsTag("active")){
				parent.anim.Play("MANDI_turn"); // add animation on top
			}


		}


	}
}
