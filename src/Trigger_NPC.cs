/*
 * Fires a one-shot reaction when an object tagged enemy_chaser, not the player, stays in this
 * trigger. It plays PLAY_ANIM on triggerObj's own Animator, can snap triggerObj to this trigger's
 * position, and plays up to three clips on separate AudioSources. DO_TRIGGER latches after firing.
 * FixedUpdate re-arms it while GlobalVars.RESPAWN_ENEMIES is set and can replay
 * RESPAWN_ANIMATION_STATE.
 */
using UnityEngine;

public class Trigger_NPC : MonoBehaviour
{
	[Header("FLAGS & SETUPS")]
    [SerializeField] public bool ACTIVE;
	/// <summary>
	/// triggerObj is never activated here, and its Animator is looked up with GetComponent, so the
	/// Animator must sit on triggerObj itself and not on a child.
	/// </summary>
	[SerializeField] private GameObject triggerObj;

    [Header("Object 01 - animation")]
    [SerializeField] private string PLAY_ANIM;
    [HideInInspector] private bool DO_TRIGGER;

    [Header("RESET TRIGGERED OBJECTS' ANIMATION TO DEFAULT")]
    [SerializeField] private bool RESPAWN_GAME_OBJECT_ANIMATION;
    [Header("Object 01 - respawn anim")]
    [SerializeField] private string RESPAWN_ANIMATION_STATE;

    [Header("RE-COORDINATE OBJECT TO TARGET OBJECT")]
    [Header("Object 01 position")]
    [SerializeField] private bool MOVE_GAME_OBJECT_HERE;

    [Header("Sounds & BGM")]
    [SerializeField] public AudioSource Channel_00;
    [SerializeField] public AudioSource Channel_01;
    [SerializeField] public AudioSource Channel_02;
    [SerializeField] private AudioClip PLAY_SOUND_01;
    [SerializeField] private AudioClip PLAY_SOUND_02;
    [SerializeField] private AudioClip PLAY_SOUND_03;

    [SerializeField] private bool PLAY_SOUND_ONE;
    [SerializeField] private bool PLAY_SOUND_TWO;
    [SerializeField] private bool PLAY_SOUND_THREE;
    [SerializeField] private bool LOOP_SOUND;

    // FixedUpdate is called at a fixed framerate frame
    private void FixedUpdate()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
        	// Re-animate object - playing it's respawn anim.
        	if(RESPAWN_GAME_OBJECT_ANIMATION && triggerObj.GetComponent<Animator>() != null)
        	{
				triggerObj.GetComponent<Animator>().Play(RESPAWN_ANIMATION_STATE);
        	}
            // Make Available
            DO_TRIGGER = false;
            // ACTIVE is forced back on, so the trigger becomes live after a respawn even if it was
            // disabled in the inspector.
            ACTIVE = true;
        }
    }

    // OnTrigger - start a cutscene
    private void OnTriggerStay2D(Collider2D other)
    {
		if (ACTIVE && other.gameObject.tag == "enemy_chaser" && !DO_TRIGGER)
		{
			if(triggerObj.GetComponent<Animator>() != null)
			{
				triggerObj.GetComponent<Animator>().Play(PLAY_ANIM);
				// if told to move npc to this position
				if(MOVE_GAME_OBJECT_HERE)
				{
					// The move uses this trigger's world position and happens only when an
					// Animator was found.
					triggerObj.transform.position = transform.position;
				}
			}

            // play sounds
            if (PLAY_SOUND_ONE)
            {
                SoundOnePlay();
            }

            if (PLAY_SOUND_TWO)
            {
                SoundTwoPlay();
            }

            if (PLAY_SOUND_THREE)
            {
                SoundThreePlay();
            }

            DO_TRIGGER = true;
        }

    }

    // sound trigger events
    private void SoundOnePlay()
    {
        // Each sound method assigns its clip, starts it, then sets looping if LOOP_SOUND is on; no
        // path sets loop back to false.
        Channel_00.clip = PLAY_SOUND_01;
        Channel_00.Play();
        if (LOOP_SOUND)
        {
            Channel_00.loop = true;
        }
    }

    // sound trigger events
    private void SoundTwoPlay()
    {
        Channel_01.clip = PLAY_SOUND_02;
        Channel_01.Play();
        if (LOOP_SOUND)
        {
            Channel_01.loop = true;
        }
    }

    // sound trigger events
    private void SoundThreePlay()
    {
        Channel_02.clip = PLAY_SOUND_03;
        Channel_02.Play();
        if (LOOP_SOUND)
        {
            Channel_02.loop = true;
        }
    }
}
