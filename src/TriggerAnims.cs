/*
 * Fires a one-shot sequence when the player stays in this trigger: an optional camera retarget,
 * then triggerObj is activated and PLAY_ANIM is played on its first child Animator. It can also
 * schedule a delayed move of objectToMove and play up to three clips on separate AudioSources.
 * DO_TRIGGER latches after firing. While GlobalVars.RESPAWN_ENEMIES is set, FixedUpdate resets
 * this piece on each physics step: it hides triggerObj unless DONT_RESPAWN_GAME_OBJECT is set,
 * optionally plays RESPAWN_ANIMATION_STATE, and re-arms the trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerAnims : MonoBehaviour
{
	[Header("REFERENCES & SETUPS")]
	[SerializeField] GameObject[] parentObj;
	[HideInInspector] private GameObject playerObj;
	private Player player;
    [Header("FLAGS & SETUPS")]
    [SerializeField] public bool ACTIVE;
	[SerializeField] private GameObject triggerObj;
    [SerializeField] private string PLAY_ANIM;

    [Header("SHOULD ANIMATED MANIN GAME OBJECT RESPAWN?")]
    [SerializeField] private bool DONT_RESPAWN_GAME_OBJECT;

    [Header("RESET TRIGGERED OBJECT'S ANIMATION TO DEFAULT")]
    [SerializeField] private bool RESPAWN_GAME_OBJECT_ANIMATION;
    /// <summary>
    /// Only used when RESPAWN_GAME_OBJECT_ANIMATION is set.
    /// </summary>
    [SerializeField] private string RESPAWN_ANIMATION_STATE;

    [Header("RE-COORDINATE OBJECT TO TARGET OBJECT")]
    [SerializeField] private bool MOVE_GAME_OBJECT_HERE;
    /// <summary>
    /// move_here is the destination and objectToMove is the object placed there; only move_here is
    /// checked for null before the move is scheduled.
    /// </summary>
    [SerializeField] private GameObject move_here;
    [SerializeField] private GameObject objectToMove;

    [SerializeField] private bool SHOULD_CAM_ZOOM = false;
    [SerializeField] private bool SHOULD_CAM_CLOSE_SHOT = false;
    [HideInInspector] private bool DO_TRIGGER;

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

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
    	// prepare parenobj, grab all investiate tagged objs
    	parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");
		playerObj = GameObject.FindGameObjectWithTag("player");
		player = playerObj.GetComponent<Player>();
    }

    // FixedUpdate is called at a fixed framerate frame
    private void FixedUpdate()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
        	// Re-animate object - playing it's respawn anim.
        	if(!DONT_RESPAWN_GAME_OBJECT)
        	{
        	    triggerObj.SetActive(false);
            }
        	if(RESPAWN_GAME_OBJECT_ANIMATION)
        	{
				// includeInactive is true because triggerObj may have just been deactivated above;
				// without it the lookup would return null here.
				triggerObj.GetComponentInChildren<Animator>(true).Play(RESPAWN_ANIMATION_STATE);
        	}
        	// Make Available
        	DO_TRIGGER = false;
            // ACTIVE is forced back on, so a trigger switched off in the inspector also becomes
            // live after a respawn.
            ACTIVE = true;
        }
    }

    // OnTrigger - start a cutscene
    private void OnTriggerStay2D(Collider2D other)
    {
        if (ACTIVE && other.gameObject.tag == "player" && !DO_TRIGGER)
		{
            if (SHOULD_CAM_ZOOM)
            {
                // trigger camera pan to other
                foreach (GameObject child in parentObj)
                {
                    CamFollowPlayer.ChangeTarget(player.tag);   
                    CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
                }
            }
			
            if (SHOULD_CAM_CLOSE_SHOT)
            {
                // trigger camera pan to other
                foreach (GameObject child in parentObj)
                {
                    CamFollowPlayer.ChangeTarget(player.tag);   
                    CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
                }
            }

            // Activation must come before the lookup below, which skips inactive objects.
            triggerObj.SetActive(true);
			if(triggerObj.GetComponentInChildren<Animator>() != null)
			{
				triggerObj.GetComponentInChildren<Animator>().Play(PLAY_ANIM);

                // if told to move npc to this position
                if(MOVE_GAME_OBJECT_HERE && move_here != null)
                {
                    // Invoke finds the method by its name string, so renaming ObjectToMove breaks
                    // the move without a compile error; the move runs one second later and is only
                    // scheduled when an Animator was found.
                    Invoke("ObjectToMove", 1.0f);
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

    // object to move trigger
    private void ObjectToMove()
    {
        // Copies the world position only; rotation and parent are left as they are.
        objectToMove.transform.position = move_here.transform.position;
    }

    // sound trigger events
    private void SoundOnePlay()
    {
        // Assigns and starts the clip, then turns looping on if LOOP_SOUND is set; nothing here
        // turns looping back off.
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
