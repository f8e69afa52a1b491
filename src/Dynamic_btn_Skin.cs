/*
 * Switches the player's outfit when its Dynamic_btns is activated, choosing by the TYPE string.
 * "DETECTIVE" calls player.DetectiveSkin and "STANDARD" calls player.ResetApparel; any other value
 * changes nothing, but the sound still plays and the objects are still hidden. TOGGLE limits this
 * to once per activation. When the button is off, the hidden objects return and TOGGLE resets.
 */
using UnityEngine;

public class Dynamic_btn_Skin : MonoBehaviour
{
    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [HideInInspector] private GameObject cam;

    [Header("PLAYER'S SKIN & SETUP")]
    [SerializeField] private Player player;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;

    [Header("TYPE of skin to use")]
    [SerializeField] private string TYPE;

    [HideInInspector] private bool TOGGLE;

    private void Awake()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }


    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                // SOUND
                globalAudio.TrustUpSound();

                // CHANGE SKIN
                if (TYPE == "DETECTIVE")
                {
                    DetectiveSkin();
                }
                if (TYPE == "STANDARD")
                {
                    StandardSkin();
                }

                // HIDE NPC OBJECTS/ELEMENTS
                if (obj_00 != null)
                { obj_00.SetActive(false); }

                if (obj_01 != null)
                { obj_01.SetActive(false); }

                TOGGLE = true;
            }
        }


        else
        {
            // This branch runs on every frame the button is off, re-showing obj_00 and obj_01 each
            // time.
            if (obj_00 != null)
            { obj_00.SetActive(true); }

            if (obj_01 != null)
            { obj_01.SetActive(true); }

            TOGGLE = false;
        }
    }

    void StandardSkin()
    {
        // A missing player reference turns the skin change into a no-op instead of a
        // NullReferenceException.
        if(player != null)
        {
            player.ResetApparel();
        }
    }

    void DetectiveSkin()
    {
        if (player != null)
        {
            player.DetectiveSkin();
        }
    }
}
