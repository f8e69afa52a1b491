/*
 * Slams a GHOST door shut when the player stands in this trigger while the door is unlocked. The
 * door plays its slam animation and closing sound and becomes locked, which stops the block
 * repeating. During the respawn reset, GHOST and TRAP doors replay their open animation.
 */
using UnityEngine;

public class DoorGhostArea : MonoBehaviour
{
    [SerializeField]
    private LockedDoor doorParent;

    [HideInInspector]
    public bool DOOR_SLAMMED;

    void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            if (doorParent.DOOR_BEHAVIOUR == "GHOST" || doorParent.DOOR_BEHAVIOUR == "TRAP")
            {
                doorParent.doorAnim.Play("Door_open");
            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // GHOST - BEHAVIOUR
        if (doorParent.DOOR_BEHAVIOUR == "GHOST" && doorParent.LOCKED == false && !DOOR_SLAMMED)
        {
            if (other.gameObject.tag == "player")
            {
                doorParent.doorAnim.Play("Door_slam_shut");
                doorParent.DoorClosedSound();
                doorParent.LOCKED = true;
            }
        }
    }
}
