/*
 * Clears the attachment in the Spine slot "bone_huru_palm_L" on every FixedUpdate, so that slot
 * stays empty.
 */
using UnityEngine;
using Spine.Unity;


public class WeaponLeft : MonoBehaviour {
	[SerializeField] Player player;
	[SerializeField] SkeletonAnimator pSkeleton;

	void Start() {

	}

	void FixedUpdate() {
		pSkeleton.skeleton.SetAttachment("bone_huru_palm_L", null);
	}

}
