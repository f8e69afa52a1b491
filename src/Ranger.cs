/*
 * Turns this object about the Y axis once the player has touched its trigger. The first contact
 * records the starting rotation and the distance to target. Each frame after that, the rotation is
 * blended from that start toward -90° if the player faces right, or +90° otherwise, by the ratio
 * of current to starting distance.
 */
using UnityEngine;

public class Ranger : MonoBehaviour
{
	// variables
	private Vector3 initialPosition;
	private Quaternion initialRotation;
	[SerializeField] public Transform target;
	private GameObject playerObj;
	private Player player;
    public bool DO_MOVEMENT = false;
	[HideInInspector] public float currentDistance;
    private float initialDistance;
	[HideInInspector] public float move_speed;
	[Header("Speed of rotatation")] [SerializeField] private float step;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
    	playerObj = GameObject.FindGameObjectWithTag("player");
		player = playerObj.GetComponent<Player>();
    }

    // Update is called once per frame
    private void Update()
    {
    	step = 0.1f * Time.deltaTime;
        if (DO_MOVEMENT)
        {
	    	// avoid looking down if far from npc
	    	currentDistance = Vector3.Distance(target.position, transform.position);
	    	// Quaternion.Lerp clamps this ratio to 0..1: with a start of 10 and a current of 5 the
	    	// turn is halfway, and at 10 or more it is full.
	    	var dist = currentDistance / initialDistance;
	    	step = 1f * Time.deltaTime;

            if (!player.facingRight)
			{
                transform.rotation = Quaternion.Lerp(initialRotation, Quaternion.Euler(0f, 90f, 0f), dist);
            }

            if (player.facingRight)
            {
                transform.rotation = Quaternion.Lerp(initialRotation, Quaternion.Euler(0f, -90f, 0f), dist);
            }
        }
    }

    private void OnTriggerStay2D(Collider2D other) {
    	// interact with rangers and other civilian
		if(other.tag == "player")
		{
			// Only the first contact sets the baseline, because this class never sets DO_MOVEMENT
			// back to false.
			if (!DO_MOVEMENT)
			{
				initialRotation = transform.rotation;
				initialDistance = Vector3.Distance(target.position, transform.position);
			}
			DO_MOVEMENT = true;
		}
	}
}
