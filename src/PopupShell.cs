/*
 * Opens a pop-up child the first time the player's area enters this trigger. For vendor pop-ups
 * (leave-me-be or buy), it also plays the pop-up animation and the open sound. Other pop-ups are
 * only activated. TRIGGERED blocks the pop-up from opening again until a global respawn clears it.
 * Steps that happen while the respawn flag is set are ignored.
 */
using UnityEngine;

public class PopupShell : MonoBehaviour
{


    //===============BEHAVIOUR
    [Header("BEHAVIOUR")]
    [SerializeField] private GameObject childObj;

    public bool TRIGGERED;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            TRIGGERED = false;
        }

    }

    void OnTriggerStay2D(Collider2D collider_trigger)
    {
        if (collider_trigger.gameObject.tag == "player_area" && TRIGGERED == false && GlobalVars.RESPAWN_ENEMIES == false)
        {


            // Passing true lets the search find a Popups component while childObj is still
            // inactive.
            if (childObj.GetComponentInChildren<Popups>(true).POPUP_LEAVE_ME_BE == true || childObj.GetComponentInChildren<Popups>(true).POPUP_BUY == true)
            {
                childObj.SetActive(true);
                childObj.GetComponentInChildren<Popups>().anim.Play("popup_mr_botbot_POPUP");
                childObj.GetComponentInChildren<Popups>().OpenVendorSound();
            }

            else
            {
                childObj.SetActive(true);
            }


            TRIGGERED = true;



        }
    }
    
}
