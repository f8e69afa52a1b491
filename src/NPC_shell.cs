/*
 * Shows up to two child objects while a collider tagged "player_area" stays in this trigger, and
 * hides them when dialogue appears, player control is off or a hard pause is set. TRIGGERED is
 * shared by the three callbacks so the objects are shown once per trigger. During an enemy
 * respawn, menu_obj is shown once and resetSpawn later restores player control.
 */
using UnityEngine;

public class NPC_shell : MonoBehaviour
{
    [Header("Objects to enable when player collides")]

    [SerializeField] private GameObject childObj_01;
    [SerializeField] private GameObject childObj_02;
    [SerializeField] private GameObject menu_obj;
    public bool TRIGGERED = false;
    private bool DO_ONCE = false;

    int display_exit_timer = 0;
    /// <summary>
    /// Counted in FixedUpdate steps, so 8 steps is 0.16 s at Unity's default 0.02 s step.
    /// </summary>
    int display_exit_timer_total =8;

    void Start()
    {
    }
    void FixedUpdate()
    {
        // Turn off triggered if player walks away
        if((!DialogueBox.DIALOGUE_DISPLAY && TRIGGERED) || GlobalVars.PLAYER_CONTROLLER == false)
        {
            display_exit_timer++;
            if(display_exit_timer >= display_exit_timer_total)
            {
                DeactiveObjects();
                display_exit_timer = 0;
                TRIGGERED = false;
            }
        }
        if(GlobalVars.PAUSE_HARD)
        {
            DeactiveObjects();
        }
        
    }

    void Update() 
    {

        if(GlobalVars.RESPAWN_ENEMIES)
        {
            TRIGGERED = false;
            display_exit_timer = 0;
            // DO_ONCE stops the menu and Invoke from repeating each frame while RESPAWN_ENEMIES
            // stays true, until resetSpawn clears it.
            if(!DO_ONCE)
            {
                menu_obj.SetActive(true);
                Invoke("resetSpawn", 0.8f);
                DO_ONCE = true;
            }

        }

       // && binds tighter than ||, so this reads (dialogue && triggered) || no control || hard
       // pause.
       if(DialogueBox.DIALOGUE_DISPLAY && TRIGGERED || GlobalVars.PLAYER_CONTROLLER == false || GlobalVars.PAUSE_HARD)
       {
            DeactiveObjects();
       }
    }

    void OnTriggerStay2D(Collider2D collider_trigger)
    {
        if(collider_trigger.gameObject.tag == "player_area" && !TRIGGERED && !GlobalVars.RESPAWN_ENEMIES )
        {
            display_exit_timer = 0;
            Debug.Log("display_exit_timer: " + display_exit_timer);
            // Objects are shown only when no dialogue is displayed or player control is off.
            if(!DialogueBox.DIALOGUE_DISPLAY || GlobalVars.PLAYER_CONTROLLER == false)
            {
                // If this object is not null
                if(childObj_01 != null)
                {
                    childObj_01.SetActive(true);
                    Debug.Log("show obj_1");

                }

                    // If this object is not null
                if(childObj_02 != null)
                {
                    childObj_02.SetActive(true);
                    Debug.Log("show obj_2");

                }
                TRIGGERED = true;
            }
        }
    }

    void DeactiveObjects()
    {
        if(childObj_01 != null)
        {

        childObj_01.SetActive(false);
        Debug.Log("show obj_1");
        }
        if(childObj_02 != null)
        {
        childObj_02.SetActive(false);
        Debug.Log("show obj_2");
        }

        // Clearing TRIGGERED lets OnTriggerStay2D show the objects again on the next stay.
        TRIGGERED = false;
    }

    /// <summary>
    /// Runs 0.8 s after the respawn starts.
    /// </summary>
    void resetSpawn()
    {
        DO_ONCE = false;
        menu_obj.SetActive(false);
        GlobalVars.SHOP_CONTROLLER = false;
        GlobalVars.PLAYER_CONTROLLER = true;
    }
}
