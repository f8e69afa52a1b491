/*
 * Fires the Sable_Avenue ambush once while the "player_area" collider stays inside this trigger;
 * on each frame that RESPAWN_ENEMIES is set, Update clears the one-shot flag so it can fire again
 * next round.
 */
using UnityEngine;

public class Trigger_Ambush_01 : MonoBehaviour
{

    private bool DO_TRIGGER = false;
    [SerializeField]
    private Sable_Avenue stage_manager_OBJ;

    // Use this for initialization
    private void Awake()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            DO_TRIGGER = false;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {

        if (other.gameObject.tag == "player_area")
        {
            if (!DO_TRIGGER)
            {
                if (this.stage_manager_OBJ != null)
                {
                    this.stage_manager_OBJ.Ambush01();
                }

                // Set even when no manager is assigned, so the trigger is used up either way.
                DO_TRIGGER = true;
            }
        }

    }
}
