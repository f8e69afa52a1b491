using UnityEngine;

/// <summary>
/// Background walker that moves sideways while its base layer plays a state tagged "walking",
/// reacts to the player's emotes inside an "emote_area" trigger, and returns to its start spot on
/// respawn or when it leaves the screen while wandering.
/// </summary>
public class Populous : MonoBehaviour {

	[HideInInspector] public Animator anim;
	[HideInInspector] public Rigidbody2D rigid;

	[SerializeField] public GameObject ParentOBJ;
	/// <summary>
	/// Without CUSTOM_RESET, Awake moves this transform onto the NPC's scene position, so it must
	/// not be a child that moves with the NPC or the reset spot would drift along with it.
	/// </summary>
	public Transform POSITION; // this npc's original position // where should player be teleported to ... //e.g.; set to a child transform of this obj //used mainly for when object is shifted away from original repsawn position
	/// <summary>
	/// Holds the reset point when CUSTOM_RESET is on, copied once in Awake so later moves of
	/// CUSTOM_POSITION do not change it.
	/// </summary>
	public Vector3 VARIABLE_POS;

	[HideInInspector] public GameObject playerOBJ;
	[HideInInspector] public Player player;
	[HideInInspector] public string animString;
	/// <summary>
	/// Remembers whether the NPC was walking before an emote interrupted it, so StartWalkin knows
	/// whether to resume the walk.
	/// </summary>
	[HideInInspector] bool WAS_WALKING;

	[SerializeField][Header("OVERLAY - if set TRUE, the populous NPC will ignore player's emotes (this is for 3D awareness)")] bool OVERLAY;

	[Header("BEHAVIOURS -  npc populous behaviour")]
	[Header("Is NPC facing left or right? Note that is cannot be updated on the fly")]
	public bool FACING_RIGHT;
	/// <summary>
	/// Facing captured in Awake, before Start can flip the sprite; FaceAwayFromPayer compares
	/// against it.
	/// </summary>
	[HideInInspector] bool FACING_RIGHT_RESPAWN;

	// if val is set to true, this obj will be destroyed on respawn as is, otherwise, it'll be placed where it's transform is set
	[Header("Dont destroy on respawn? FALSE: don't destroy, TRUE: destroy")]
	public bool DESTROY_OBJ;
	[Header("walk speed if walking")]
	public int walk_speed;

	[Header("reset delay - how soon should npc reset?")]
	[HideInInspector] int reset_delay;
	[SerializeField] public int reset_delay_total;
	/// <summary>
	/// random_reset holds whole seconds, 0 to 9, that StartWalkin waits after an emote.
	/// </summary>
	int random, random_2, random_reset;
	bool DO_EMOTE;

	[Header("BEHVIOUR TYPE:TIMID OR COOL")]
	[SerializeField] public string BEHAVIOUR_TYPE; // say wheter this is a timid e.g; randomly changes direction when km walkikng or a cool kid

	[Header("anim state class ref")]
	[SerializeField] public AnimState animState;

	[Header("POPULOUS RESPAWN CUSTOMISE - if ticked, respwn  by custom  transform obj")]
	[SerializeField]public bool CUSTOM_RESET;
	public Transform CUSTOM_POSITION;
	[HideInInspector] public bool CAN_RESET;

	bool DO_ONCE = true; // let the value run only once for the Show Is OFf

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		rigid = GetComponent<Rigidbody2D>();

