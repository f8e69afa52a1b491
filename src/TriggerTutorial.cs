using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows a tutorial hint once per stay, optionally timed out and with camera moves; it is
/// suppressed during hostility.
/// </summary>
public class TriggerTutorial : MonoBehaviour
{
	[Header("REFERENCES & SETUPS")]
	[SerializeField] GameObject[] parentObj;
	[SerializeField] public TextAsset text_asset;

	[HideInInspector] private GameObject dialogueObj;
	[HideInInspector] private GameObject playerObj;
	private Player player;
    
    [Header("FLAGS & SETUPS")]
    [Header("should tutorial trigger?")]
    [SerializeField] public bool ACTIVE;
    [Header("should tutorial  go away after certain time? True: Yes, false: NO ")]
    [SerializeField] public bool PERPETUAL;
    [HideInInspector] private bool OPEN_DIALOGUE;
    [SerializeField] private string DIALOGUE_STRINGS;
    [SerializeField] private bool SHOULD_CAM_ZOOM = false;
    [SerializeField] private bool SHOULD_CAM_CLOSE_SHOT = false;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
    	// prepare parenobj, grab all investiate tagged objs
    	parentObj = GameObject.FindGameObjectsWithTag("INVESTIGATE");
		dialogueObj = GameObject.FindGameObjectWithTag("tutorial");
		playerObj = GameObject.FindGameObjectWithTag("player");
		player = playerObj.GetComponent<Player>();
    }

    // FixedUpdate is called at a fixed framerate frame
    private void FixedUpdate()
    {
        if(GlobalVars.RESPAWN_ENEMIES)
        {
        	// Make Available
        	OPEN_DIALOGUE = false;
            ACTIVE = true;
        }
    }

    // OnTrigger - start a cutscene
    private void OnTriggerStay2D(Collider2D other)
    {
        // No hint opens while GlobalVars.HOSTILITY is set.
        if (ACTIVE && !GlobalVars.HOSTILITY)
        {
            if (other.gameObject.tag == "player_area" && !OPEN_DIALOGUE)
            {

                dialogueObj.GetComponent<TutorialBox>().text_invest = text_asset;
                // open dialogue box
                dialogueObj.GetComponent<TutorialBox>().DisplayDialogue(DIALOGUE_STRINGS);

                if (!PERPETUAL)
                {
                    // Non-perpetual hints close after 12 seconds and also disable the zone until
                    // respawn.
                    Invoke("ClearTutorial", 12f);

                }

                if(SHOULD_CAM_ZOOM)
                {
		            // trigger camera pan to other
		            foreach(GameObject child in parentObj)
		            {
				        CamFollowPlayer.ChangeTarget(player.tag);   
			            CamFollowPlayer.DO_CAM_ZOOM_ITEM = true;
		            }
                }
			
                if(SHOULD_CAM_CLOSE_SHOT)
                {
		            // trigger camera pan to other
		            foreach(GameObject child in parentObj)
		            {
				        CamFollowPlayer.ChangeTarget(player.tag);   
			            CamFollowPlayer.DO_CAM_CLOSE_SHOT = true;
		            }
                }

                OPEN_DIALOGUE = true;
            }

        }
    }

    // stop looking at the items once the player leaves the zone
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "player_area" && OPEN_DIALOGUE)
        {
            ResetInvestigation();
        }
    }

    // called at close
    private void ResetInvestigation()
    {
        OPEN_DIALOGUE = false;
    }

    // called at close
    public void ClearTutorial()
    {
        dialogueObj.GetComponent<TutorialBox>().HideDialogue();
        OPEN_DIALOGUE = false;
        // Keeps a timed-out hint from reopening until respawn sets ACTIVE again.
        ACTIVE = false;
    }
}
