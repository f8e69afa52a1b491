/*
 * Drives a fire barrier through neutral, warning and pass states, switching its barrier and fatal
 * area objects to match. While FIRE_WALL_ACTIVE, the player area staying in the trigger reloads
 * TIMER from TIMER_COOL_OFF. From a neutral state, it also starts the warning animation with a
 * looping warning sound. FixedUpdate counts TIMER down only while in warning and returns to
 * neutral at zero. DEACTIVATED, set in the inspector or by FireWall_collider_A, holds the pass
 * state with both objects off until the respawn reset restores its Start value.
 */
using UnityEngine;

public class FireWall : MonoBehaviour
{

    [Header("SETUP")]
    [SerializeField]
    public bool FIRE_WALL_ACTIVE;

    [Header("BEHAVIOUR")]
    [SerializeField]
    public bool DEACTIVATED;

    [HideInInspector]
    private bool DEACTIVATED_RESPAWN;

    [SerializeField]
    public int TIMER_COOL_OFF;

    [SerializeField]
    public GameObject barrier;

    [SerializeField]
    public GameObject fatalArea;

    [Header("Sounds & FXs")]
    [SerializeField]
    public AudioSource channel_01;

    [SerializeField]
    public AudioSource channel_02;

    public AudioClip warning_sound;
    public AudioClip assaultSound;
    public AudioClip pass_sound;

    [HideInInspector]
    public Animator anim;

    [HideInInspector]
    private Player player;


    [HideInInspector]
    private SentientEnemy enemy;

    [HideInInspector]
    private int TIMER;
    void Start()
    {
        anim = GetComponent<Animator>();
        DEACTIVATED_RESPAWN = DEACTIVATED;
    }

    void FixedUpdate()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            DEACTIVATED = DEACTIVATED_RESPAWN;
            anim.Play("fire_wall_FX_idle");
            anim.Play("fire_wall_neutral_idle");
            barrier.SetActive(true);
            fatalArea.SetActive(true);
            TIMER = 0;
            channel_01.loop = false;
            channel_01.Stop();

        }

        // TIMER is reloaded every step the player area is inside, so it falls only after the
        // player leaves. With TIMER_COOL_OFF at 50 and a 0.02 s fixed step, the warning lasts
        // about one second past leaving.
        if (TIMER > 0)
        {

            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("warning"))
            {
                TIMER--;
            }
        }
        else
        {
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("warning"))
            {
                anim.SetTrigger("do_neutral");
                anim.Play("fire_wall_FX_idle");
                channel_01.Stop();
                TIMER = 0;
            }
        }


        // This is re-applied every physics step, so the barrier and fatal area follow DEACTIVATED
        // as soon as it changes.
        if (DEACTIVATED)
        {

            anim.Play("fire_wall_FX_pass");
            anim.SetTrigger("do_pass");
            barrier.SetActive(false);
            fatalArea.SetActive(false);

        }
        else
        {
            barrier.SetActive(true);
            fatalArea.SetActive(true);
            // Turns looping off for any clip other than the warning sound, such as the pass sound.
            if (channel_01.clip != warning_sound)
            {
                channel_01.loop = false;
            }
        }


    }

    void OnTriggerStay2D(Collider2D other)
    {
        player = other.GetComponentInParent<Player>();


        if (FIRE_WALL_ACTIVE && other.gameObject.tag == "player_area")
        {
            TIMER = TIMER_COOL_OFF;

            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("neutral"))
            {
                anim.SetTrigger("do_warning");
                WarningSound();
                anim.Play("fire_wall_FX_warning");
            }
        }
    }

    public void WarningSound()
    {
        channel_01.clip = warning_sound;
        channel_01.Play();
        channel_01.loop = true;
    }

    public void PassSound()
    {
        channel_01.clip = pass_sound;
        channel_01.Play();
        channel_01.loop = false;
    }

    /// <summary>
    /// Uses channel_02 so the bite sound plays alongside whatever channel_01 holds.
    /// </summary>
    public void BiteSound()
    {
        channel_02.clip = assaultSound;
        channel_02.Play();
    }


}
