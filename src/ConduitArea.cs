/*
 * Unlocks doors when a matching key is left inside this trigger zone. A key tagged KEY whose
 * letter equals the parent conduit's letter must be in an animator state tagged off and not held.
 * When it is, the key is snapped to the zone, it and the conduit start their active animations,
 * and every locked door of that letter found at Start is opened. The parent's KEY_INSERTED flag
 * makes this happen once per insertion. While GlobalVars.RESPAWN_ENEMIES is set, Update clears
 * that flag and returns the conduit to its idle loop.
 */
using UnityEngine;

public class ConduitArea : MonoBehaviour
{
    [SerializeField]
    private Conduit conduitParent;

    [HideInInspector]
    public KeyObject keyObj;

    [HideInInspector]
    public GameObject[] doorObj;

    void Start()
    {
        // Doors are gathered once, so a door tagged DOOR after Start is never unlocked by this
        // zone. Every object with that tag is expected to carry a LockedDoor, since the loops
        // below fetch it without a check.
        doorObj = GameObject.FindGameObjectsWithTag("DOOR");
    }

    void Update()
    {
        // Checked every frame, so the reset repeats for as long as the flag stays set. The key's
        // position and the doors' lock state are not touched here.
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            conduitParent.KEY_INSERTED = false;
            conduitParent.anim.Play("Conduit_idle_loop");
        }
    }

    /// <summary>
    /// The four lettered blocks below differ only in the letter compared. A key fits only the
    /// conduit with the same letter, so a B key in an A conduit does nothing, and nothing happens
    /// once KEY_INSERTED is true.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        // Conduit A with Key A
        if (!conduitParent.KEY_INSERTED)
        {
            if (other.gameObject.tag == "KEY")
            {
                // Stored on the public field on every contact, so it holds the last KEY-tagged
                // collider that stayed in the zone.
                keyObj = other.gameObject.GetComponent<KeyObject>();

                if (keyObj.KEY_TYPE == "A" && conduitParent.CONDUIT_TYPE == "A")
                {
                    // If either condition fails, the check simply repeats on each later physics
                    // step the key stays inside.
                    if (keyObj.keyAnim.GetCurrentAnimatorStateInfo(0).IsTag("off") && !keyObj.OBJECT_PICKED_UP)
                    {
                        Debug.Log("KEY TOUCHED CODUIT");

                        keyObj.keyTrans.position = transform.position;
                        // Layer 1 is raised to full weight before the plays. Play without a layer
                        // index starts the named state on the first layer that has it.
                        keyObj.keyAnim.SetLayerWeight(1, 1.0f);
                        keyObj.keyAnim.Play("particles_on");
                        keyObj.keyAnim.Play("key_active");
                        conduitParent.anim.Play("Conduit_idle_engaged");
                        conduitParent.PowerUpSound();

                        // Un-lock // A
                        foreach (GameObject obj in doorObj)
                        {
                            // Only doors of the same letter that are still locked are changed.
                            // Doors of other letters stay as they are.
                            if (obj.GetComponent<LockedDoor>().DOOR_TYPE == "A" && obj.GetComponent<LockedDoor>().LOCKED == true)
                            {
                                obj.GetComponent<LockedDoor>().LOCKED = false;
                            }
                        }

                        // Set after the doors are unlocked, so the outer guard skips the whole
                        // block on later steps while the key stays in the zone.
                        conduitParent.KEY_INSERTED = true;
                    }
                }

                // Conduit B with Key B

                if (keyObj.KEY_TYPE == "B" && conduitParent.CONDUIT_TYPE == "B")
                {
                    if (keyObj.keyAnim.GetCurrentAnimatorStateInfo(0).IsTag("off") && !keyObj.OBJECT_PICKED_UP)
                    {
                        Debug.Log("KEY B TOUCHED CODUIT");

                        keyObj.keyTrans.position = transform.position;
                        keyObj.keyAnim.SetLayerWeight(1, 1.0f);
                        keyObj.keyAnim.Play("particles_on");
                        keyObj.keyAnim.Play("key_active");
                        conduitParent.anim.Play("Conduit_idle_engaged");
                        conduitParent.PowerUpSound();

                        // Un-lock // B
                        foreach (GameObject obj in doorObj)
                        {
                            if (obj.GetComponent<LockedDoor>().DOOR_TYPE == "B" && obj.GetComponent<LockedDoor>().LOCKED == true)
                            {
                                obj.GetComponent<LockedDoor>().LOCKED = false;
                            }
                        }

                        conduitParent.KEY_INSERTED = true;
                    }
                }

                // Conduit C with Key C

                if (keyObj.KEY_TYPE == "C" && conduitParent.CONDUIT_TYPE == "C")
                {
                    if (keyObj.keyAnim.GetCurrentAnimatorStateInfo(0).IsTag("off") && !keyObj.OBJECT_PICKED_UP)
                    {
                        Debug.Log("KEY C TOUCHED CODUIT");

                        keyObj.keyTrans.position = transform.position;
                        keyObj.keyAnim.SetLayerWeight(1, 1.0f);
                        keyObj.keyAnim.Play("particles_on");
                        keyObj.keyAnim.Play("key_active");
                        conduitParent.anim.Play("Conduit_idle_engaged");
                        conduitParent.PowerUpSound();

                        // Un-lock // C
                        foreach (GameObject obj in doorObj)
                        {
                            if (obj.GetComponent<LockedDoor>().DOOR_TYPE == "C" && obj.GetComponent<LockedDoor>().LOCKED == true)
                            {
                                obj.GetComponent<LockedDoor>().LOCKED = false;
                            }
                        }

                        conduitParent.KEY_INSERTED = true;
                    }
                }

                // Conduit D with Key D

                if (keyObj.KEY_TYPE == "D" && conduitParent.CONDUIT_TYPE == "D")
                {
                    if (keyObj.keyAnim.GetCurrentAnimatorStateInfo(0).IsTag("off") && !keyObj.OBJECT_PICKED_UP)
                    {
                        Debug.Log("KEY D TOUCHED CODUIT");

                        keyObj.keyTrans.position = transform.position;
                        keyObj.keyAnim.SetLayerWeight(1, 1.0f);
                        keyObj.keyAnim.Play("particles_on");
                        keyObj.keyAnim.Play("key_active");
                        conduitParent.anim.Play("Conduit_idle_engaged");
                        conduitParent.PowerUpSound();

                        // Un-lock // D
                        foreach (GameObject obj in doorObj)
                        {
                            if (obj.GetComponent<LockedDoor>().DOOR_TYPE == "D" && obj.GetComponent<LockedDoor>().LOCKED == true)
                            {
                                obj.GetComponent<LockedDoor>().LOCKED = false;
                            }
                        }

                        conduitParent.KEY_INSERTED = true;
                    }
                }
            }
        }
    }
}
