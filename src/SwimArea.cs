using UnityEngine; 

public class SwimArea : MonoBehaviour {
    //references Player script
    [HideInInspector]
    public Player player;

    //references SentientEnemy script
    [HideInInspector]
    public SentientEnemy enemy;

    //this releases a bunch of bubbles when the player falls in
    [SerializeField]
    private GameObject waterSplash;   

    //timer takes care of how long the player has to be inside the swimming area to be marked as swimming
    private void OnCollisionStay2D(Collision2D other) {
        //This checks for the player object on the same position as the swim area and changes to swim animations
        if (other.gameObject.tag == "player") {
            // The collider tagged "player" must have a Player on itself or on a parent, or the
            // animator checks below fail.
            player = other.collider.GetComponentInParent<Player>();

            //these if statments only activate the swim timer when the player is not hanging, taking down an enemy or in the air
            if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging")) {
                if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down")) {
                    if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("take_down_air")) {
                        if (!player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming_air")) {
                            // This is zeroed on every stay callback that passes these checks, so
                            // it never builds up while the player stays in contact.
                            player.swim_timer = 0;
                            player.PLAYER_SWIM = true;
                        }
                    }
                } 
            }

            //this sets the timer as 0 to stop the timer from setting the player back to a standing animation
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming")) {
                player.swim_timer = 0;
            }
        }
    }

    //releases a bunch of bubbles at the point the player falls and collides with the water's surface
    private void OnCollisionEnter2D(Collision2D otherAg) {
        if (otherAg.gameObject.tag == "player") {
            player = otherAg.collider.GetComponentInParent<Player>();

            // A splash appears only when entering while falling or in swimming_air, so walking in
            // from the side makes none.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("swimming_air")) {
                // The splash spawns 1 unit right of and 2 units above the player's transform,
                // rotated -190 degrees about Z. The spawned object is not kept.
                GameObject bArea = Instantiate(waterSplash, new Vector2(otherAg.collider.GetComponentInParent<Player>().playTransForm.position.x + 1f, otherAg.collider.GetComponentInParent<Player>().playTransForm.position.y + 2f), Quaternion.Euler(new Vector3(0f,0f,-190f)));
            }
        }
    }

    //releases a bunch of bubbles at the point the player jumps out of the water and leaves the swimming collider area
    private void OnCollisionExit2D(Collision2D otherExit) {
        if (otherExit.gameObject.tag == "player") {
            player = otherExit.collider.GetComponentInParent<Player>();

            // IsName, not IsTag, so only the exact swim_jump state makes an exit splash.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("swim_jump")) {
                GameObject bExit = Instantiate(waterSplash, new Vector2(otherExit.collider.GetComponentInParent<Player>().playTransForm.position.x + 1f, otherExit.collider.GetComponentInParent<Player>().playTransForm.position.y + 2f), Quaternion.Euler(new Vector3(0f,0f,-190f)));
            }
        }
    }
}
