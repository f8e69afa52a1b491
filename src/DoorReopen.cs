/*
 * Reopens a closing door when the player, an enemy or a denizen stands in this trigger. While the
 * door's layer-0 state is Door_closing, it plays the open sound and sets do_open_door. The player
 * and enemies reopen it from any state, adding their own door animation only from the listed
 * states, while a denizen reopens it only when walking. When the door is in an opened state, a
 * player still pushing is switched back to run.
 */
using UnityEngine;

public class DoorReopen : MonoBehaviour
{
    [SerializeField]
    private LockedDoor doorParent;

    private Player player;
    private SentientEnemy enemy;
    private Populous denizen;

    void OnTriggerStay2D(Collider2D other)
    {
        // PLAYER REOPEN
        if (other.gameObject.tag == "player")
        {
            // Kept on the field, so the enemy branch below sees the last player that touched this
            // zone, or null if none has yet.
            player = other.gameObject.GetComponent<Player>();

            if (doorParent.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("Door_closing"))
            {
                // From these states the player also plays door_reopen on layer 1 at full weight.
                // From any other state the door still reopens, just without the player animation.
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("emoting"))
                {
                    player.playerAnim.SetLayerWeight(1, 1.0f);
                    player.playerAnim.Play("door_reopen");
                    doorParent.DoorOpenSound();
                    // This sets a trigger rather than calling Play, so the door's controller picks
                    // the transition, and the trigger stays set until a transition consumes it.
                    doorParent.doorAnim.SetTrigger("do_open_door");
                }
                else
                {
                    doorParent.DoorOpenSound();
                    doorParent.doorAnim.SetTrigger("do_open_door");
                }
            }

            // This runs even when the closing branch above did not, so a player pushing an already
            // open door is put back into run.
            if (doorParent.doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened"))
            {

                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
                {
                    player.playerAnim.Play("run");
                }
            }

        }

        // ENEMY REOPEN
        if (other.gameObject.tag == "enemy")
        {
            enemy = other.gameObject.GetComponent<SentientEnemy>();

            // -----------------door closing
            if (doorParent.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("Door_closing"))
            {
                // Enemies match the air tag can_attack_air and the exact push_wall state, and no
                // layer weight is changed for them.
                if (enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack_air")
                    || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("push_wall"))
                {
                    enemy.enemyAnim.Play("open_door");
                    doorParent.DoorOpenSound();
                    doorParent.doorAnim.SetTrigger("do_open_door");
                }
                else
                {
                    doorParent.DoorOpenSound();
                    doorParent.doorAnim.SetTrigger("do_open_door");
                }
            }

            if (doorParent.doorAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened"))
            {

                // This reads the cached player, not this enemy, so it has effect only after a
                // player has been in this zone.
                if (player != null && player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("pushing"))
                {
                    player.playerAnim.Play("run");
                }
            }
        }

        // DENIZEN

        if (other.gameObject.tag == "denizen")
        {
            
            
            if (doorParent.doorAnim.GetCurrentAnimatorStateInfo(0).IsName("Door_closing"))
            {
                Debug.Log("DENIZEN DOOR");
                denizen = other.gameObject.GetComponent<Populous>();

                // A denizen in any non-walking state leaves the door closing.
                if (denizen.anim.GetCurrentAnimatorStateInfo(0).IsTag("walking"))
                {
                    Debug.Log("DENIZEN DOOR");
                    denizen.anim.SetLayerWeight(1, 1.0f);
                    denizen.anim.Play("NPC_Populous_open_door");
                    doorParent.DoorOpenSound();
                    doorParent.doorAnim.SetTrigger("do_open_door");
                }
            }
        }
    }
}
