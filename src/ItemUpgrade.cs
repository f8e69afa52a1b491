/*
 * Runs a breakable item container that is driven by a hit tally and by the tags on its Animator's
 * states. Nothing in this class raises itemTalley. Update maps the tally to a shatter overlay on
 * layer 1, then to a break animation with a random break sound. When a base-layer state is tagged
 * "opened", the item moves toward the object tagged "tendril_item_area". A "broken" state plays
 * the reveal sound. The public sound methods let other scripts play effects on this item's audio
 * channels.
 */
using UnityEngine;

public class ItemUpgrade : MonoBehaviour {

	public AudioSource sn_channel_00;
	public AudioSource sn_channel_01;
	public AudioSource sn_channel_02;
	/// <summary>
	/// Holds the last Random.Range(0, 3) draw, which is 0, 1 or 2 because the int overload excludes
	/// its upper bound.
	/// </summary>
	private int audio_random;
	public AudioClip ac_break_01;
	public AudioClip ac_break_02;
	public AudioClip ac_break_03;
	public AudioClip ac_item_break_01;
	public AudioClip ac_item_break_02;
	public AudioClip ac_item_break_03;
	public AudioClip ac_item_revealed_00;
	public AudioClip ac_item_collect_00;

	[HideInInspector] public Animator itemAnim;
	[HideInInspector] public Rigidbody2D itemRB;
	[HideInInspector] public Transform itemTran;
	[HideInInspector] public Vector2 itemPos;

	Vector3 lookDirection;
	/// <summary>
	/// The item stops moving once it is within 0.2 units of the target.
	/// </summary>
	const float EPSION = 0.2f;

	void Start() {
		itemRB = GetComponent<Rigidbody2D>();
		itemAnim = GetComponent<Animator>();
		// Layer 1 carries the shatter overlay, so weight 0 hides it until the first hit.
		itemAnim.SetLayerWeight(1, 0);
		// The target is looked up by tag once, so a scene object with that tag must exist before
		// Start runs.
		target = GameObject.FindGameObjectWithTag("tendril_item_area").transform;
		itemTran = GetComponent<Transform>();
		itemPos = itemTran.position;
		itemPos = new Vector2(itemTran.position.x, itemTran.position.y);
	}

	/// <summary>
	/// With the defaults, a tally of 1 plays "item_shatter", 2 or 3 plays "item_shatter_2", and 4
	/// or more breaks the item.
	/// </summary>
	public int itemTalley;
	public int itemTalley_half_way = 2;
	public int itemTalleyTotal = 4;
	[HideInInspector] public Transform target;

	void Update() {

		if (itemTalley > 0 && itemTalley < itemTalley_half_way) {
			// change to item half broken
			itemAnim.SetLayerWeight(1, 1);
			itemAnim.Play("item_shatter");
		} else if (itemTalley >= itemTalley_half_way) {
			// change to item half broken
			itemAnim.SetLayerWeight(1, 1);
			itemAnim.Play("item_shatter_2");
		}

		// This runs after the shatter block in the same frame, so its Play call replaces
		// "item_shatter_2". Resetting the tally to 0 makes the break sound fire once instead of
		// every frame.
		if (itemTalley >= itemTalleyTotal) {
			// change to item broken
			itemAnim.SetLayerWeight(1, 0);
			itemAnim.Play("item_break");
			ItemBreakSound();
			itemTalley = 0;
		}

		if (itemAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened")) {
			// move item forward to player
			itemAnim.SetLayerWeight(1, 0);

			if ((transform.position - target.position).magnitude > EPSION) {
				lookDirection = (target.position - transform.position).normalized;
				transform.Translate(lookDirection * Time.deltaTime * speed);
			}
		}

		if (itemAnim.GetCurrentAnimatorStateInfo(0).IsTag("broken")) {
			itemAnim.SetLayerWeight(1, 0);

			// Called every frame while normalizedTime is at most 2. ItemFound's isPlaying guard
			// keeps the clip from restarting.
			if (itemAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 2) {
				ItemFound();
			}

		}

		if (itemAnim.GetCurrentAnimatorStateInfo(0).IsTag("collected")) {
			itemAnim.SetLayerWeight(1, 0);
		}
	}

	/// <summary>
	/// The unit is world units per second, so at 6 the item covers 0.1 units in a frame of 1/60 s.
	/// </summary>
	private float speed = 6f;

	public void ItemFound() {
		sn_channel_02.clip = ac_item_revealed_00;
		if (!sn_channel_02.isPlaying) {
			sn_channel_02.Play();
		}
	}

	public void CollectSound() {
		sn_channel_00.clip = ac_item_collect_00;
		if (!sn_channel_00.isPlaying) {
			sn_channel_00.Play();
		}
	}

	public void ImpactSound() {
		// Unlike CollectSound, this restarts channel 00 on every call, cutting off any clip still
		// playing there.
		audio_random = Random.Range(0, 3);
		if (audio_random == 0) {
			sn_channel_00.clip = ac_break_01;
			sn_channel_00.Play();
		}
		if (audio_random == 1) {
			sn_channel_00.clip = ac_break_02;
			sn_channel_00.Play();
		}
		if (audio_random == 2) {
			sn_channel_00.clip = ac_break_03;
			sn_channel_00.Play();
		}
	}

	/// <summary>
	/// Uses channel 01 so an item break does not cut off an impact sound on channel 00.
	/// </summary>
	public void ItemBreakSound() {
		audio_random = Random.Range(0, 3);
		if (audio_random == 0) {
			sn_channel_01.clip = ac_item_break_01;
			sn_channel_01.Play();
		}
		if (audio_random == 1) {
			sn_channel_01.clip = ac_item_break_02;
			sn_channel_01.Play();
		}
		if (audio_random == 2) {
			sn_channel_01.clip = ac_item_break_03;
			sn_channel_01.Play();
		}
	}

}
