/*
 * Hides up to three objects while the player is inside this trigger, or shows them when INVERT is
 * set. It puts them back to the opposite state on each frame that GlobalVars.RESPAWN_ENEMIES is
 * set. Nothing is latched, so the trigger reapplies its state on every physics step the player
 * stays inside.
 */
using UnityEngine;
using TMPro;

public class TriggerHide : MonoBehaviour
{
    [Header("INVERT - makes objects appear instead of disappearing")]
    [SerializeField] public bool INVERT;
	/// <summary>
	/// Any of these may be left empty, because every use is null-checked.
	/// </summary>
	[SerializeField] public GameObject Object_01;
	[SerializeField] public GameObject Object_02;
    [SerializeField] public GameObject Object_03;

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            // The respawn state is the reverse of the trigger state: with INVERT the objects start
            // hidden and reappear on contact.
            if (INVERT)
            {
                if (Object_01 != null)
                {
                    Object_01.SetActive(false);
                }
                if (Object_02 != null)
                {
                    Object_02.SetActive(false);
                }
                if (Object_03 != null)
                {
                    Object_03.SetActive(false);
                }
            }
            else
            {
                if (Object_01 != null)
                {
                    Object_01.SetActive(true);
                }
                if (Object_02 != null)
                {
                    Object_02.SetActive(true);
                }
                if (Object_03 != null)
                {
                    Object_03.SetActive(true);
                }

            }
        }
    }

    // OnTrigger - start a cutscene
    private void OnTriggerStay2D(Collider2D other)
    {
		// There is no exit handler, so after the player walks out the objects stay as the trigger
		// left them until the next respawn.
		if (other.gameObject.tag == "player")
		{
            if (INVERT)
            {
                if (Object_01 != null)
                {
                    Object_01.SetActive(true);
                }
                if (Object_02 != null)
                {
                    Object_02.SetActive(true);
                }
                if (Object_03 != null)
                {
                    Object_03.SetActive(true);
                }
            }
            else
            {
                if (Object_01 != null)
                {
                    Object_01.SetActive(false);
                }
                if (Object_02 != null)
                {
                    Object_02.SetActive(false);
                }
                if (Object_03 != null)
                {
                    Object_03.SetActive(false);
                }

            }
        }
    }
}
