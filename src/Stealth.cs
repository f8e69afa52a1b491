using UnityEngine;

public class Stealth : MonoBehaviour {
    [SerializeField]
    private Player player;

    private void Start() {
    }

    private void Update() {
    }

    //sets the hiding bool in GlobalVars to false while the player object is inside the object with this script
    //trigger needs to be switched on to do so
    private void OnTriggerStay2D(Collider2D other) {
        // The tag check is case-sensitive. Only colliders tagged exactly "player" change the flag,
        // and every Stealth instance writes the same global.
        if (other.tag == "player") {
            GlobalVars.STEALTH_HIDDEN = false;
        }
    }

    //sets the hiding bool in GlobalVars to true when the player object leaves this objects trigger
    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "player") {
            // This fires once per exit. The flag then keeps this value until another stay callback
            // sets it again.
            GlobalVars.STEALTH_HIDDEN = true;
        }
    }
}
