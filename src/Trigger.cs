/*
 * Latches DO_LOAD when a collider tagged player_area enters, and clears it on every physics step
 * while an enemy respawn is requested.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {
    
    [Header("SET FLAG IN STAGE MANAGER")]
    [SerializeField] Sable_Avenue stageManager;

    bool DO_LOAD;
    bool LOAD_NEXT;

    void Awake() {
        
    }

    void FixedUpdate() {
        if (GlobalVars.RESPAWN_ENEMIES) {
            DO_LOAD = false;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "player_area" && !DO_LOAD) {
            DO_LOAD = true;
        }
    }

}
