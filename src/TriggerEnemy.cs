/*
 * Changes the mind state of up to three assigned enemies the first time the player stays in this
 * trigger. Start snapshots the inspector flags, and Update restores them and re-arms the trigger
 * while GlobalVars.RESPAWN_ENEMIES is set.
 */
using UnityEngine;

public class TriggerEnemy : MonoBehaviour
{
	[Header("ENEMIES USED")]
	[SerializeField] private SentientEnemy enemy_01;
	[SerializeField] private SentientEnemy enemy_02;
    [SerializeField] private SentientEnemy enemy_03;
    [Header("ENEMY MIND STATE")]
    [SerializeField] private bool MIND_STATE_HOSTILE;
    [SerializeField] private bool MIND_STATE_NEUTRAL;
    [SerializeField] private bool MIND_STATE_FRIENDLY;
    // spawn state refs
    private bool SPAWN_STATE_HOSTILE;
    private bool SPAWN_STATE_FRIENDLY;
    private bool SPAWN_STATE_NEUTRAL;
    /// <summary>
    /// Set only by a branch whose flag is true, so with all three flags false the trigger does
    /// nothing and stays armed.
    /// </summary>
    private bool DO_TRIGGER;

    // Start is called before the first frame update
    void Start()
    {
        SPAWN_STATE_HOSTILE = MIND_STATE_HOSTILE;
        SPAWN_STATE_FRIENDLY = MIND_STATE_FRIENDLY;
        SPAWN_STATE_NEUTRAL = MIND_STATE_NEUTRAL;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while the flag is set, not once per respawn.
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            MIND_STATE_HOSTILE = SPAWN_STATE_HOSTILE;
            MIND_STATE_FRIENDLY = SPAWN_STATE_FRIENDLY;
            MIND_STATE_NEUTRAL = SPAWN_STATE_NEUTRAL;
            DO_TRIGGER = false;
        }
    }

    // OnTrigger - start a cutscene
    private void OnTriggerStay2D(Collider2D other)
    {
		if (other.gameObject.tag == "player" && !DO_TRIGGER)
		{
            // The three flag checks are independent ifs, so several can fire in one call: for
            // example, hostile and neutral together alert each enemy and also set its neutral
            // flag.
            if (MIND_STATE_HOSTILE)
            {
                // Unassigned slots are skipped, so one or two enemies are enough.
                if (enemy_01 != null)
                {
                    enemy_01.Alerted();
                }

                if (enemy_02 != null)
                {
                    enemy_02.Alerted();
                }

                if (enemy_03 != null)
                {
                    enemy_03.Alerted();
                }

                DO_TRIGGER = true;
            }
            if (MIND_STATE_FRIENDLY)
            {
                if (enemy_01 != null)
                {
                    // Only ever set to true; the enemy's other mind-state flags are left as they
                    // were.
                    enemy_01.MIND_STATE_FRIENDLY = true;
                }

                if (enemy_02 != null)
                {
                    enemy_02.MIND_STATE_FRIENDLY = true;
                }

                if (enemy_03 != null)
                {
                    enemy_03.MIND_STATE_FRIENDLY = true;
                }

                DO_TRIGGER = true;
            }
            if (MIND_STATE_NEUTRAL)
            {
                if (enemy_01 != null)
                {
                    enemy_01.MIND_STATE_NEUTRAL = true;
                }

                if (enemy_02 != null)
                {
                    enemy_02.MIND_STATE_NEUTRAL = true;
                }

                if (enemy_03 != null)
                {
                    enemy_03.MIND_STATE_NEUTRAL = true;
                }

                DO_TRIGGER = true;

            }
        }
    }
}
