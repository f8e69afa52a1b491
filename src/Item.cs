/*
 * Drives a breakable item's crack, break and reveal behaviour from a hit count. ItemHitArea raises
 * itemTalley, and Update reads it every frame to choose a crack animation on Animator layer 1, or,
 * at itemTalleyTotal, to play the break animation and sound and set the count back to 0. While the
 * Animator is in an "opened" state, the item moves toward the object tagged tendril_item_area. A
 * "broken" state triggers the reveal sound. A global respawn flag restores the count, the
 * animations and the starting position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class Item : MonoBehaviour
{
    public AudioSource sn_channel_00, sn_channel_01, sn_channel_02;
    /// <summary>
    /// Holds the last 0–2 pick from Random.Range; ImpactSound and ItemBreakSound share it and
    /// overwrite it on each call.
    /// </summary>
    private int audio_random;
    public AudioClip ac_break_01, ac_break_02, ac_break_03;
    public AudioClip ac_item_break_01, ac_item_break_02, ac_item_break_03;
    public AudioClip ac_item_revealed_00;
    public AudioClip ac_item_collect_00;

    [HideInInspector] public Animator itemAnim;
    [HideInInspector] public Rigidbody2D itemRB;                            // RigidBody 2D
    [HideInInspector] public Transform itemTran;                            // Transform of Transform for positional restart purpoases
    [HideInInspector] public Vector2 itemPos;

    private Vector3 lookDirection;   
    private const float EPSION = 0.1f;

    /// <summary>
    /// With the default half-way 2 and total 4, a count of 1 shows item_shatter, 2 or 3 shows
    /// item_shatter_2, and 4 breaks the item.
    /// </summary>
    public int itemTalley;
    [HideInInspector] public Transform target;
    private float speed = 6.0f;
    public int itemTalley_half_way = 2;
    public int itemTalleyTotal = 4;
        

    void Start()
    {
       itemRB = GetComponent<Rigidbody2D>();                                    // Get Rigidbody
       itemAnim = GetComponent<Animator>();                                     // Get Animator

       itemAnim.SetLayerWeight(1, 0);

       // If no object carries this tag, the lookup returns null and reading transform throws.
       target = GameObject.FindGameObjectWithTag("tendril_item_area").transform;

       itemTran = GetComponent<Transform>();
       itemPos = itemTran.position;
       itemPos = new Vector2(itemTran.position.x, itemTran.position.y);

    }


    void Update()
    {
        if(itemTalley > 0 && itemTalley < itemTalley_half_way)
        {
            itemAnim.SetLayerWeight(1, 1);

            itemAnim.Play("item_shatter");
        }
        else if(itemTalley >= itemTalley_half_way)
        {
            itemAnim.SetLayerWeight(1, 1);

            itemAnim.Play("item_shatter_2");
        }

        // This runs after the shatter branches, so at a count of 4 item_shatter_2 is requested
        // first and item_break after it in the same frame. Setting the count to 0 means none of
        // the branches match next frame, so the break sound plays once.
        if(itemTalley >= itemTalleyTotal)
        {
            itemAnim.SetLayerWeight(1, 0);

            itemAnim.Play("item_break");
            ItemBreakSound();
            itemTalley = 0;
        }


        if (itemAnim.GetCurrentAnimatorStateInfo(0).IsTag("opened"))
        {
            itemAnim.SetLayerWeight(1, 0);

            // Moves at speed (6) units per second until within EPSION (0.1) of the target;
            // Translate applies the direction in the item's local space.
            if ((transform.position - target.position).magnitude > EPSION)
            {
                lookDirection = (target.position - transform.position).normalized;
            
                transform.Translate(lookDirection * Time.deltaTime * speed);
            }
        }

        if (itemAnim.GetCurrentAnimatorStateInfo(0).IsTag("broken"))
        {
            itemAnim.SetLayerWeight(1, 0);

            // normalizedTime stays at or below 2 for the first two loops of the state; ItemFound
            // runs every frame then, but starts the reveal sound only while the channel is idle.
            if (itemAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 2.0f)
            {
                ItemFound();
            }
            
        }


        // This runs every frame while the flag holds, putting the item back at the position saved
        // in Start.
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            itemTalley = 0;
            itemAnim.Play("item_idle");
            itemAnim.Play("item_normal");
            itemAnim.SetLayerWeight(1, 0);
            itemTran.position = new Vector2(itemPos.x, itemPos.y);
        }
    }

    public void ItemFound()
    {
        sn_channel_02.clip = ac_item_revealed_00;
        if (!sn_channel_02.isPlaying)
        {
            sn_channel_02.Play();
        }
    }

    public void CollectSound()
    {
        sn_channel_00.clip = ac_item_collect_00;
        sn_channel_00.Play();
    }

    public void ImpactSound()
    {
        // With int arguments the upper bound is excluded, so 0, 1 and 2 are equally likely and
        // exactly one clip plays.
        audio_random = UnityEngine.Random.Range(0, 3);

        if (audio_random == 0)
        {
            sn_channel_00.clip = ac_break_01;
            sn_channel_00.Play();
        }

        if (audio_random == 1)
        {
            sn_channel_00.clip = ac_break_02;
            sn_channel_00.Play();
        }

        if (audio_random == 2)
        {
            sn_channel_00.clip = ac_break_03;
            sn_channel_00.Play();
        }
    }

    /// <summary>
    /// Break clips use sn_channel_01, so they do not replace the impact clip still playing on
    /// sn_channel_00.
    /// </summary>
    public void ItemBreakSound()
    {
        audio_random = UnityEngine.Random.Range(0, 3);

        if (audio_random == 0)
        {
            sn_channel_01.clip = ac_item_break_01;
            sn_channel_01.Play();
        }

        if (audio_random == 1)
        {
            sn_channel_01.clip = ac_item_break_02;
            sn_channel_01.Play();
        }

        if (audio_random == 2)
        {
            sn_channel_01.clip = ac_item_break_03;
            sn_channel_01.Play();
        }
    }
}
