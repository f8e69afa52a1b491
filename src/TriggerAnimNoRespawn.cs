/*
 * Fires a one-shot sequence when the player stays in this trigger: an optional camera retarget
 * with zoom or close-shot flags, then triggerObj is activated and PLAY_ANIM is played on its
 * Animator, then up to three clips play on separate AudioSources. DO_TRIGGER latches after the
 * first firing. FixedUpdate re-arms the trigger whenever GlobalVars.RESPAWN_ENEMIES is set,
 * leaving triggerObj active and its animation where it stopped. References are found by tag in
 * Awake, so the tagged player and main camera must exist when the scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerAnimNoRespawn : MonoBehaviour
{
	/// <summary>
	/// parentObj is overwritten in Awake with every INVESTIGATE-tagged object, so any array set in
	/// the inspector is replaced.
	/// </summary>
	[Header("REFERENCES & SETUPS")]
	[SerializeField] GameObject[] parentObj;
	[HideInInspector] private GameObject playerObj;
	private Player player;
	[HideInInspector] private GameObject camObj;
    private CamFollowPlayer cam;

    [Header("FLAGS & SETUPS")]
    [SerializeField] private bool ACTIVE;
    [SerializeField] private GameObject triggerObj;
    [SerializeField] private string PLAY_ANIM;
    [SerializeField] private bool SHOULD_CAM_ZOOM = false;
    [SerializeField] private bool SHOULD_CAM_CLOSE_SHOT = false;
    /// <summary>
    /// Latch that is true once the sequence has run; only the respawn flag clears it.
    /// </summary>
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
    /// <summary>
    /// LOOP_SOUND applies to every channel that plays, and this class only ever switches looping
    /// on.
    /// </summary>
    [SerializeField] private bool LOOP_SOUND;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
    	// prepare parenobj, grab all investiate tagged objs
    	parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");
		playerObj = GameObject.FindGameObjectWithTag("player");
		player = playerObj.GetComponent<Player>();
		camObj = GameObject.FindGameObjectWithTag("MainCamera");
        cam = camObj.GetComponent<CamFollowPlayer>();
    }

    // FixedUpdate is called at a fixed framerate frame
    private void FixedUpdate()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
        	// Make Available
        	DO_TRIGGER = false;
            // ACTIVE is forced back on, so a trigger disabled in the inspector also becomes live
            // after a respawn.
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
                    // The loop body ignores child, so any non-empty parentObj gives the same
                    // result as one pass, and an empty one skips the camera change.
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

            // Activation comes first because GetComponentInChildren without includeInactive finds
            // nothing on an inactive object.
            triggerObj.SetActive(true);
			if(triggerObj.GetComponentInChildren<Animator>() != null)
			{
				triggerObj.GetComponentInChildren<Animator>().Play(PLAY_ANIM);
			}

            // play sounds
            if(PLAY_SOUND_ONE)
            {
                SoundOnePlay();
            }

            if(PLAY_SOUND_TWO)
            {
                SoundTwoPlay();
            }

            if(PLAY_SOUND_THREE)
            {
                SoundThreePlay();
            }

            DO_TRIGGER = true;
        }
    }

    // camera shake trigger
    private void ShakeCamSoft()
    {
        cam.Shake(1f, 15);
    }

    // camera shake trigger
    private void ShakeCamHard()
    {
        cam.Shake(2f, 18);
    }

    // sound trigger events
    private void SoundOnePlay()
    {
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
