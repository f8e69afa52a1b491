using UnityEngine;

/// <summary>
/// Trigger zone that swaps a passing denizen's walk animation, optionally picking a numbered
/// variant per layer.
/// </summary>
public class PopulousState : MonoBehaviour {

	[Header("Denizen play states 1 & 2")]
	[SerializeField] public string ANIM_STATE;
	[SerializeField] public string ANIM_STATE_2;
	[SerializeField] public string ANIM_STATE_3;

	[Header("Set animation LAYER 1 weights")]
	[SerializeField] public int LAYER;
	[SerializeField] public float WEIGHT;

	[Header("Should this randomize animation state e.g (walk_1,walk_2, etc...?")]
	[Header("NOTE: if ticked TRUE, a number will be placed at end of animation name string")]
	[Header("BASE LAYER")]
	[SerializeField] public bool RANDOM_0;
	[Header("LAYER 01")]
	[SerializeField] public bool RANDOM_1;
	[Header("LAYER 02")]
	[SerializeField] public bool RANDOM_2;
	[SerializeField] public int RANDOM_MIN; // random number always starts here


	[Header("What's the max number of aimation states to randomize between")]
	[Header("Layer 0")]
	[SerializeField] public int RANDOM_MAX_0;
	[Header("Layer 1")]
	[SerializeField] public int RANDOM_MAX_1;
	[Header("Layer 2")]
	[SerializeField] public int RANDOM_MAX_2;

	[Header("Affect only denizen facing LEFT or RIGHT?")]
	[SerializeField] public bool FACING_RIGHT;

	[HideInInspector] Populous pop;
	[HideInInspector] int random;


	/// <summary>
	/// The collider tagged "denizen" must have a Populous on itself or a parent, or pop is null
	/// here.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){

		if(col.tag == "denizen"){


			// get respeective enemie's class
			pop = col.GetComponentInParent<Populous>();



			// CHANGE ANIMATIO STATE OF LAYER
			// if denizen is walking and has the same Facing Direction as this object
			if(pop.anim.GetCurrentAnimatorStateInfo(0).IsTag("walking") && FACING_RIGHT == pop.FACING_RIGHT){
	
				// layer 0 check
				if(RANDOM_0 == false){
					pop.anim.SetLayerWeight(LAYER ,WEIGHT);	
					pop.anim.Play(ANIM_STATE);
				}
				// layer 0 randomize wweight check
				if(RANDOM_0 == true){
					// randomness method
					random = Random.Range(RANDOM_MIN,RANDOM_MAX_0);

					// Animation Method
					pop.anim.SetLayerWeight(LAYER ,WEIGHT);	
					pop.anim.Play(ANIM_STATE + random);
				}

				// layer 1 
				// method for normal animaiton
				if(RANDOM_1 == false){

					// the layer is providing 2 helpers , if layer 0 & 1 is specifiedm then layers one and two get ntg
					if(LAYER > 0 && WEIGHT > 0){
						pop.anim.Play(ANIM_STATE_2);	
					}

				}

				// method for random layer weight
				if(RANDOM_1 == true){
					
					// With a random layer 1, ANIM_STATE replays, restarting the base state that
					// was just played.
					pop.anim.Play(RANDOM_0 ? ANIM_STATE + random : ANIM_STATE);
						// the layer is providing 2 helpers , if layer 0 & 1 is specifiedm then layers one and two get ntg
						if(LAYER > 0 && WEIGHT > 0){
						// randomness method
						random = Random.Range(RANDOM_MIN,RANDOM_MAX_1);

						// Animation Method
						pop.anim.Play(ANIM_STATE_2 + random);

						}
				}

				
				// layer 2 randomize wweight check
				if(RANDOM_2 == false){

					// the layer is providing 3 helpers , if layer 0 & 1 is specifiedm then layers one and two get ntg
					if(LAYER > 0 && WEIGHT > 0){
						pop.anim.Play(ANIM_STATE_3);	
					}
				}
					// layer 2 randomize wweight check
					if(RANDOM_2 == true){
						
						pop.anim.Play(ANIM_STATE);

						// the layer is providing 3 helpers , if layer 0 & 1 is specifiedm then layers one and two get ntg
						if(LAYER > 0 && WEIGHT > 0){
							
						// randomness method
						random = Random.Range(RANDOM_MIN,RANDOM_MAX_2);

						// Animation Method
							pop.anim.Play(ANIM_STATE_3 + random);


						}
					}


				// make sure the populous agent wont playnormal animation on top of this animation ... disable subsequent trigger
				pop.GetComponentInChildren<AnimState>().DISABLE = true;
			}
			
		}
	}


}
