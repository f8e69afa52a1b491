using UnityEngine;

public class AttackColliderDynamic : MonoBehaviour {

    [Header("Game Enemy Class - object to use")]
	[SerializeField]GameObject ParentObj; //SPECIFY ENEMY - this script is placed as a child of the ememy - mark this to parent gameobject parent that the orb is connected to
	[HideInInspector] public Animator parentAnim; //to find parent object animations

    [Header("Collider WITH TAG")]
	[SerializeField] string TAG_1; //catched and enables with collider tagged version 1

    [Header("ANIMATION STATE")]
    [SerializeField] string ANIM_STATE_1; //PLAYS THIS ANIMATION WHEN TAG IS CAUGHT

    [Header("ANIMATION LAYER WEIGHT")]
	[SerializeField] int Layer; //mark layer
	/// <summary>
	/// Layer weights run from 0 to 1, so as an int this is either off or full.
	/// </summary>
	[SerializeField] int Weight; //mark weight

    void Awake()
    {

        // ParentObj must carry an Animator.
        parentAnim = ParentObj.GetComponent<Animator>();

    }

    void OnTriggerStay2D (Collider2D other)
	{
		

		// Runs on every physics step the tagged collider stays, so the state is replayed
		// throughout contact.
		if (other.gameObject.tag == TAG_1 )
		{
			
			parentAnim.SetLayerWeight(Layer, Weight);
			parentAnim.Play(ANIM_STATE_1);

		}

	}



}
