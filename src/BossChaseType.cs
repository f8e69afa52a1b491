/*
 * Drives a chasing boss. Each physics step it walks at stalk_speed while its base animator state
 * is tagged stalk. While ATTACH_PLAYER_TO_GRAPPLE is set, it pins the player below attachBone and
 * turns them to face the other way from the boss. Update stops all movement and mutes animator
 * layer 1 during takedown, climbing, hidden, roaring and attacking states. The global
 * RESPAWN_ENEMIES flag sends it back to the position recorded in Start. The sound methods each
 * pick one of three clips at random for a fixed AudioSource, and FeetSound also shakes the camera.
 */
using UnityEngine;

public class BossChaseType : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody2D rigid;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public Vector2 RESPAWN_POINT;

    [Header("BOSS SETUP")]
    [SerializeField]
    public bool FACING_RIGHT;
    [SerializeField]
    public int stalk_speed;


    [Header("Grapple STATUS - if TRUE, player will move/attach to GRAPPLE AREA")]
    [SerializeField]
    public bool ATTACH_PLAYER_TO_GRAPPLE;



    [Header("Sound")]

    [Header("Sound Channel")]
    [SerializeField]
    public AudioSource CHANNEL_01;
    [SerializeField]
    public AudioSource CHANNEL_02;
    [SerializeField]
    public AudioSource CHANNEL_03;
    /// <summary>
    /// Used only by BonesCrackSound; it lacks SerializeField, but as a public field Unity still
    /// serializes it.
    /// </summary>
    public AudioSource CHANNEL_04;

    [Header("Sound FX")]
    [SerializeField]
    public AudioClip ac_feet_01;
    [SerializeField]
    public AudioClip ac_feet_02;
    [SerializeField]
    public AudioClip ac_feet_03;

    [SerializeField]
    public AudioClip ac_slide_01;
    [SerializeField]
    public AudioClip ac_slide_02;
    [SerializeField]
    public AudioClip ac_slide_03;


    [SerializeField]
    public AudioClip ac_lick_01;
    [SerializeField]
    public AudioClip ac_lick_02;
    [SerializeField]
    public AudioClip ac_lick_03;

    [SerializeField]
    public AudioClip ac_chew_01;
    [SerializeField]
    public AudioClip ac_chew_02;
    [SerializeField]
    public AudioClip ac_chew_03;

    [SerializeField]
    public AudioClip ac_swallow_01;
    [SerializeField]
    public AudioClip ac_swallow_02;
    [SerializeField]
    public AudioClip ac_swallow_03;

    [SerializeField]
    public AudioClip ac_bones_crushed_01;
    [SerializeField]
    public AudioClip ac_bones_crushed_02;
    [SerializeField]
    public AudioClip ac_bones_crushed_03;


    [SerializeField]
    public AudioClip ac_whip_sound_01;
    [SerializeField]
    public AudioClip ac_whip_sound_02;
    [SerializeField]
    public AudioClip ac_whip_sound_03;



    [HideInInspector]
    private int random;
    [HideInInspector]
    private int random_2;

    [HideInInspector]
    public Player player;
    [HideInInspector]
    public CamFollowPlayer cam;


    [Header("PLAYER GETS ATTACHED - to this object")]
    [SerializeField]
    public GameObject attachBone;



    void Awake()
    {
        // Both lookups need objects tagged player and MainCamera with these components to exist
        // before this Awake runs.
        player = GameObject.FindGameObjectWithTag("player").GetComponent<Player>();
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamFollowPlayer>();
    }

    void Start()
    {
        rigid = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        // The scene placement at start becomes the respawn spot.
        RESPAWN_POINT = rigid.position;

        // Mirrors the sprite so that an unmirrored scale stands for facing left.
        if (FACING_RIGHT == true)
        {
            Vector3 theScale = transform.localScale;
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }

    void FixedUpdate()
    {
        // This runs every physics step while the global stays true, so the boss is held at
        // RESPAWN_POINT and cannot keep the player attached.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            ATTACH_PLAYER_TO_GRAPPLE = false;
            rigid.position = RESPAWN_POINT;
        }

        if (ATTACH_PLAYER_TO_GRAPPLE == true && GlobalVars.DEATH_EVENT_COMPLETE == false)
        {
            // Moved directly rather than through physics, so the player follows the bone each
            // step; a bone at (10, 5) puts the player at (10, 3).
            player.transform.position = new Vector2(attachBone.transform.position.x, attachBone.transform.position.y - 2.0f); 

            // Flips the player whenever they face the same way as the boss, so they always end up
            // facing the other way.
            if (FACING_RIGHT == false && player.facingRight == false)
            {
                player.FlipPlayer();
            }
            else if (FACING_RIGHT == true && player.facingRight == true)
            {
                player.FlipPlayer();
            }
        }
        else
        {
            ATTACH_PLAYER_TO_GRAPPLE = false;
        }

        // Vertical velocity is zeroed too. For example, stalk_speed 4 while facing left gives a
        // velocity of (-4, 0).
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("stalk"))
        {
            if (FACING_RIGHT == false)
            {
                rigid.velocity = new Vector2(-stalk_speed, 0.0f);
            }
            else
            {
                rigid.velocity = new Vector2(stalk_speed, 0.0f);
            }
        }
    }

   

    void Update()
    {
        // Each of these state groups mutes animator layer 1 and halts the rigidbody, overriding
        // any stalk velocity set in FixedUpdate.
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("take_down_player"))
        {
            anim.SetLayerWeight(1, 0.0f);
            rigid.velocity = new Vector2(0.0f, 0.0f);
        }

        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("climbing") || anim.GetCurrentAnimatorStateInfo(0).IsTag("hidden") || anim.GetCurrentAnimatorStateInfo(0).IsTag("roaring"))
        {
            anim.SetLayerWeight(1, 0.0f);
            rigid.velocity = new Vector2(0.0f, 0.0f);
        }

        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("attacking"))
        {
            anim.SetLayerWeight(1, 0.0f);
            rigid.velocity = new Vector2(0.0f, 0.0f);
        }
    }

    /// <summary>
    /// Mirrors the x scale and toggles FACING_RIGHT, then re-derives the flag from the scale. From
    /// facing right at scale -1, a flip gives scale 1 and false; from scale 1, it gives -1 and
    /// true. If the scale is not plus or minus 1, the plain toggle stands.
    /// </summary>
    void Flip()
    {
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

        if (FACING_RIGHT == true)
        {
            FACING_RIGHT = false;
        }
        else if (FACING_RIGHT == false)
        {
            FACING_RIGHT = true;
        }

        // If the flag came out true while the scale is 1, it is put back to false and the method
        // returns.
        if (FACING_RIGHT == true)
        {
            if (transform.localScale.x == 1.0f)
            {
                FACING_RIGHT = false;
                return;
            }
        }

        if (FACING_RIGHT == false)
        {
            if (transform.localScale.x == -1.0f)
            {
                FACING_RIGHT = true;
            }
        }
    }



    void SlideSound()
    {
        // The integer overload of Random.Range excludes its upper bound, so this yields 0, 1 or 2,
        // one per clip.
        random = Random.Range(0, 3); 

        if (random == 0)
        {
            CHANNEL_02.clip = ac_slide_01;
            CHANNEL_02.Play();
        }

        if (random == 1)
        {
            CHANNEL_02.clip = ac_slide_02;
            CHANNEL_02.Play();
        }

        if (random == 2)
        {
            CHANNEL_02.clip = ac_slide_03;
            CHANNEL_02.Play();
        }
    }

    void RoarSound()
    {
    }

    void WhipSound()
    {
        // No new roll happens here; the clip depends on random as left by SlideSound, SwallowSound
        // or FeetSound, and stays 0 if none has run.
        if (random == 0)
        {
            CHANNEL_03.clip = ac_whip_sound_01;
            CHANNEL_03.Play();
        }

        if (random == 1)
        {
            CHANNEL_03.clip = ac_whip_sound_02;
            CHANNEL_03.Play();
        }

        if (random == 2)
        {
            CHANNEL_03.clip = ac_whip_sound_03;
            CHANNEL_03.Play();
        }
    }

    void LickSound()
    {
        random_2 = Random.Range(0, 3);

        if (random_2 == 0)
        {
            CHANNEL_03.clip = ac_lick_01;
            CHANNEL_03.Play();
        }

        if (random_2 == 1)
        {
            CHANNEL_03.clip = ac_lick_02;
            CHANNEL_03.Play();
        }

        if (random_2 == 2)
        {
            CHANNEL_03.clip = ac_lick_03;
            CHANNEL_03.Play();
        }
    }

    void EatPlayerSound()
    {
        random_2 = Random.Range(0, 3);

        if (random_2 == 0)
        {
            CHANNEL_01.clip = ac_chew_01;
            CHANNEL_01.Play();

        }

        if (random_2 == 1)
        {
            CHANNEL_01.clip = ac_chew_02;
            CHANNEL_01.Play();

        }

        if (random_2 == 2)
        {
            CHANNEL_01.clip = ac_chew_03;
            CHANNEL_01.Play();

        }
    }

    void SwallowSound()
    {
        random = Random.Range(0, 3);

        if (random == 0)
        {
            CHANNEL_03.clip = ac_swallow_01;
            CHANNEL_03.Play();
        }

        if (random == 1)
        {
            CHANNEL_03.clip = ac_swallow_02;
            CHANNEL_03.Play();
        }

        if (random == 2)
        {
            CHANNEL_03.clip = ac_swallow_03;
            CHANNEL_03.Play();
        }
    }

    void FeetSound()
    {
        random = Random.Range(0, 3);

        if (random == 0)
        {
            CHANNEL_01.clip = ac_feet_01;
            CHANNEL_01.Play();
        }

        if (random == 1)
        {
            CHANNEL_01.clip = ac_feet_02;
            CHANNEL_01.Play();
        }

        if (random == 2)
        {
            CHANNEL_01.clip = ac_feet_03;
            CHANNEL_01.Play();
        }

        // Each footstep also starts a 0.2, 0.2 camera shake coroutine, hosted on this boss.
        StartCoroutine(cam.GetComponent<CamFollowPlayer>().Shake(0.2f, 0.2f));
    }

    void BonesCrackSound()
    {
        random_2 = Random.Range(0, 3);

        if (random_2 == 0)
        {
            CHANNEL_04.clip = ac_bones_crushed_01;
            CHANNEL_04.Play();

        }

        if (random_2 == 1)
        {
            CHANNEL_04.clip = ac_bones_crushed_02;
            CHANNEL_04.Play();

        }

        if (random_2 == 2)
        {
            CHANNEL_04.clip = ac_bones_crushed_03;
            CHANNEL_04.Play();
        }
    }
}
