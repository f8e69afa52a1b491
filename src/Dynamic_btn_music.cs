/*
 * Plays soundClip on audioChannel while its Dynamic_btns is activated and stops it once the button
 * is off. TOGGLE makes Play run once per activation instead of restarting the clip every frame.
 */
using UnityEngine;

public class Dynamic_btn_music : MonoBehaviour
{
    [Header("Dynamic  menu Ref")]
    [SerializeField] private DynamicMenu menu_parent;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [Header("Audio Channel to use")]
    [SerializeField] private AudioSource audioChannel;

    [Header("Sound to use")]
    [SerializeField] private AudioClip soundClip;

    [Header("Should sound loop?")]
    [SerializeField] private bool LOOP_SOUND;

    [HideInInspector] private bool TOGGLE;

    private void Start()
    {
    }


    private void Update()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
            audioChannel.Stop();
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if(TOGGLE == false)
            {
                audioChannel.clip = soundClip;
                // Looping is only ever turned on here; the else branch is what turns it off again.
                if(LOOP_SOUND)
                { audioChannel.loop = true; }

                audioChannel.Play();
                TOGGLE = true;
            }
        }

        else
        {
            TOGGLE = false;
            // Stop runs on every frame the button is off, so anything else played on audioChannel
            // is also stopped during that time.
            audioChannel.loop = false;
            audioChannel.Stop();
        }
    }
}
