/*
 * Runs a looping saliva drip. While the animator is in a state tagged inactive, the object is
 * snapped back to its spawn point and a frame counter runs up to TIMER_TOTAL, then a drip clip
 * plays, in random mode picked between two by a coin flip. The Rigidbody2D stays weightless until
 * a dripping state has played through once, then gets gravity so the drop falls. Two public
 * methods play one of four random splat or stretch clips on separate channels.
 */
using System;
using UnityEngine;

public class SlimeParticles : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;

    [HideInInspector]
    public Rigidbody2D rBody;

    private int random;

    private int random_2;

    [HideInInspector]
    private Transform trans;

    [SerializeField]
    private Transform perspawn_point;


    [Header("animate saliva")]
    [SerializeField]
    private bool ANIMATE;

    [Header("do random drips anims?")]
    [SerializeField]
    private bool DO_RANDOM;

    [Header("How frequent should slime drip?")]
    [SerializeField]
    private int TIMER_TOTAL;

    private int timer;

    [Header("Sound FX")]
    [SerializeField]
    private AudioClip ac_splat_00;
    [SerializeField]
    private AudioClip ac_splat_01;
    [SerializeField]
    private AudioClip ac_splat_02;
    [SerializeField]
    private AudioClip ac_splat_03;

    [SerializeField]
    private AudioClip ac_slime_stretch_00;
    [SerializeField]
    private AudioClip ac_slime_stretch_01;
    [SerializeField]
    private AudioClip ac_slime_stretch_02;
    [SerializeField]
    private AudioClip ac_slime_stretch_03;

    [SerializeField]
    [Header("sound channels")]
    private AudioSource channel_00;
    [SerializeField]
    private AudioSource channel_01;



    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
        rBody = GetComponent<Rigidbody2D>();
        trans = GetComponent<Transform>();

        // Moves the spawn marker onto this object's starting position, so every reset returns the
        // drop to where it began.
        perspawn_point.position = trans.position;
    }
	
	// Update is called once per frame
	void Update ()
    {

        // With ANIMATE off nothing here runs, including the physics switch, so gravity and mass
        // keep whatever values they last had.
        if (ANIMATE == true)
        {

            if (DO_RANDOM == false)
            {



                // The counter advances once per rendered frame, not per fixed tick, so the drip
                // interval depends on frame rate; at 60 fps a TIMER_TOTAL of 120 waits about two
                // seconds.
                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive"))
                {
                    trans.position = perspawn_point.position;
                    timer++;

                    if (timer >= TIMER_TOTAL)
                    {
                        anim.Play("saliva_drip_A");
                        timer = 0;
                    }



                }




            }

            else if ( DO_RANDOM == true)
            {

                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("inactive"))
                {
                    trans.position = perspawn_point.position;
                    timer++;

                    // Integer Range excludes its upper bound, so this yields 0 or 1. A new roll is
                    // made every inactive frame, and only the roll on the frame the counter
                    // reaches TIMER_TOTAL picks the clip, giving each drip an even chance of A or
                    // B.
                    random = UnityEngine.Random.Range(0, 2);


                    if ( random == 0)
                    {
                        if (timer >= TIMER_TOTAL)
                        {
                            anim.Play("saliva_drip_A");
                            timer = 0;

                        }
                    }




                    
                    else if (random == 1)
                    {

                        if (timer >= TIMER_TOTAL)
                            {
                                anim.Play("saliva_drip_B");
                                timer = 0;

                            }
                    }

                    else if (random == 2)
                    {
                        if (timer >= TIMER_TOTAL)
                        {
                            anim.Play("saliva_drip_A");
                            timer = 0;
                        }
                    }

                }
                


            }

            




            // slime physics switcher
            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("dripping"))
            {
                // normalizedTime reaches 1 once the dripping clip has played through; only then
                // does the drop get gravity and mass so it falls.
                if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
                {
                    rBody.gravityScale = 1f;
                    rBody.mass = 1f;
                }
            } else
              {
                // Any state not tagged dripping, including inactive, zeroes gravity and mass so
                // the drop stays where it was snapped.
                rBody.gravityScale = 0f;
                rBody.mass = 0f;
              }
        }
    }


    public void SlimySound()
    {
        // Range(0, 4) gives 0 to 3, one value per stretch clip. Using channel_01 keeps a stretch
        // sound from cutting off a splat on channel_00.
        random_2 = UnityEngine.Random.Range(0, 4);

        if (random_2 == 0)
        {
            this.channel_01.clip = this.ac_slime_stretch_00;
            this.channel_01.Play();
        }

        if (random_2 == 1)
        {
            this.channel_01.clip = this.ac_slime_stretch_01;
            this.channel_01.Play();
        }

        if (random_2 == 2)
        {
            this.channel_01.clip = this.ac_slime_stretch_02;
            this.channel_01.Play();
        }

        if (random_2 == 3)
        {
            this.channel_01.clip = this.ac_slime_stretch_03;
            this.channel_01.Play();
        }
    }

    

    public void SplatSound()
    {

        // Same four-way pick for splats on channel_00; a second call while one plays replaces the
        // clip and restarts playback.
        random_2 = UnityEngine.Random.Range(0, 4);

        if (random_2 == 0)
        {
            this.channel_00.clip = this.ac_splat_00;
            this.channel_00.Play();
        }

        if (random_2 == 1)
        {
            this.channel_00.clip = this.ac_splat_01;
            this.channel_00.Play();
        }

        if (random_2 == 2)
        {
            this.channel_00.clip = this.ac_splat_02;
            this.channel_00.Play();
        }

        if (random_2 == 3)
        {
            this.channel_00.clip = this.ac_splat_03;
            this.channel_00.Play();
        }
}
}
