/*
 * Unlocks a LockedDoor for as long as its Dynamic_btns stays activated. The first activated frame
 * clears door.LOCKED and hides the optional objects. Every frame the button is off, the door is
 * relocked and the objects are shown again. RESPAWN_ENEMIES forces the button off and relocks the
 * door.
 */
using UnityEngine;

public class Dynamic_btn_door : MonoBehaviour
{
    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [Header("Door Ref")]
    [SerializeField] private LockedDoor door;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;
    [HideInInspector] private bool TOGGLE;

    private void Start()
    {
    }

    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
            door.LOCKED = true;
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                door.LOCKED = false;
                if (obj_00 != null)
                { obj_00.SetActive(false); }

                if (obj_01 != null)
                { obj_01.SetActive(false); }

                TOGGLE = true;
            }
        }


        else
        {
            door.LOCKED = true;
            if (obj_00 != null)
            { obj_00.SetActive(true); }

            if (obj_01 != null)
            { obj_01.SetActive(true); }

            TOGGLE = false;
        }
    }
}
