using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
/// <summary>
/// Trigger that activates one section and deactivates another when the player area enters, then
/// switches itself off. Only the _01 fields are used.
/// </summary>
public class SectionLoader : MonoBehaviour {

	//LOAD AND UNLOAD PUSH METHOD
	//Game Object to SET STATIC state ON instead of AI instance
	[Header("GAME OBJECT TO ENABLE/DISABLE")]
	[SerializeField]
	private GameObject SECTION_LOAD_01;

	[SerializeField]
	private GameObject SECTION_LOAD_02;


	[SerializeField]
	private GameObject SECTION_LOAD_03;

	//Game Object to SET STATIC state OFF instead of Static instance
	[Header("GAME OBJECT TO DISABLE")]
	[SerializeField]
	private GameObject SECTION_UNLOAD_01;
	
	[SerializeField]
	private GameObject SECTION_UNLOAD_02;

	[SerializeField]
	private GameObject SECTION_UNLOAD_03;

	[Header("THIS GAME OBJECT")]
	[SerializeField]
	private GameObject THIS_OBJECT;

	private bool DO_LOAD;

	private bool LOAD_NEXT;

	void FixedUpdate () {
		// Clears DO_LOAD whenever enemies respawn, so this trigger can load again; nothing here
		// sets it to true.
		if (GlobalVars.RESPAWN_ENEMIES == true) {
			DO_LOAD = false;
		}
	}


	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "player_area" && DO_LOAD == false) {

			SECTION_LOAD_01.SetActive(true);
			SECTION_UNLOAD_01.SetActive(false);
			// Disabling THIS_OBJECT makes the swap happen once, unless the object is switched on
			// again.
			THIS_OBJECT.SetActive (false);

		}

	}
}
