/*
 * Drives a carryable key from the player's animator, mostly its layer 8. Start finds the player,
 * the tutorial box and the hold point by tag. Update then polls animator state every frame: while
 * OBJECT_PICKED_UP is true, the key's Rigidbody2D is pinned to the hold point during pick-up and
 * idle states, released partway through put-down, and hidden while the player warps. The static
 * OBJECTS_HELD is shared by every key and is only ever set to zero here. When
 * GlobalVars.RESPAWN_ENEMIES is true, each frame restores the key to its start position and
 * inactive animation, and the public sound methods play random clips on two AudioSources.
 */
using System;
using UnityEngine;

public class KeyObject : MonoBehaviour

{
    [SerializeField]
    public GameObject tutBox;

    /// <summary>
    /// Holds the last random clip index; the integer Random.Range excludes its upper bound.
    /// </summary>
    private int audio_random;
    public AudioSource Channel_01;
    public AudioSource Channel_02;

    public AudioClip ac_KeyHitSound_01;
    public AudioClip ac_KeyHitSound_02;
    public AudioClip ac_KeyHitSound_03;

    public AudioClip ac_KeyIdleSound_01;
    public AudioClip ac_KeyIdleSound_02;
    public AudioClip ac_KeyIdleSound_03;
    public AudioClip ac_KeyIdleSound_04;
    public AudioClip ac_ActiveSound;


    MeshRenderer keyRender;
    [HideInInspector]
    public Animator keyAnim;
    [HideInInspector]
    private Rigidbody2D keyRB;
    [HideInInspector]
    public Transform keyTrans;

    [HideInInspector]
    public Vector2 keyPos;
    [HideInInspector]
    public static int OBJECTS_HELD = 0;

    [HideInInspector]
    private GameObject playerObj;
    [HideInInspector]
    private Player player;
    [HideInInspector]
    private Transform target;

    Vector3 lookDirection;
    const float EPSION = 0.1f; // buffer distance
    private float speed = 10.0f;

    [SerializeField] public string KEY_TYPE;

    /// <summary>
    /// This class only clears the flag; while it is true, Update ties the key to the player's
    /// animation states.
    /// </summary>
    [SerializeField] public bool OBJECT_PICKED_UP;

    private void Start()
    {
        tutBox = GameObject.FindGameObjectWithTag("tutorial");
        keyAnim = GetComponent<Animator>();
        keyRB = GetComponent<Rigidbody2D>();
        keyTrans = GetComponent<Transform>();
        playerObj = GameObject.FindGameObjectWithTag("player");
        // FindGameObjectWithTag returns null when no object has the tag, so reading .transform
        // here throws if the hold area is missing when Start runs.
        target = GameObject.FindGameObjectWithTag("tendril_hold_area").transform;
        player = playerObj.GetComponent<Player>();
        keyRender = GetComponent<MeshRenderer>();

        keyPos = keyTrans.position;
        // Overwrites the line above with the same x and y; this 2D spawn point is what the respawn
        // block restores.
        keyPos = new Vector2(keyTrans.position.x, keyTrans.position.y);
    }

