/*
 * Runs a laser hazard that either moves up and down between two markers or blinks on and off.
 * Start places it at the top or bottom marker and saves the inspector ACTIVE value for respawns.
 * If the laser starts active, Start also starts the looping sound. On each FixedUpdate it first
 * applies any global respawn reset. While ACTIVE, it then either blinks or shows the beam and
 * moves it. While inactive, it hides the beam and kill area and stops the sound. All timing is
 * counted in physics steps, not seconds.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    //===============SETUP
    [Header("SETUP")]
    [SerializeField] private GameObject parentObj;
    [SerializeField] private GameObject childObj_01;
    [SerializeField] private GameObject childObj_02;
    [SerializeField] private GameObject laser_KILL_Area;
    [SerializeField] public bool ACTIVE;
    /// <summary>
    /// Holds the inspector ACTIVE value saved in Start. It is put back on every respawn, so a laser
    /// switched by other code returns to its starting state.
    /// </summary>
    [HideInInspector] public bool ACTIVE_RESPAWN;

    //===============BEHAVIOUR
    [Header("BEHAVIOUR")]
    [SerializeField] private GameObject topObj;
    [SerializeField] private GameObject bottomObj;
    [Header("HOW FAST SHOULD LASER MOVE UP OR DOWN?")]
    [SerializeField] private float MOVE_SPEED;
    [Header("HOW FAST SHOULD LASER SWITCH BETWEEN choosing UP/DOWN?")]
    [HideInInspector] private int SWITCH_TIMER;
    [SerializeField] private int SWITCH_TIMER_TOTAL;
    [Header("sHOULD LASER SWITCH ON AND OFF INSTEAD?")]
    [SerializeField] private bool BLINK_MODE;
    /// <summary>
    /// Holds the current blink phase and starts from the inspector value. The sound, beam and
    /// animation are switched only at phase changes.
    /// </summary>
    [SerializeField] private bool LASER_ON;
    [Header("START FROM TOP?")]
    public bool START_UP;



    [Header("SOUND_TYPE?")]
    public AudioSource Sound_channel;
    public AudioClip some_laser_sound_01;

    /// <summary>
    /// Sets the direction of the next move. True means toward topObj.
    /// </summary>
    [HideInInspector] public bool UP;
    [HideInInspector] private Vector3 lookDirection;
    [HideInInspector] const float EPSION = 0.1f;
    [HideInInspector] private Animator anim;


    // Use this for initialization
    void Start ()
    {

        anim = GetComponent<Animator>();

        // Must be saved before FixedUpdate can change ACTIVE, or respawns would restore a value
        // that had already been changed.
        ACTIVE_RESPAWN = ACTIVE;

        if (START_UP == true)
        {
            // Assigning a Vector2 sets z to 0. Starting at the top sets the first move to go
            // downward.
            transform.position = (new Vector2(transform.position.x, topObj.transform.position.y));
            UP = false;
        }
        else
        {
            transform.position = (new Vector2(transform.position.x, bottomObj.transform.position.y));
            UP = true;
        }


        if (ACTIVE == true)
        {


            LaserSound();

            childObj_01.SetActive(true);
            childObj_02.SetActive(true);

        }

    }
	

	void FixedUpdate () 
    {

        if (GlobalVars.RESPAWN_ENEMIES == true)
        {

            SWITCH_TIMER = 0;
            // A respawn also moves the laser back to its start marker and direction below, so each
            // life begins the same way.
            ACTIVE = ACTIVE_RESPAWN;

            if (START_UP == true)
            {
                transform.position = (new Vector2(transform.position.x, topObj.transform.position.y));
                UP = false;
            }
            else
            {
                transform.position = (new Vector2(transform.position.x, bottomObj.transform.position.y));
                UP = true;
            }


        }


        if (ACTIVE == true)
        {


            // Non-blink lasers replay the active animation and re-enable the beam, children and
            // kill area on every step. They then use the movement branch below.
            if (ACTIVE == true && BLINK_MODE == false)
            {

                // LaserSound restarts the clip only when the channel is silent, so calling it
                // every step keeps one loop going.
                LaserSound();
                anim.Play("laser_active");

                childObj_01.SetActive(true);
                childObj_02.SetActive(true);
                laser_KILL_Area.SetActive(true);

            }


            if (BLINK_MODE == true)
            {
                SWITCH_TIMER++;


                // Example with SWITCH_TIMER_TOTAL 25: the beam is on for 25 steps, off for 25
                // steps, and so on. Each switch resets the counter to 0.
                if (SWITCH_TIMER >= SWITCH_TIMER_TOTAL && LASER_ON == true)
                {

                    childObj_01.SetActive(false);
                    childObj_02.SetActive(false);
                    laser_KILL_Area.SetActive(false);
                    LASER_ON = false;

                    // The blink off phase stops the sound directly instead of through LaserSound.
                    // The on phase below restarts whatever clip the channel holds.
                    Sound_channel.Stop();
                    Sound_channel.loop = false;

                    anim.Play("laser_inactive");
                    SWITCH_TIMER = 0;


                }
                else if (SWITCH_TIMER >= SWITCH_TIMER_TOTAL && LASER_ON == false)

                {

                    childObj_01.SetActive(true);
                    childObj_02.SetActive(true);
                    laser_KILL_Area.SetActive(true);
                    LASER_ON = true;

                    Sound_channel.Play();
                    Sound_channel.loop = true;


                    anim.Play("laser_active");
                    SWITCH_TIMER = 0;
                }

            }


            else {

                //UP

                SWITCH_TIMER++;

                if (UP == true)
                {
                    // The laser stays still until the counter reaches the total, so it pauses for
                    // that many steps at each end and at the start.
                    if (SWITCH_TIMER >= SWITCH_TIMER_TOTAL)
                    {

                        // The laser keeps moving while it is at or below the top marker, so it can
                        // pass the marker by up to MOVE_SPEED. Example with bottom 0, top 1 and
                        // speed 0.3: it moves to 0.3, 0.6, 0.9 and 1.2, then turns.
                        if (transform.position.y <= topObj.transform.position.y)
                        {
                            transform.position = (new Vector2(transform.position.x, transform.position.y + MOVE_SPEED));

                        }
                        else
                        {
                            SWITCH_TIMER = 0;
                            UP = false;
                        }
                    }

                }
                else if (UP == false)
                {
                    if (SWITCH_TIMER >= SWITCH_TIMER_TOTAL)
                    {

                        // This mirrors the upward case: the laser can pass below bottomObj by up
                        // to MOVE_SPEED before it turns up.
                        if (transform.position.y >= bottomObj.transform.position.y)
                        {
                            transform.position = (new Vector2(transform.position.x, transform.position.y - MOVE_SPEED));

                        }
                        else
                        {
                            SWITCH_TIMER = 0;
                            UP = true;
                        }
                    }
                }

            }
        }

        else
        {

            // An inactive laser resets on every step. When it is switched on again, it waits a
            // full pause and then moves down first.
            SWITCH_TIMER = 0;
            UP = false;

            Sound_channel.Stop();
            Sound_channel.loop = false;
            anim.Play("laser_inactive");

            childObj_01.SetActive(false);
            childObj_02.SetActive(false);
            laser_KILL_Area.SetActive(false);

        }

	}



    /// <summary>
    /// Sets the laser clip and loops it only when nothing is playing, so repeated calls do not
    /// restart or replace a clip that is already playing.
    /// </summary>
    public void LaserSound()
    {

        if (Sound_channel.isPlaying == false)
        {
            Sound_channel.clip = some_laser_sound_01;

            Sound_channel.Play();
            Sound_channel.loop = true;
        }
    }


    }
