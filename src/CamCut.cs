using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Trigger zone for the follow camera. While the player stays it sets camera z and can retarget and
/// apply its own follow settings. About ten physics steps after the player leaves, these are
/// undone.
/// </summary>
public class CamCut : MonoBehaviour {

	[Header("Camera Setup & Audio setup")]

	[SerializeField]public GameObject cam;
	[SerializeField]public bool ACTIVE;
	private bool ACTIVE_RESPAWN;
	[Header("Should camera terget?")]
	[SerializeField]bool CAM_SHOULD_TARGET; //enables camera to target othe rplayers
	[SerializeField]public string cam_target; //is this camcut effecting the player camera
	[Header("Camera zoom-in/out by hom much? ")]
	[SerializeField]public int CAM_Y_VALUE; //what zoom the camera should be, negative values for zooming out values can zoom in.

	int timer;
	int timer_total;
	private bool DO_COLLSION; //at end if run, resets everything.

	[Header("Cam behaviour - should cam's move speed, centreing, etc, be set?")]
	[SerializeField]public bool SHOULD_CAM_ADJUST; //use CAM BEHAVIOUR settings. the below variables will effect the camera movement of the target camera
	[Header ("Distance in the x axis the player can move before the camera follows.")]
	[SerializeField]public float X_MARGIN; // Distance in the x axis the player can move before the camera follows.
    [Header ("Distance in the y axis the player can move before the camera follows.")]
    [SerializeField]public float Y_MARGIN; // Distance in the y axis the player can move before the camera follows.
    [Header ("How smoothly the camera catches up with it's target movement in the x axis.")]
    [SerializeField]public float X_SMOOTH; // How smoothly the camera catches up with it's target movement in the x axis.
    [Header ("How smoothly the camera catches up with it's target movement in the y axis.")]
    [SerializeField]public float Y_SMOOTH; // How smoothly the camera catches up with it's target movement in the y axis.
	[Header ("The maximum x and y coordinates the camera can have.")]
    [SerializeField]public Vector2 MAX_X_AND_Y; // The maximum x and y coordinates the camera can have.
    [Header ("The minimum x and y coordinates the camera can have.")]
    [SerializeField]public Vector2 MIN_X_AND_Y; // The minimum x and y coordinates the camera can have.

	//values to revert the camera to when leaving the zone or respawning
	[HideInInspector]float X_MARGIN_RESPAWN;
    [HideInInspector]float Y_MARGIN_RESPAWN;
    [HideInInspector]float X_SMOOTH_RESPAWN;
    [HideInInspector]float Y_SMOOTH_RESPAWN;
    [HideInInspector]Vector2 MAX_X_AND_Y_RESPAWN;
    [HideInInspector]Vector2 MIN_X_AND_Y_RESPAWN;

    [Header("Audio BGM Mixing")]

	//this handles the audio mixing, audiomixer is enabled and it fades out, VVV
	[SerializeField]bool FADE_IN_BGM; //bool enbales sends signal to SoundMixer to start fadein
	[SerializeField]bool FADE_OUT_BGM; //bool enables sends signal to SoundMixer to start fadeout
	[SerializeField] bool START_BGM;
	[SerializeField]bool FADE_OUT_AMBIANCE; //bool enables sends signal to SoundMixer to start fadeout
	[SerializeField]bool FADE_IN_AMBIENCE; //bool enables sends signal to SoundMixer to start fadein
	[Header("Which ambience type? -1 = nothing, 1 = underground, 2 = etc")]
	[SerializeField]int AMBIENCE_INDEX;
	//this handles AUDIO TRACKS, audioTrack is enabled and the track is played.
	[Header("Start Music Tracks")]
	[SerializeField]bool TRK_AMBIENCE;
	[SerializeField]bool TRK_DREAMING_CITY;
	[SerializeField]bool TRK_BATTLE_ONE;
	[SerializeField]bool TRK_BOSS_ONE;


	[HideInInspector]GameObject globalAudioOBJ; //global audio used to check for mute state on stage
	[HideInInspector]GlobalAudio globalAudio;

	void Start ()
	{

		// Read in Start, after every Awake, and restored on enemy respawn, so a zone switched off
		// at runtime comes back.
		ACTIVE_RESPAWN = ACTIVE;
		
	}

	void Awake ()
	{
		
		//camera adjust script 
		if (cam != null) //to make sure that information has been entered
		{
			// Snapshot of the camera's follow settings at load. RevertCam restores these, not
			// whatever another zone applied last.
			X_MARGIN_RESPAWN = cam.GetComponent<CamFollowPlayer>().xMargin;
			Y_MARGIN_RESPAWN = cam.GetComponent<CamFollowPlayer>().yMargin;
			X_SMOOTH_RESPAWN = cam.GetComponent<CamFollowPlayer>().xSmooth;
			Y_SMOOTH_RESPAWN = cam.GetComponent<CamFollowPlayer>().ySmooth;
			MAX_X_AND_Y_RESPAWN = cam.GetComponent<CamFollowPlayer>().maxXAndY;
			MIN_X_AND_Y_RESPAWN = cam.GetComponent<CamFollowPlayer>().minXAndY;
		}

		globalAudioOBJ = GameObject.FindGameObjectWithTag("MainCamera");
		globalAudio = globalAudioOBJ.GetComponentInParent<GlobalAudio>();

	}
	