    // Update is called once per frame
    private void Update()
    {

        // stop moving when active
        if (keyAnim.GetCurrentAnimatorStateInfo(0).IsName("key_active"))
        {
            // Kinematic with zero gravity freezes the key in place once key_active plays; only the
            // respawn block sets gravity back to 1.
            keyRB.isKinematic = true;
            keyRB.gravityScale = 0;

        }

        if (OBJECT_PICKED_UP)
        {

            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up") || playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_crawl"))
            {
                // The key stays on the ground until the pick-up clip passes half its first loop;
                // with a 1-second clip it snaps to the hold point at 0.5 s.
                if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).normalizedTime >= 0.5f)
                {
                    keyRB.isKinematic = true;
                    keyRB.position = new Vector2(target.position.x, target.position.y);
                }

            }

            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_idle") || playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_crawl_idle"))
            {
                // Reapplied every frame so the key tracks the hold point as the player moves and
                // physics cannot pull it away.
                keyRB.isKinematic = true; // PREVENT MOVING!!!
                keyRB.position = new Vector2(target.position.x, target.position.y);

            }

            // A stance tap drops the key only from pick_up_idle while the base layer is tagged
            // can_attack, or from the same state under evaded below.
            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
            {
                if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_idle") && playerObj.GetComponent<Player>().btn_stance_TAP_active == true)
                {
                    OBJECTS_HELD = 0;
                    playerObj.GetComponent<Player>().playerAnim.Play("put_down");
                    playerObj.GetComponent<Player>().playerAnim.Play("mind_bond_exit");

                }

            }

            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded"))
            {
                if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_idle") && playerObj.GetComponent<Player>().btn_stance_TAP_active == true)
                {
                    OBJECTS_HELD = 0;
                    playerObj.GetComponent<Player>().playerAnim.Play("put_down");
                    playerObj.GetComponent<Player>().playerAnim.Play("mind_bond_exit");

                }

            }

            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling"))
            {

                // Crawling uses its own idle and put-down states, so a tap in pick_up_crawl_idle
                // starts put_down_crawl instead.
                if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_crawl_idle") && playerObj.GetComponent<Player>().btn_stance_TAP_active == true)
                {
                    OBJECTS_HELD = 0;
                    playerObj.GetComponent<Player>().playerAnim.Play("put_down_crawl");
                    playerObj.GetComponent<Player>().playerAnim.Play("crawl_idle");


                }

            }

            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("put_down") || playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("put_down_crawl"))
            {
                keyRB.position = new Vector2(target.position.x, target.position.y);

                // The key follows the hold point until 40% of the put-down clip, then regains
                // normal physics, and clearing OBJECT_PICKED_UP sends later frames to the else
                // branch.
                if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).normalizedTime >= 0.4f)
                {
                    keyRB.isKinematic = false; // NORMAL physics/!KINEMATIC
                    OBJECTS_HELD = 0;
                    OBJECT_PICKED_UP = false;
                }

            }




            // Zero health, or falling during either pick-up clip, forces pick_up_idle; the key
            // stays picked up.
            if (Player.player_health <= 0 || (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") && playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up")) || (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("falling") && playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("pick_up_crawl")))
            {
                playerObj.GetComponent<Player>().playerAnim.Play("pick_up_idle");
                OBJECTS_HELD = 0;

            }

            // GO INVIS OTHERWISE            
            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("warping"))
            {
                GoInvisible();

            }
            else { GoVisible(); }

        }
        else { GoVisible(); }




        // sets layer WHEIGHT to zero when KEY is put down
        if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("put_down") || playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).IsName("put_down_crawl"))
        {


            if (playerObj.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(8).normalizedTime >= 1.0)
            {

                playerObj.GetComponent<Player>().playerAnim.SetLayerWeight(8, 0.0f);
                OBJECTS_HELD = 0;


            }


        }


        //RESPAWN
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            OBJECT_PICKED_UP = false;
            OBJECTS_HELD = 0;
            keyAnim.SetLayerWeight(1, 0.0f);
            keyRB.isKinematic = false; // NORMAL physics/!KINEMATIC
            keyRB.gravityScale = 1;
            keyTrans.position = new Vector2(keyPos.x, keyPos.y);
            keyAnim.Play("key_inactive");
            keyAnim.SetLayerWeight(1, 0.0f);
            keyAnim.Play("particles_off");
            Debug.Log("KEY_RESPAWN: " + OBJECTS_HELD + "OBJECT_PICKED_UP: " + OBJECT_PICKED_UP + "should be zero & false!");

        }

    }

    public void LandSound()

    {
        // Values 0 to 2 map to the three hit clips on Channel_02.
        audio_random = UnityEngine.Random.Range(0, 3);

        if (audio_random == 0)
        {
            Channel_02.clip = ac_KeyHitSound_01;
            Channel_02.Play();
        }

        if (audio_random == 1)
        {
            Channel_02.clip = ac_KeyHitSound_02;
            Channel_02.Play();
        }

        if (audio_random == 2)
        {
            Channel_02.clip = ac_KeyHitSound_03;
            Channel_02.Play();
        }
    }

    public void IdleSound()
    {
        // Values 0 to 3 map to the four idle clips on Channel_01, so idle sounds do not cut off
        // hit or active sounds.
        audio_random = UnityEngine.Random.Range(0, 4);

        if (audio_random == 0)
        {
            Channel_01.clip = ac_KeyIdleSound_01;
            Channel_01.Play();
        }

        if (audio_random == 1)
        {
            Channel_01.clip = ac_KeyIdleSound_02;
            Channel_01.Play();
        }

        if (audio_random == 2)
        {
            Channel_01.clip = ac_KeyIdleSound_03;
            Channel_01.Play();
        }

        if (audio_random == 3)
        {
            Channel_01.clip = ac_KeyIdleSound_04;
            Channel_01.Play();
        }
    }

    public void ActiveSound()
    {
        // Shares Channel_02 with the hit sounds, so this stops any hit clip still playing there.
        Channel_02.clip = ac_ActiveSound;
        Channel_02.Play();
    }

    public void GoInvisible()

    {
        // Disables only the MeshRenderer; the Rigidbody2D and any colliders keep working while the
        // key is hidden.
        keyRender.enabled = false;
    }

    public void GoVisible()
    {
        keyRender.enabled = true;
    }
}
