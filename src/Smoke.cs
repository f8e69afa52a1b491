/*
 * Spawns copies of SmokeObj at this object's position. It makes either a single copy at start or,
 * while SMOKE_LOOP is on, one every SEEDS_RATE_TOTAL fixed ticks with a random sideways offset and
 * tilt. Public methods turn the loop on or off, spawn one more copy, or end the loop and destroy
 * this object two seconds later.
 */
using System;
using UnityEngine;

public class Smoke : MonoBehaviour
{
    [HideInInspector]
    private int SEEDS_RATE;
    [SerializeField]
    private bool SMOKE_LOOP;
    [SerializeField]
    private int SEEDS_RATE_TOTAL;
    [SerializeField]
    private float SMOKE_RANDOM;
    [HideInInspector]
    private float random;
    [SerializeField]
    private int SMOKE_VOLUME;
    [SerializeField]
    private GameObject SmokeObj;
    [HideInInspector]
    private Transform smokeTrans;

    // Use this for initialization
    void Start ()
    {
        // positional data
        smokeTrans = GetComponent<Transform>();

        // A looping emitter skips this start copy and leaves spawning to FixedUpdate.
        if (SMOKE_LOOP == false)
        {
            // seed volume objects
            GameObject seed = Instantiate(SmokeObj,
                                          new Vector2(smokeTrans.position.x,
                                                      smokeTrans.position.y),
                                          Quaternion.Euler(new Vector3(0f,0f,0f)));
        }
    }
	
	// Update is called once per frame
	void FixedUpdate ()
    {
		
        if(SMOKE_LOOP == true)
        {
            SEEDS_RATE++;

            if(SEEDS_RATE >= SEEDS_RATE_TOTAL)
            {
                // Float Range includes both ends, so the offset lies between 0 and SMOKE_RANDOM.
                // Example: with SMOKE_RANDOM 0.5, SMOKE_VOLUME 10 and a roll of 0.2, the copy is
                // placed 0.2 units right and rotated 9.8 degrees about z.
                random = UnityEngine.Random.RandomRange(0f, SMOKE_RANDOM);

                // seed volume objects
                GameObject seed = Instantiate(SmokeObj, 
                                          new Vector2(smokeTrans.position.x + random,
                                                      smokeTrans.position.y), 
                                          Quaternion.Euler(new Vector3(0f,0f,SMOKE_VOLUME - random)));

                SEEDS_RATE = 0;
            }
        }
    }

    public void StopSmoke()
    {
        SMOKE_LOOP = false;
    }

    public void KillSmoke()
    {
        SMOKE_LOOP = false;
        // Invoke looks the method up by its name, so renaming UnloadSmoke silently stops this
        // delayed destroy.
        Invoke("UnloadSmoke", 2f);
    }


    public void StartSmokeLoop()
    {
        SMOKE_LOOP = true;
    }

    /// <summary>
    /// Reuses the last looped roll for offset and tilt, which stays 0 until the loop has spawned at
    /// least once.
    /// </summary>
    public void StartSmokeOnce()
    {
        // seed volume objects
        GameObject seed = Instantiate(SmokeObj,
                                      new Vector2(smokeTrans.position.x + random,
                                                  smokeTrans.position.y),
                                      Quaternion.Euler(new Vector3(0f, 0f, SMOKE_VOLUME - random)));

        SMOKE_LOOP = false;
    }

    public void UnloadSmoke ()
    {
        Destroy(gameObject);
    }
}