	void Update () 
	{

		// Runs every frame while the flag is set. It puts the camera back to z -8 on the player,
		// restores ACTIVE and drops any pending revert.
		if (GlobalVars.RESPAWN_ENEMIES)
		{
			if (cam != null)
			{
				cam.GetComponent<CamFollowPlayer>().CamReset();
			}
			CamFollowPlayer.ChangeTarget("player");
			ACTIVE = ACTIVE_RESPAWN;
			DO_COLLSION = false;
			RevertCam();
		}


	}

	void FixedUpdate ()
	{

		// timer is refilled to 10 on every stay step, so it only runs down once the player is
		// gone. At a 0.02 s fixed step the revert comes about 0.2 s after leaving.
		if (timer > 0)
		{
			timer--;
		}
		else if (DO_COLLSION == true)
		{
			cam.GetComponent<CamFollowPlayer>().CamReset();
			// The target is only handed back if this zone took it.
			if (CAM_SHOULD_TARGET == true)
			{
				CamFollowPlayer.ChangeTarget("player");
			}
			RevertCam();
			DO_COLLSION = false;
		}

	}

	void OnTriggerStay2D (Collider2D other)
	{

		if (other.gameObject.tag == "player")
		{

			if (ACTIVE == true)
			{

				// CAM_Y_VALUE goes to z, the camera's distance. CamReset uses -8, so -12 sits
				// farther out and -6 closer in.
				cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, CAM_Y_VALUE);
				timer = 10;


				if (CAM_SHOULD_TARGET == true)
				{
					CamFollowPlayer.ChangeTarget(cam_target);
				}


				//CAM BEHAVIOUR SETTINGS PART FROM THE INSPECTOR

				if (SHOULD_CAM_ADJUST == true && cam != null) //to make sure that information has been entered
				{
					cam.GetComponent<CamFollowPlayer>().xMargin = X_MARGIN;
					cam.GetComponent<CamFollowPlayer>().yMargin = Y_MARGIN;
					cam.GetComponent<CamFollowPlayer>().xSmooth = X_SMOOTH;
					cam.GetComponent<CamFollowPlayer>().ySmooth = Y_SMOOTH;
					cam.GetComponent<CamFollowPlayer>().maxXAndY = MAX_X_AND_Y;
					cam.GetComponent<CamFollowPlayer>().minXAndY = MIN_X_AND_Y;
				}

				// Arms the revert that FixedUpdate performs.
				DO_COLLSION = true;

			}

			//SAFETY NET - dont allow siginal to backtrace when die


			if (GlobalVars.DEATH_EVENT == false) 
			{

				// These signals go out on every stay step, whether or not ACTIVE is set, but never
				// during a death event. Ambience fade-in and music fade-out are held back while
				// HOSTILITY is set.
				if (FADE_IN_AMBIENCE == true)
				{
					if (GlobalVars.HOSTILITY == false)
					{
						SoundMixer.FADE_OUT_CHANNEL_04 = false;
					}
				}

				if (FADE_OUT_AMBIANCE == true)
				{
					// Written after the fade-in, so with both boxes ticked the ambience fades out.
					SoundMixer.FADE_OUT_CHANNEL_04 = true;
				}

				if (FADE_IN_BGM == true)
				{
					SoundMixer.FADE_IN_MUSIC_TRACK = true;
				}

				if (FADE_OUT_BGM == true)
				{
					if (GlobalVars.HOSTILITY == false)
					{
						SoundMixer.FADE_OUT_MUSIC_TRACK = true;
					}
				}
			}

		}
	}

	/// <summary>
	/// Track starts fire once per entry, unlike the fades above, which repeat while the player
	/// stays.
	/// </summary>
	void OnTriggerEnter2D (Collider2D otherEnt) //triggered once!
	{
		if (otherEnt.gameObject.tag == "player")
		{

			if (START_BGM == true)
			{
				SoundMixer.START_MUSIC_TRACK = true;
			}

			if (TRK_AMBIENCE == true)
			{
				GlobalVars.STAGE_AREA_MUSIC = AMBIENCE_INDEX;
				SoundMixer.PLAY_TRACK_AMBIENCE_ONE = true;
			}

			if (TRK_DREAMING_CITY == true)
			{
				SoundMixer.PLAY_TRACK_DREAMING_CITY = true;
			}

			if (TRK_BATTLE_ONE == true)
			{
				SoundMixer.PLAY_TRACK_BATTLE_ONE = true;
			}

			if (TRK_BOSS_ONE == true)
			{
				SoundMixer.PLAY_TRACK_BOSS_ONE = true;
			}

		}
	}

	/// <summary>
	/// Restores only the follow settings; callers reset z and the target.
	/// </summary>
	void RevertCam()
	{
		//everything here is handled by the inspector

		if (cam != null) //to make sure that information has been entered
		{
			cam.GetComponent<CamFollowPlayer>().xMargin = X_MARGIN_RESPAWN;
			cam.GetComponent<CamFollowPlayer>().yMargin = Y_MARGIN_RESPAWN;
			cam.GetComponent<CamFollowPlayer>().xSmooth = X_SMOOTH_RESPAWN;
			cam.GetComponent<CamFollowPlayer>().ySmooth = Y_SMOOTH_RESPAWN;
			cam.GetComponent<CamFollowPlayer>().maxXAndY = MAX_X_AND_Y_RESPAWN;
			cam.GetComponent<CamFollowPlayer>().minXAndY = MIN_X_AND_Y_RESPAWN;
		}
	}




}
