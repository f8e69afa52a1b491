using UnityEngine;

/// <summary>
/// Plays an investigation animation, then spends the required inventory item to activate OBJECT_01.
/// </summary>
public class Trigger_Item_use : MonoBehaviour
{
    // variables
	[HideInInspector] private GameObject playerOBJ;
	[HideInInspector] private Player player;

    [HeaderAttribute("OBJECT SETUPS")]
    [HideInInspector] private GameObject camOBJ;
    [HideInInspector] private GlobalAudio globalAudio;

    // trigger off an animation after an item is used in your inventory
    [SerializeField] public GameObject OBJECT_01;

    [Header("PASSIVE ITEM - gets used automatically to trigger cutscene")]
    [SerializeField] private string REQUEST_ITEM_STRING;
    [HideInInspector] private GameObject main_inv_OBJ;

    [Header("PLAYER INVESTIGATION ANIM STATE (ivestigation types only)")]
    [SerializeField] private string PLAYER_STATE;
    [SerializeField] private string PLAYER_STATE_EXIT;

    [Header("White Screen FX")]
    [SerializeField] private GameObject wScreen;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        // player setups
        playerOBJ = GameObject.FindGameObjectWithTag("player");
        player = playerOBJ.GetComponent<Player>();

        // camera setups
        camOBJ = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = camOBJ.GetComponent<GlobalAudio>();

        // inventory setups
        main_inv_OBJ = GameObject.FindGameObjectWithTag("inventory");
    }

    // OnTriggerStay2D is called once per frame for every Collider2D for
    // every MonoBehaviour
    private void OnTriggerStay2D(Collider2D other) {
		if(other.gameObject.tag == "player_feet_area")
		{
			// if not talking
			if (!DialogueBox.DIALOGUE_DISPLAY)
			{
			    // Investigation only starts from an animator state tagged "can_attack", so it
			    // cannot interrupt attacks or other actions.
			    if (player.btn_reject_active)
				{
					// trigger investigation off attack button
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))
					{
						player.playerAnim.Play(PLAYER_STATE);
					}
				}

				// player is investigating already
				if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating"))
				{
					// Waits until the investigation animation is at least half played, so the item
					// is used mid-animation rather than on the first frame.
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.5f)
					{
                        ItemUsed();
					}
				}
			}
		}
	}

	// to bring out only against boss fights
	private void WhiteScreen()
	{
		// Spawns the effect 2 units right of and 2 units above the player, with no rotation.
		Instantiate(wScreen,
		                                  new Vector2(playerOBJ.transform.position.x + 2,
		                                              playerOBJ.transform.position.y + 2),
		                                  Quaternion.Euler(new Vector3(0f, 0f, 0f)));
	}

	private void ItemUsed()
	{
		// Search for slot that contains the unique variable...

		foreach (GameObject slot in main_inv_OBJ.GetComponent<Main_Inventory>().slot_list )
		{
			// Every slot is checked, so a non-matching slot may play the exit animation in the
			// same pass that a matching slot uses the item.
			if(slot.GetComponent<Main_Slot>().item_unique_ID == REQUEST_ITEM_STRING)
			{
				globalAudio.GoodMoveSound();
				WhiteScreen();
                OBJECT_01.SetActive(true);
                // Clearing the slot removes the item, so later stays in the zone find no match.
                main_inv_OBJ.GetComponent<Main_Inventory>().ClearSlot(REQUEST_ITEM_STRING);
			}
			else
			{
				if (!DialogueBox.DIALOGUE_DISPLAY)
				{
                    if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("investigating"))
                    {
                        player.playerAnim.Play(PLAYER_STATE_EXIT);
                    }
				}
            }
        }
    }
}