		// Sprites are assumed to face left by default, so a right-facing NPC is flipped once here
		// by negating scale x.
		if(FACING_RIGHT){
			Debug.Log("NPC TURN AROUND AT START");
			Vector3 npcScale = transform.localScale;
			npcScale.x *=-1;
			transform.localScale = npcScale;
		}
	}

	void Awake(){

		if (CUSTOM_RESET) {
			VARIABLE_POS.x = CUSTOM_POSITION.position.x;
			VARIABLE_POS.y = CUSTOM_POSITION.position.y;
			VARIABLE_POS.z = transform.position.z;

		} else {
			// Writes the NPC's scene position into POSITION rather than reading from it; POSITION
			// must be assigned or this throws.
			POSITION.position = transform.position;

		}

		// Copied before any FlipNPC call so the respawn facing is the one set in the inspector.
		FACING_RIGHT_RESPAWN = FACING_RIGHT;

		playerOBJ = GameObject.FindGameObjectWithTag("player");
		player = playerOBJ.GetComponent<Player>();
	}
	
		
	// Update is called once per frame
	void Update () {


		// Checked every frame for as long as the global flag stays set, so the position is pinned
		// to POSITION until the flag is cleared elsewhere.
		if (GlobalVars.RESPAWN_ENEMIES) {
			if (DESTROY_OBJ) {
				Destroy(ParentOBJ); // DESTROY PARENT OBJ
			} else {
				transform.position = new Vector3(POSITION.position.x, POSITION.position.y, POSITION.position.z);
			}
				
		}

		// if npc is currently playing the molement aniamtion
		if(anim.GetCurrentAnimatorStateInfo(0).IsTag("walking")){
			WAS_WALKING = true;
			// perform respawn velocity by character position
			if(FACING_RIGHT){
				// Velocity is set outright each frame, and y is zeroed, so gravity and other
				// forces have no effect while walking.
				rigid.velocity = new Vector2(walk_speed, 0f);
			}
			// perform respawn velocity by character position
			if(!FACING_RIGHT){
				rigid.velocity = new Vector2(-walk_speed, 0f);
			}
		}else{
			// Any non-walking base state stops the body completely.
			rigid.velocity = new Vector2(0f, 0f);
			if (anim.GetCurrentAnimatorStateInfo(1).IsTag("wonder")) {
				WAS_WALKING = false;
			}
		}



		if (CAN_RESET) {
			// Counts frames, not seconds, so the reset delay depends on frame rate; at 60 fps a
			// reset_delay_total of 180 is about three seconds.
			reset_delay++;
		}
		// wait for a few seconds until other you hit play again before resetting to the checkpoint etc....
		if (reset_delay >= reset_delay_total) {
			DO_ONCE = true;

			if (CUSTOM_RESET) {
				transform.position = new Vector3(VARIABLE_POS.x, VARIABLE_POS.y, VARIABLE_POS.z);
			} else {
				transform.position = new Vector3(POSITION.position.x, POSITION.position.y, POSITION.position.z);
			}

			reset_delay = 0;
			CAN_RESET = false;
		}
	}


	void OnTriggerStay2D(Collider2D other) {
	
		if(other.gameObject.tag == "emote_area"){

			// set to emote only when player is locomoting
			if(anim.GetCurrentAnimatorStateInfo(0).IsTag("walking") || anim.GetCurrentAnimatorStateInfo(0).IsTag("can_do")){
				// dont emote if already performing emote animaton ( This is an OVERLAY METHOD)
				if(anim.GetCurrentAnimatorStateInfo(3).IsTag("not_emoting") && OVERLAY == false){

					// emote resepct
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect")){
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f){

							random_reset = Random.Range(0,10);
							EmoteGood();

						}
					}

					// emote resepct 2
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_2")){
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f){

							random_reset = Random.Range(0,10);
							EmoteGood();

						}
					}

					// emote resepct 3
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_3")){
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f){

							random_reset = Random.Range(0,10);
							EmoteGood();

						}
					}

					// emote resepct 4
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_respect_4")){
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f){

							random_reset = Random.Range(0,10);
							EmoteGood();

						}
					}


					// emote DIS RESEPCT
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect")){
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.4f){

							random_reset = Random.Range(0,10);
							EmoteBad();

						}
					}

					// emote DIS RESEPCT 2
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_2")){
						
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3f){

							random_reset = Random.Range(0,10);
							EmoteBad();

						}
					}

					// emote DIS RESEPCT 3
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_3")){
						
						
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f){

							random_reset = Random.Range(0,10);
							EmoteBad();

						}
					}
					// emote DIS RESEPCT 4
					if(player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("emote_disrespect_4")){
						
						
						// if player animation is nearing the end, quell your curiousity
						if(player.playerAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.2f){
							// This one emote skips the emote animation and only turns to face the
							// player and stops.
							FacePayer();
							anim.Play("NPC_Populous_idle_male",0);
							random_reset = Random.Range(0,10);
							// Invoke takes seconds, so the NPC resumes 0 to 9 seconds later.
							Invoke("StartWalkin",random_reset);
						}
					}
				}

			}

				
		}

	}


	void EmoteGood(){
		// emote good
		anim.SetLayerWeight(3,1f);
		anim.SetLayerWeight(4,1f);
		random = Random.Range(0,8);
		if(random == 0){
			// Values 0 to 3 play only the overlay and keep walking; 4 to 7 also stop, face the
			// player and resume later.
			anim.Play("populous_emote_good_1");
		}

		if(random == 1){
			anim.Play("populous_emote_good_2");
		}

		if(random == 2){
			anim.Play("populous_emote_good_3");
		}

		if(random == 3){
			anim.Play("populous_emote_good_4");
		}
		if(random == 4){
			anim.Play("populous_emote_good_1");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}
			if(random == 5){
			anim.Play("populous_emote_good_2");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}

			if(random == 6){
			anim.Play("populous_emote_good_3");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}

			if(random == 7){
			anim.Play("populous_emote_good_4");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}
	}

	void EmoteBad(){
		// emote bad
		anim.SetLayerWeight(3,1f);
		anim.SetLayerWeight(4,1f);
		random_2 = Random.Range(0,3);
		if(random_2 == 0){
			anim.Play("Populous_emote_bad_1");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}

		if(random_2 == 1){
			anim.Play("Populous_emote_bad_2");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}

		if(random_2 == 2){
			anim.Play("Populous_emote_bad_3");
			anim.Play("NPC_Populous_idle_male",0);
			FacePayer();
			Invoke("StartWalkin",random_reset);
		}
	}

	/// <summary>
	/// Invoked by name, so renaming this method silently breaks every delayed resume.
	/// </summary>
	void StartWalkin(){
		// what does this do: - play this animation after a player emote...performed since the covering single frame animation for walk ..lays on top of our current animation
		if(WAS_WALKING){
			anim.Play("NPC_Populous_walk_male");
		}
		// Runs whether or not the NPC was walking, so an idle NPC also turns back to its respawn
		// facing.
		FaceAwayFromPayer();
	}


	//METHOD: face left or right
	void FlipNPC(){
		// change facing direction
		Vector3 npcScale = transform.localScale;
		npcScale.x *=-1;
		transform.localScale = npcScale;


		// chnage int helper val
		if(FACING_RIGHT){
			FACING_RIGHT = false;
		}else if(!FACING_RIGHT){
			FACING_RIGHT = true;
		}

	}

	void FacePayer(){

		// If populous agent is facing right and player is facuing right...play turn animation
		if(player.facingRight && FACING_RIGHT){

			// No turn while layer 1 is in a "wonder" state.
			if(!anim.GetCurrentAnimatorStateInfo(1).IsTag("wonder")){
				anim.Play("populous_turn");
			}
		}

		if(!player.facingRight && !FACING_RIGHT){
			if(!anim.GetCurrentAnimatorStateInfo(1).IsTag("wonder")){
				anim.Play("populous_turn");
			}
		}
	}

	void FaceAwayFromPayer(){

		// if people agent has changed direction from the time player resetted or respawned...return back to facing away from player
		if(FACING_RIGHT != FACING_RIGHT_RESPAWN){
			anim.Play("populous_turn");
		}
	}


	// METHOD: reset NPC
	void ResetNPC(){

		// Teleports home, clears any pending delayed reset, and hands animation control back to
		// AnimState.
		DO_ONCE = true;

		if (CUSTOM_RESET) {
			transform.position = new Vector3(VARIABLE_POS.x, VARIABLE_POS.y, VARIABLE_POS.z);
		} else {

			transform.position = new Vector3(POSITION.position.x, POSITION.position.y, POSITION.position.z);
		}
			reset_delay = 0;
			CAN_RESET = false;
			animState.DISABLE = false;
			anim.Play("NPC_Populous_empty");
			// Zeroing layers 1 and 2 clears walk variants that PopulousState triggers applied.
			anim.SetLayerWeight(1,0f);
			anim.SetLayerWeight(2,0f);

	}

	public void OnBecameInvisible(){

		// reset ONLY WHEN WANDERIUN
		if(anim.GetCurrentAnimatorStateInfo(1).IsTag("wonder")){
			ResetNPC();
		}
			
	}

}
