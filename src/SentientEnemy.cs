/*
 * Runs one 2D enemy. Each frame it reads the Animator's current base-layer state and sets
 * Rigidbody2D velocity to match, advances frame-count timers, and switches between the mind states
 * (neutral, hostile, friendly, enemy-vs-enemy, interface) that other scripts change through its
 * public methods. Awake finds the player, the camera's GlobalAudio and the CAM_PIT collider by
 * tag. Start caches this object's components and snapshots the starting values that respawn()
 * restores while GlobalVars.RESPAWN_ENEMIES is set. FixedUpdate runs the take-down, mind-bond,
 * AI-delay and cooldown counters and the knockout check. Update handles patrol, per-state
 * movement, hurt pushback, mind-bond intrusion and placing the player during take-downs, and the
 * rest talks to the player through static GlobalVars flags.
 */
using System;
using UnityEngine;

public class SentientEnemy : MonoBehaviour {

	[HideInInspector]
	public Rigidbody2D enemyRB;
	[HideInInspector]
	public Transform enemyTran;
	[HideInInspector]
	public Animator enemyAnim;
	[HideInInspector]
	public Material enemyMat;

	/// <summary>
	/// Horizontal and vertical speeds shared by the hoist, jump and attack_air states. For example,
	/// a left-facing hoist past 70% of its clip moves at (-4, 6).
	/// </summary>
	private int hoist_X = 4;
	private int hoist_Y = 6;

	/// <summary>
	/// Vertical speed used by grab_a_hold once its clip is past the halfway point.
	/// </summary>
	private int climb_up_Y = 12;

	/// <summary>
	/// Nothing in this class assigns this, so it stays 0 and hurt pushback sets the vertical
	/// velocity to 0.
	/// </summary>
	private int ENEMY_UPTHRUST;
	/// <summary>
	/// Horizontal pushback speed for minor hurt. Medium hurt doubles it to 6.
	/// </summary>
	private int ENEMY_PUSH_BACK = 3;
	/// <summary>
	/// Horizontal speed for the first 60% of the evade and on_ground_evade clips.
	/// </summary>
	private int ENEMY_DODGE_SPEED = 12;

	[HideInInspector]
	private GameObject camOBJ;



	[Header("Enemy Debug/behaviours")]
	public int fall_timer;
	public int fall_timer_total = 5;
	/// <summary>
	/// Counts Update frames while the player holds mind_bond_loop. At GlobalVars.MIND_BOND_INTRUDE
	/// it sets ENEMY_IN_MIND_BOND.
	/// </summary>
	public int mind_intrude_timer;
	/// <summary>
	/// Counts FixedUpdate steps in any state tagged cover. At cover_timer_total (4) it plays
	/// cover_type_desk_out.
	/// </summary>
	public int cover_timer;
	private int cover_timer_total = 4;
	private bool ENEMY_CAN_TAKE_DOWN = true;
	private int random_number;
	private int random_attack_number;

	/// <summary>
	/// Snapshots taken in Start and written back by respawn().
	/// </summary>
	private bool MIND_STATE_NEUTRAL_RESPAWN;
	private bool MIND_STATE_HOSTILE_RESPAWN;
	private bool MIND_STATE_FRIENDLY_RESPAWN;
	private bool MIND_STATE_ENEMY_VS_ENEMY_RESPAWN;

	private int EVADE_RATE_RESPAWN;
	private int ATTACK_RATE_RESPAWN;
	private int TRUST_RATE_RESPAWN;
	private string TEAM_RESPAWN;

	private bool MIND_FREQUENCY;

	/// <summary>
	/// Counts Update frames while ENEMY_PATROL_PAUSE is set. At 80 it clears the pause.
	/// </summary>
	private int enemy_pause_timer;
	/// <summary>
	/// Set by the take-down methods. Each flag makes Update pin the player beside or above this
	/// enemy and makes FixedUpdate count toward its release.
	/// </summary>
	private bool ENEMY_TAKE_DOWN;
    private bool ENEMY_TAKE_DOWN_AIR;
	private int take_down_timer;
    private int take_down_timer_air;

	/// <summary>
	/// Counted in FixedUpdate steps. At Unity's default fixed step of 0.02 s, 170 steps is about
	/// 3.4 s and 150 steps is 3 s.
	/// </summary>
	private int take_down_timer_total = 170;
	private int take_down_air_timer_total = 150;

	/// <summary>
	/// Set from enemy_health_total in Start and respawn. The hurt methods subtract only while it is
	/// above 0, so one hit can take it below 0, for example 5 - 10 = -5. FixedUpdate acts on any
	/// value of 0 or less.
	/// </summary>
	public int enemy_health;

	/// <summary>
	/// Set by EnemyTakeDownOne. While true, Update keeps the player in the death pose in front of
	/// this enemy.
	/// </summary>
	private bool PLAYER_TAKE_DOWN;

	private int ENEMY_BACK_PEDDLE_SLOW = 1;

	/// <summary>
	/// Position captured in Start and restored by respawn().
	/// </summary>
	private Vector2 enemy_respawn_pos;
	/// <summary>
	/// Becomes true once the intrusion counter reaches its limit. MindInterface and PlayerRejected
	/// act only while it is true.
	/// </summary>
	public bool ENEMY_IN_MIND_BOND;

	[Header("Enemy set up")]
	private int attack_timer;
	/// <summary>
	/// Attacks start only when this is 0. Each attack loads it with ATTACK_RATE or a fixed count,
	/// and FixedUpdate decrements it and sets any value of 0 or less to 0.
	/// </summary>
	private int ATTACK_COOL_OFF;
	[SerializeField]
	public bool ENEMY_CAN_HOIST;
	[SerializeField]
	public bool ENEMY_CAN_TAKE_COVER;

	[SerializeField]
	public bool START_ENEMY_FACING_LEFT = true;
	[SerializeField]
	public bool facingLeft = true;
	private bool facingLeftRespawn;

	[SerializeField]
	public string TEAM = "B";

	[SerializeField]
	public GameObject bloodParticle;
	public GameObject bloodSplatterParticle;
	public GameObject bloodSplatterParticleSplurt;

	[SerializeField]
	private GameObject mistPreFab;
	[SerializeField]
	private GameObject soulPreFab;
	[SerializeField]
	private GameObject explodePreFab;

	[SerializeField]
	public Transform Bulletpos;

	[HideInInspector]
	public Transform playerTarget;

	[HideInInspector]
	public int KNOCK_BACK;
	[SerializeField]
	public EnemyRun enemy_run;
	[SerializeField]
	public int enemy_health_total;
	[SerializeField]
	public Collider2D attack_1;
	[SerializeField]
	public bool ENEMY_DEAD;
	[SerializeField]
	public bool ENEMY_KO;
	[SerializeField]
	public int walk_speed;
	[SerializeField]
	public int stalk_speed;
	[SerializeField]
	public int backPeddle_speed;
	/// <summary>
	/// Loaded into ATTACK_COOL_OFF by most attacks, so a smaller value means less time between
	/// attacks. The annoyance and disrespect methods subtract from it.
	/// </summary>
	[SerializeField]
	public int ATTACK_RATE;
	/// <summary>
	/// Copied into evade_rate_timer on every frame spent in an evade state.
	/// </summary>
	[SerializeField]
	public int EVADE_RATE;
	/// <summary>
	/// Trust value. Respect and StopAttack raise it by 10 to 50, and hurts, annoyance, disrespect
	/// and Nightmare lower it. Past 80, a hostile enemy with IS_EVIL 1 or 2 is turned friendly by
	/// RespectToEnemy.
	/// </summary>
	[SerializeField]
	public int TRUST_RATE;
	/// <summary>
	/// Counted down by FixedUpdate and held at EVADE_RATE while an evade clip plays, so the
	/// countdown starts once the evade ends.
	/// </summary>
	[SerializeField]
	public int evade_rate_timer;
	[SerializeField]
	private GameObject projectilePreFab;
	[SerializeField]
	private GameObject KOPreFab;

	[HideInInspector]
	private GameObject globalAudioObj;
	private  GlobalAudio globalAudio;

	[SerializeField]
	private Emote_indicator emoteIndicator;

	[SerializeField]
	private Animator soulAnim;

	[SerializeField]
	private GameObject soulProbedDadta;

	public bool MIND_STATE_NEUTRAL;
	public bool MIND_STATE_HOSTILE;
	public bool MIND_STATE_ENEMY_VS_ENEMY;
	public bool MIND_STATE_FRIENDLY;
	public bool MIND_STATE_INTERFACE;
	/// <summary>
	/// Set when a mind-bond effect lands. While any of the four is set, FixedUpdate holds the
	/// player in mind_bond_loop and runs start_friendly up to 400.
	/// </summary>
	private bool MIND_SEDUCED;
	private bool MIND_PROBED;
	private bool MIND_NIGHTMARE;
	private bool MIND_CAGE;
	/// <summary>
	/// FixedUpdate step counter for an active mind-bond effect. It shows the probe screen at
	/// exactly 100 and ends the bond at 400.
	/// </summary>
	private int start_friendly;
	[SerializeField]
	public int MIND_RESISTANCE;
	[SerializeField]
	public int IS_EVIL;

	[Header("Mind state AI")]
	public int ENEMY_TRY_SOMETHING_NEW;
	public int ENEMY_TRY_SOMETHING_NEW_TOTAL = 10;
	/// <summary>
	/// While set, the enemy stops stalking until ai_delay_timer reaches ai_delay_timer_total.
	/// </summary>
	public bool FRIENDLY_WAIT;
	public int ai_delay_timer;
	public int ai_delay_timer_2;
	public int ai_delay_timer_total = 70;
	/// <summary>
	/// Together these run a friendly or enemy-vs-enemy attack spell that FixedUpdate ends after 300
	/// steps of ai_delay_timer.
	/// </summary>
	public bool FRIENDLY_ATTACK;
	public bool DO_SPOT_ENEMY_ONCE;
	private int ATEMPT;
	public bool FRIENDLY_HELP;
	public bool FRIENDLY_WAIT_HERE;
	/// <summary>
	/// While set, the enemy stops stalking until ai_delay_timer_2 reaches ai_delay_timer_total.
	/// </summary>
	public bool ENEMY_RESTRICTED;
	public bool BEEN_PROBED;

		[Header("Other set-ups")]
	[SerializeField]
	public int ENEMY_PATROL_TIMER;
	public int ENEMY_PATROL_TOTAL;
	public bool ENEMY_PATROL_PAUSE;

	[Header("ALERTED_ENEMY - sets the enemy to be alerted to player")]
	[SerializeField]
	public bool ALERTED_ENEMY;
	[HideInInspector]
	public bool ALERTED_ENEMY_RESPAWN;

	public int ENEMY_FEET_SOUND;

	[HideInInspector]
	private GameObject playerObj;
	[HideInInspector]
	public Player playerClass;
	/// <summary>
	/// This enemy's own collider, cached in Start for the IgnoreCollision calls.
	/// </summary>
	private Collider2D ThisIgnorePlayer;
	[HideInInspector]
	public Collider2D playerCollider;
	[SerializeField]
	public EnemyAudio enemyAudio;
	[HideInInspector]
	public PlayerAudio playerAudio;

	[SerializeField]
	public SentientEnemy enemyClass;

	[HideInInspector]
	private GameObject camBoundPitObj;

	[HideInInspector]
	public Collider2D camBoundPit;

	[SerializeField]
	public Collider2D otherEnemyCollider;

	/// <summary>
	/// Finds shared scene objects by tag. FindGameObjectWithTag returns null when no object has the
	/// tag, so a scene without MainCamera, player or CAM_PIT tags throws here. Awake runs before
	/// any Start, so these references are ready when Start and the update loops use them.
	/// </summary>
	private void Awake() {
		globalAudioObj = GameObject.FindGameObjectWithTag("MainCamera");
		globalAudio = globalAudioObj.GetComponentInParent<GlobalAudio>();
		playerObj = GameObject.FindGameObjectWithTag("player");
		playerClass = playerObj.GetComponent<Player>();
		playerCollider = playerObj.GetComponent<Collider2D>();
		playerAudio = playerObj.GetComponent<PlayerAudio>();
		playerTarget = playerObj.GetComponent<Player>().playTransForm;
		camBoundPitObj = GameObject.FindGameObjectWithTag("CAM_PIT");
		camBoundPit = camBoundPitObj.GetComponent<Collider2D>();
    }
	// Use this for initialization
	void Start () {
		// The probe panel stays hidden until a probe reaches its 100th step.
		soulProbedDadta.SetActive(false);
		enemyRB = GetComponent<Rigidbody2D>();
		enemyTran = GetComponent<Transform>();
		enemyAnim = GetComponent<Animator>();
		enemyMat = GetComponent<MeshRenderer>().material;
		enemy_health = enemy_health_total;
		ALERTED_ENEMY_RESPAWN = ALERTED_ENEMY;
        // FlipEnemy both mirrors the scale and toggles facingLeft, so a right-starting enemy
        // records false here.
        if (START_ENEMY_FACING_LEFT == true) {
            facingLeftRespawn = facingLeft;
        } else if (START_ENEMY_FACING_LEFT == false) {
            FlipEnemy();
            facingLeftRespawn = facingLeft;
        }
        ENEMY_DEAD = false;
		// The respawn position is this first position.
		enemy_respawn_pos = enemyTran.position;
		facingLeft = facingLeftRespawn;

		//set-ups for enemy respawm! Have to do all 4 for respawn of  enemy
		MIND_STATE_NEUTRAL_RESPAWN = MIND_STATE_NEUTRAL;
		MIND_STATE_HOSTILE_RESPAWN = MIND_STATE_HOSTILE;
		MIND_STATE_FRIENDLY_RESPAWN = MIND_STATE_FRIENDLY;
		MIND_STATE_ENEMY_VS_ENEMY_RESPAWN = MIND_STATE_ENEMY_VS_ENEMY;

		EVADE_RATE_RESPAWN = EVADE_RATE;
		ATTACK_RATE_RESPAWN = ATTACK_RATE;
		TRUST_RATE_RESPAWN = TRUST_RATE;

		TEAM_RESPAWN = TEAM;

		// Used as this enemy's side of every IgnoreCollision call.
		ThisIgnorePlayer = GetComponent<Collider2D>();
	}

	/// <summary>
	/// Physics-rate loop. Every counter here advances once per fixed step, so the totals are step
	/// counts, not seconds.
	/// </summary>
	void FixedUpdate() {

		// Re-applied every step so the enemy passes through the player, the camera pit collider
		// and the last enemy it touched.
		Physics2D.IgnoreCollision(ThisIgnorePlayer, playerCollider);
		Physics2D.IgnoreCollision(ThisIgnorePlayer, camBoundPit);

		if (otherEnemyCollider != null) {
			Physics2D.IgnoreCollision(ThisIgnorePlayer, otherEnemyCollider);
		}

        // Runs a full reset on every step while the global flag stays set. The flag is not cleared
        // in this class.
        if (GlobalVars.RESPAWN_ENEMIES == true) {
            respawn();
        }


		// A hard pause freezes every counter and state change below.
		if (GlobalVars.PAUSE_HARD == false) {
			// When the ground take-down runs its 170 steps, the player is returned to idle and
			// both take-down flags are cleared, which ends Update's pinning.
			if (ENEMY_TAKE_DOWN == true) {
				take_down_timer++;
				if (take_down_timer >= take_down_timer_total) {
					playerCollider.GetComponent<Player>().playerAnim.Play("idle");
					take_down_timer = 0;
					ENEMY_TAKE_DOWN = false;
					ENEMY_TAKE_DOWN_AIR = false;
				}
			}
			// Air variant. After 150 steps the player goes to fall instead of idle.
			if (ENEMY_TAKE_DOWN_AIR == true) {
				take_down_timer_air++;
				if (take_down_timer_air >= take_down_air_timer_total) {
					playerCollider.GetComponent<Player>().playerAnim.Play("fall");
					take_down_timer_air = 0;
					ENEMY_TAKE_DOWN_AIR = false;
					ENEMY_TAKE_DOWN = false;
				}
			}

			if (ALERTED_ENEMY == true) {
				Alerted();
				ALERTED_ENEMY = false;
			}

			// The hurt methods set PAUSE_SOFT, so a hit-pause also stops the enemy from counting
			// toward a fall.
			if (GlobalVars.PAUSE_SOFT == false) {
				fall_timer++;
			}

			// While any mind effect is active, the player is held in the bond loop and the button
			// timer stays at 0, so input does not advance.
			if (MIND_SEDUCED || MIND_PROBED || MIND_NIGHTMARE || MIND_CAGE) {
				playerClass.playerAnim.Play("mind_bond_loop");
				GlobalVars.btn_timer = 0;
				start_friendly++;
				// At 400 steps the bond ends: the camera goes back to the player, every confirm
				// flag clears and the four effect flags reset, which stops this block.
				if (start_friendly >= 400) {
					playerClass.playerAnim.Play("mind_bond_exit");
					CamFollowPlayer.ChangeTarget("player");
					GlobalVars.MIND_BOND_ACTIVE = 0;
					GlobalVars.MIND_BOND_SEDUCE_CONFIRM = false;
					GlobalVars.MIND_BOND_RROBE_CONFIRM = false;
					GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM = false;
					GlobalVars.MIND_BOND_CAGE_CONFIRM = false;

					start_friendly = 0;
					MIND_PROBED = false;
					MIND_SEDUCED = false;
					MIND_NIGHTMARE = false;
					MIND_CAGE = false;
				}
				// This holds only on the one step where start_friendly equals 100, because the
				// second test then always holds, so the screen and soul animation start once per
				// bond. For example, IS_EVIL 0 or 1 plays soul_friendly, 2 plays soul_neutral and
				// 5 plays soul_hostile.
				if (start_friendly == 100 && start_friendly < (99+4)) {
					GlobalVars.FORCE_M_BOND_SCREEN_VANISH = true;
					if (MIND_PROBED == true) {
						GridScreen.DO_SCREEN = true;
						soulProbedDadta.SetActive(true);
						if (IS_EVIL <= 1) {
							soulAnim.Play("soul_friendly", -1, 0);
						}

						if (IS_EVIL == 2) {
							soulAnim.Play("soul_neutral", -1, 0);
						}

						if (IS_EVIL >= 3) {
							soulAnim.Play("soul_hostile", -1, 0);
						}
					}
				}
			}

			// Hides the probe panel on every step the grid screen is off, including right after
			// the bond ends.
			if (GridScreen.DO_SCREEN == false) {
				soulProbedDadta.SetActive(false);
			}

			// ai_delay_timer is shared with the attack spell below and with EnemyUseDevice, so
			// both waits can advance it and each resets it to 0.
			if (FRIENDLY_WAIT == true && ENEMY_DEAD == false && ENEMY_KO == false) {
				enemyAnim.SetBool ("do_stalk", false);
				ai_delay_timer++;
				if (ai_delay_timer >= ai_delay_timer_total) {
					ai_delay_timer = 0;
					FRIENDLY_WAIT = false;
				}
			}

			// && binds tighter than ||, so this runs while FRIENDLY_ATTACK is set and either
			// DO_SPOT_ENEMY_ONCE or FRIENDLY_WAIT is false. After 300 steps both attack flags and
			// the enemy-vs-enemy state clear.
			if (FRIENDLY_ATTACK == true && DO_SPOT_ENEMY_ONCE == true && FRIENDLY_WAIT == false || FRIENDLY_ATTACK == true && DO_SPOT_ENEMY_ONCE == false) {
				ai_delay_timer++;
				if (ai_delay_timer >= 300) {
					DO_SPOT_ENEMY_ONCE = false;
					MIND_STATE_ENEMY_VS_ENEMY = false;
					ai_delay_timer = 0;
					FRIENDLY_ATTACK = false;
				}
			}

			// Separate counter, so a restriction wait does not disturb the friendly timers.
			if (ENEMY_RESTRICTED == true && ENEMY_DEAD == false && ENEMY_KO == false) {
				enemyAnim.SetBool ("do_stalk", false);
				ai_delay_timer_2++;
				if (ai_delay_timer_2 >= ai_delay_timer_total) {
					ai_delay_timer_2 = 0;
					ENEMY_RESTRICTED = false;
				}
			}

			// Hoist first rises straight up at hoist_Y for 30% to 70% of the clip, then moves
			// forward and up. Staying in the clip keeps fall_timer at 0.
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist")) {
				fall_timer = 0;
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3 && enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.7) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2(0, hoist_Y);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2(0, hoist_Y);
					}
				} else if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.7) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2(-hoist_X, hoist_Y);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2(hoist_X, hoist_Y);
					}
				}
			}
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("jump")) {
				fall_timer = 0;
				// Jump moves forward and up for 30% to 70% of the clip and stops at 80% to 90%.
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3 && enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.7) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2(-hoist_X, hoist_Y);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2(hoist_X, hoist_Y);
					}
				}
				else if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.8 && enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.9) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2(0, 0);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2(0, 0);
					}
				}
			}
			// After half the clip the enemy climbs forward and up, for example (-4, 12) when
			// facing left.
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("grab_a_hold")) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.5) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2(-hoist_X, climb_up_Y);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2(hoist_X, climb_up_Y);
					}
				}
			}
			// A cover-tagged state lasts only cover_timer_total steps before the exit clip is
			// forced.
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover")) {
				cover_timer++;
				if (cover_timer >= cover_timer_total) {
					enemyAnim.Play ("cover_type_desk_out");
					cover_timer = 0;
				}
			}


			// Counters only count down, so any value from 1 upward drains to 0 one step at a time.
			if (attack_timer > 0) {
				attack_timer--;
			}
			if (ATTACK_COOL_OFF > 0) {
				ATTACK_COOL_OFF--;
			} else  {
				ATTACK_COOL_OFF = 0;
			}
			if (evade_rate_timer > 0) {
				evade_rate_timer--;
			} else if (evade_rate_timer < 0) {
				evade_rate_timer = 0;
			}
			// Zero health does not knock the enemy out while it is in a heavy-hurt, hurt-fall,
			// on-ground or KO state. Among those, only on_ground triggers KO_two. Any other state
			// plays KO_one at once.
			if (enemy_health <= 0) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("heavy_hurt") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("hurt_fall")
				|| enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("KO")) {
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
						EnemyKOtwo();
					}
				} else {
					EnemyKO();
				}
			}
		}
	}
	/// <summary>
	/// Frame-rate loop: alerting, grounded behaviour or falling, and then player placement during
	/// take-downs.
	/// </summary>
	void Update() {

		// A global alert turns a neutral enemy hostile only when it is in a state tagged
		// can_attack.
		if (GlobalVars.ALERT_ENEMIES == true && ENEMY_DEAD == false && ENEMY_KO == false && GlobalVars.PAUSE_HARD == false) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && MIND_STATE_NEUTRAL == true) {
				Alerted();
			}
		}

		// Everything in this block is skipped for dead enemies. A knocked-out enemy still runs it,
		// because only ENEMY_DEAD is checked here.
		if (ENEMY_DEAD == false) {
			// The grounded branch runs while fall_timer is below its total. The falling branch
			// takes over after that.
			if (fall_timer < fall_timer_total && GlobalVars.PAUSE_HARD == false) {
				if (MIND_STATE_NEUTRAL == true) {
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile")) {
						enemyAnim.Play("idle");
					}
					// The timer climbs to ENEMY_PATROL_TOTAL, calls DoRandomThing on that frame
					// and wraps to 0 on the next. With a total of 3 the call comes on frames 3, 7,
					// 11 and so on. With 0 the timer stays at 0 and the call comes every frame.
					if (ENEMY_PATROL_TIMER < ENEMY_PATROL_TOTAL) {
						ENEMY_PATROL_TIMER++;
					} else {
						ENEMY_PATROL_TIMER = 0;
					}
					if (ENEMY_PATROL_TIMER  >= ENEMY_PATROL_TOTAL) {
						DoRandomThing();
					}
					if (ENEMY_PATROL_PAUSE == true) {
						enemy_pause_timer++;
						if (enemy_pause_timer >= 80) {
							enemy_pause_timer = 0;
							ENEMY_PATROL_PAUSE = false;
						}
					}
				}
				if (MIND_STATE_HOSTILE == true) {
					EnemyAlert();
				}

				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("walk")) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2 (-walk_speed, 0);
					} else if (facingLeft == false) {
						enemyRB.velocity = new Vector2 (walk_speed, 0);
					}
				}
				// After 30% of the turn clip the enemy slides backward, against its facing, at
				// backPeddle_speed.
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("wall_turn")) {
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.3) {
						if (facingLeft == true) {
							enemyRB.velocity = new Vector2 (backPeddle_speed, 0);
						} else if (facingLeft == false) {
							enemyRB.velocity = new Vector2 (-backPeddle_speed, 0);
						}
					}
				}
				// attack pushbacl =============================================
				if (MIND_STATE_HOSTILE == true) {
					// In every branch the push follows the player's facing, not the enemy's: +3
					// when the player faces right and -3 when the player faces left, during the
					// first 30% of the clip.
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("minor_hurt")) {
						if (facingLeft == true) {
							if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.3) {
								if (playerClass.facingRight == false) {
									enemyRB.velocity = new Vector2(-ENEMY_PUSH_BACK, ENEMY_UPTHRUST);
								} else {
									enemyRB.velocity = new Vector2(ENEMY_PUSH_BACK, ENEMY_UPTHRUST);
								}
							}
						}
						else if (facingLeft == false) {
							if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.3) {
								if (playerClass.facingRight == true) {
									enemyRB.velocity = new Vector2(ENEMY_PUSH_BACK, ENEMY_UPTHRUST);
								} else {
									enemyRB.velocity = new Vector2(-ENEMY_PUSH_BACK, ENEMY_UPTHRUST);
								}
							}
						}
					}
					// Medium hurt pushes twice as hard (6) for the first half of the clip, with
					// the same sign rule as minor hurt.
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("medium_hurt")) {
						if (facingLeft == true) {
							if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5) {
								if (playerClass.facingRight == false) {
									enemyRB.velocity = new Vector2(-ENEMY_PUSH_BACK * 2, ENEMY_UPTHRUST);
								} else {
									enemyRB.velocity = new Vector2(ENEMY_PUSH_BACK * 2, ENEMY_UPTHRUST);
								}
							}
						}
						else if (facingLeft == false) {
							if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5) {
								if (playerClass.facingRight == true) {
									enemyRB.velocity = new Vector2(ENEMY_PUSH_BACK * 2, ENEMY_UPTHRUST);
								} else {
									enemyRB.velocity = new Vector2(-ENEMY_PUSH_BACK * 2, ENEMY_UPTHRUST);
								}
							}
						}
					}
					// A heavy hurt keeps the enemy counted as grounded for as long as the clip
					// plays.
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("heavy_hurt")) {
						fall_timer = 0;
					}
				}
    
    
    
				// Only a neutral enemy, with no bond active, can intrude on the player's bond, and
				// only from a can_attack state.
				if (MIND_STATE_NEUTRAL == true && GlobalVars.MIND_BOND_ACTIVE <= 0) {
					if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && (MIND_STATE_INTERFACE == false)) {
          
						if (playerClass.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("mind_bond_loop")) {
							// For example, with MIND_BOND_INTRUDE at 60 the flag is raised on the
							// 61st frame of the player's loop. If the player leaves the loop, the
							// counter and flag reset and the camera returns to the player.
							if (mind_intrude_timer < GlobalVars.MIND_BOND_INTRUDE) {
								mind_intrude_timer++;
							} else if (mind_intrude_timer >= GlobalVars.MIND_BOND_INTRUDE) {
								ENEMY_IN_MIND_BOND = true;
							}

						} else if (mind_intrude_timer > 0 || ENEMY_IN_MIND_BOND == true) {
							CamFollowPlayer.ChangeTarget("player");
							ENEMY_IN_MIND_BOND = false;
							mind_intrude_timer = 0;
						}
					}
				}
				// Only the first set confirm flag is handled, in the order seduce, probe,
				// nightmare, cage. Seduce, nightmare and cage need the matching player power to be
				// at least MIND_RESISTANCE, and the seduced tally to be at most its maximum. For
				// example, with a maximum of 2 and a tally of 2, one more still lands.
				if (MIND_STATE_INTERFACE == true) {
					if (playerClass.playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("mind_bond_loop")) {
						if (GlobalVars.MIND_BOND_SEDUCE_CONFIRM == true) {
							if (MIND_SEDUCED == false && GlobalVars.PLAYER_MIND_BOND_SEDUCE >= MIND_RESISTANCE && 
								GlobalVars.ENEMIES_SEDUCED_TALLEY <= GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX) {
									Friendly();
									MIND_SEDUCED = true;
							} else {
								PlayerRejected();
							}
						} else if (GlobalVars.MIND_BOND_RROBE_CONFIRM == true) {
							if (MIND_PROBED == false) {
								Probed();
								MIND_PROBED = true;
							}
						} else if (GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM == true) {
							if (MIND_NIGHTMARE == false && GlobalVars.PLAYER_MIND_BOND_NIGHTMARE >= MIND_RESISTANCE
								 && GlobalVars.ENEMIES_SEDUCED_TALLEY <= GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX) {
									Nightmare();
									MIND_NIGHTMARE = true;
							} else if (MIND_NIGHTMARE == false) {
								PlayerRejected();
							}
						} else if (GlobalVars.MIND_BOND_CAGE_CONFIRM == true) {
							if (MIND_CAGE == false && GlobalVars.PLAYER_MIND_BOND_CAGE >= MIND_RESISTANCE && 
								GlobalVars.ENEMIES_SEDUCED_TALLEY <= GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX) {
									MindCage();
									MIND_CAGE = true;
							} else if (MIND_CAGE == false) {
								PlayerRejected();
							}
						}
					} else {
						CamFollowPlayer.ChangeTarget ("player");
						mind_intrude_timer = 0;
						GlobalVars.MIND_BOND_ACTIVE = 0;
						MIND_STATE_NEUTRAL = true;
						MIND_STATE_HOSTILE = false;
						MIND_STATE_INTERFACE = false;
					}
				}

			}

            else if (fall_timer >= fall_timer_total && ENEMY_DEAD == false || fall_timer >= fall_timer_total && ENEMY_KO == false)  {
                // Overlay layers 1 and 2 are cleared so the fall clip shows on the base layer
                // alone.
                enemyAnim.SetLayerWeight(2, 0);
                enemyAnim.SetLayerWeight(1, 0);
                if (MIND_STATE_NEUTRAL == true) {
                    enemyAnim.Play("fall");
                } else if (MIND_STATE_HOSTILE == true || MIND_STATE_FRIENDLY == true) {
                    if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("hurt_fall")) {
                        enemyAnim.Play("hurt_heavy_fall");
                    }

                    // A hostile or friendly enemy that is grabbing a ledge or in cover keeps that
                    // state instead of switching to fall_hostile.
                    if (!enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("grab_a_hold") && !enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("cover")) {
                    	enemyAnim.Play("fall_hostile");
    				}
                }
				// Falling during a bond cancels the interface and returns the camera to the
				// player.
				if (MIND_STATE_INTERFACE == true) {
					CamFollowPlayer.ChangeTarget("player");
					enemyAnim.Play("fall");
					MIND_STATE_NEUTRAL = true;
					MIND_STATE_INTERFACE = false;
				}

            }

            // Movement driven by animation state applies in both the grounded and the falling
            // branch.
            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")) {
                if (facingLeft == true) {
                    enemyRB.velocity = new Vector2(-stalk_speed, 0);
                } else if (facingLeft == false) {
                    enemyRB.velocity = new Vector2(stalk_speed, 0);
                }

				enemyRB.AddForce(new Vector2(0, 0));
            }

            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")) {
                enemyRB.AddForce(new Vector2(0, 0));
            }

            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("turn_hostile")) {
                enemyRB.AddForce(new Vector2(0, 0));
            }

            // Backpedal speeds are fixed: 6 for back_peddle and 1 for back_peddle_slow, always
            // against the facing.
            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("back_peddle")) {
                if (facingLeft == true) {
                    enemyRB.velocity = new Vector2(6, 0);
                    enemyRB.AddForce(new Vector2(0, 0));
                } else if (facingLeft == false) {
                    enemyRB.velocity = new Vector2(-6, 0);
                    enemyRB.AddForce(new Vector2(0, 0));
                }
            }

            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("back_peddle_slow")) {
                if (facingLeft == true) {
                    enemyRB.velocity = new Vector2(1, 0);
                    enemyRB.AddForce(new Vector2(0, 0));
                } else if (facingLeft == false) {
                    enemyRB.velocity = new Vector2(-1, 0);
                    enemyRB.AddForce(new Vector2(0, 0));
                }
            }

			// The air attack holds an upward velocity and keeps fall_timer at 0 for the whole
			// clip.
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("attack_air")) {
				enemyRB.velocity = new Vector2(0, hoist_Y);
				fall_timer = 0;
			}

			if (enemyAnim.GetCurrentAnimatorStateInfo (0).IsTag ("fall") || enemyAnim.GetCurrentAnimatorStateInfo (0).IsTag ("fall_hostile")) {
				// During falls, horizontal velocity is zeroed every frame and the vertical
				// velocity is left to gravity.
				enemyRB.velocity = new Vector2 (0, enemyRB.velocity.y);
				enemyRB.AddForce(new Vector2(0, 0));
			}

			// evade dashes forward along the facing, while on_ground_evade dashes the opposite
			// way, each for the first 60% of its clip.
			if (enemyAnim.GetCurrentAnimatorStateInfo (0).IsName ("evade")) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.6) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2 (-ENEMY_DODGE_SPEED, 0);
					} else {
						enemyRB.velocity = new Vector2 (ENEMY_DODGE_SPEED, 0);
					}
				}
				evade_rate_timer = EVADE_RATE;
				enemyRB.AddForce(new Vector2(0, 0));
			}

			if (enemyAnim.GetCurrentAnimatorStateInfo (0).IsName ("on_ground_evade")) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.6) {
					if (facingLeft == true) {
						enemyRB.velocity = new Vector2 (ENEMY_DODGE_SPEED, 0);
					} else {
						enemyRB.velocity = new Vector2 (-ENEMY_DODGE_SPEED, 0);
					}
				}
				evade_rate_timer = EVADE_RATE;
				enemyRB.AddForce(new Vector2(0, 0));
			}
		}

		// During a take-down the player is moved to the enemy every frame. The checks are separate
		// ifs, so a flip in one check lets a later check place the player in the same frame.
		if (GlobalVars.PAUSE_HARD == false) {
			if (ENEMY_TAKE_DOWN == true && ENEMY_DEAD == true) {

				// Ground take-down: the enemy is flipped to face the same way as the player, and
				// the player is placed 2 units behind it. That is x + 2 when the enemy faces left
				// and x - 2 when it faces right.
				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x + 2.0f, enemyTran.position.y);
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x + 2.0f, enemyTran.position.y);
					FlipEnemy();
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x - 2.0f, enemyTran.position.y);
				}
				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x - 2.0f, enemyTran.position.y);
					FlipEnemy();
				}
			}
			// Air take-down: the player sits 3 units above the enemy whatever the facing, and the
			// enemy is still turned to match the player.
			if (ENEMY_TAKE_DOWN_AIR == true && ENEMY_DEAD == true) {

				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x, enemyTran.position.y + 3.0f);
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x, enemyTran.position.y + 3.0f);
					FlipEnemy();
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x, enemyTran.position.y + 3.0f);
				}
				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x, enemyTran.position.y + 3.0f);
					FlipEnemy();
				}
			}
			// Enemy finishes the player. The player is placed 2 units in front of the enemy and
			// flipped to face it, and this repeats each frame until the player's state is tagged
			// is_taken_down.
			if (PLAYER_TAKE_DOWN == true) {
				Player.PLAYER_ALIVE = false;
				playerCollider.GetComponent<Player>().playerAnim.Play("death_assassin_claw");
				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x - 2.0f, enemyTran.position.y);
					playerCollider.GetComponent<Player>().FlipPlayer();
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == true) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x - 2.0f, enemyTran.position.y);
				}
				if (playerCollider.GetComponent<Player>().facingRight == true && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x + 2.0f, enemyTran.position.y);
					playerCollider.GetComponent<Player>().FlipPlayer();
				}
				if (playerCollider.GetComponent<Player>().facingRight == false && facingLeft == false) {
					playerCollider.GetComponent<Player>().playTransForm.position = new Vector2 (enemyTran.position.x + 2.0f, enemyTran.position.y);
				}
				// The hand-off happens once, unless the enemy is already in a killed_player state:
				// the enemy plays hurt_medium, the player plays death, and the flag clears.
				if (playerCollider.GetComponent<Player>().playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("is_taken_down")) {
					if (!enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("killed_player")) {
						enemyAnim.Play("hurt_medium", -1, 0);
						playerCollider.GetComponent<Player>().playerAnim.Play("death", -1, 0);
						PLAYER_TAKE_DOWN = false;
					}
				}
			}
		}
	}

	/// <summary>
	/// Keeps only the most recent enemy collider, so FixedUpdate stops ignoring an earlier one once
	/// a new one is recorded.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "enemy") {
			otherEnemyCollider = other.GetComponent<Collider2D>();
		}
	}
	/// <summary>
	/// Range(0, 6) gives 0 to 5. Each of 0 to 4 acts only from a matching state, and 5 does
	/// nothing. For example, a roll of 2 while idle starts walking, and a roll of 3 while walking
	/// plays idle_wait_1.
	/// </summary>
	private void DoRandomThing() {
		random_number = UnityEngine.Random.Range(0, 6);
		if (MIND_STATE_NEUTRAL == true) {
			if (random_number == 0) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle")) {
					TurnEnemy();
				}
			} else if (random_number == 1) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("walk")) {
					enemyAnim.SetBool("do_walk", false);
					IdleAnim();
				}
			 } else if (random_number == 2) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle")) {
					Walk();
				}
			} else if (random_number == 3) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("walk")) {
					IdleWaitOne();
				}
			} else if (random_number == 4) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle")) {
					IdleWaitTwo();
				}
			}
		}
	}
	public void EnemyAlert() {
	}
	/// <summary>
	/// Only plays the turn clip. The scale and facingLeft are left to FlipEnemy.
	/// </summary>
	public void TurnEnemy() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		if (MIND_STATE_NEUTRAL == true) {
			enemyAnim.Play ("turn");
		} else if (MIND_STATE_HOSTILE == true || MIND_STATE_FRIENDLY == true) {
			enemyAnim.Play ("turn_hostile");
			enemyRB.AddForce(new Vector2(0, 0));
		}
	}
	/// <summary>
	/// With FRIENDLY_WAIT set, a run request is turned into standing in idle_hostile.
	/// </summary>
	public void Run() {
		enemyAnim.SetLayerWeight (1, 0);
		enemyAnim.SetLayerWeight (2, 0);
		enemyAnim.SetLayerWeight (0, 1);
		if (MIND_STATE_HOSTILE == true || MIND_STATE_FRIENDLY == true) {
			if (FRIENDLY_WAIT == false) {
				enemyAnim.SetBool ("do_stalk", true);
			} else if (FRIENDLY_WAIT == true) {
				enemyAnim.Play ("idle_hostile");
				enemyAnim.SetBool ("do_stalk", false);
			}
		}
	}
	public void StopRun() {
		if (MIND_STATE_HOSTILE == true || MIND_STATE_FRIENDLY == true) {
			enemyAnim.SetLayerWeight (1, 0);
			enemyAnim.SetLayerWeight (2, 0);
			enemyAnim.SetLayerWeight (0, 1);
			enemyAnim.SetBool ("do_stalk", false);
			enemyAnim.Play ("idle_hostile");
			enemyRB.velocity = new Vector2 (0, 0);
		}
	}
	/// <summary>
	/// Neutral enemies ignore this and PushWall.
	/// </summary>
	public void Hoist() {
		enemyAnim.SetLayerWeight (1, 0);
		enemyAnim.SetLayerWeight (2, 0);
		enemyAnim.SetLayerWeight (0, 1);
			if (MIND_STATE_NEUTRAL == false) {
				enemyAnim.Play("hoist");
			}
	}
	public void GrabAHold() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
				enemyAnim.Play("grab_a_hold");
	}
	public void PushWall() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
			if (MIND_STATE_NEUTRAL == false) {
				enemyAnim.Play("push_wall");
			}
	}
	public void Jump() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		if (MIND_STATE_HOSTILE == true || MIND_STATE_FRIENDLY == true) {
				enemyAnim.Play("jump");
		}
	}
	/// <summary>
	/// Mirrors localScale.x and toggles facingLeft, then checks the flag against the scale: with a
	/// scale of ±1, facingLeft ends up true exactly when scale.x is 1. For example, from scale 1
	/// with facingLeft false, the flip gives -1, the toggle gives true, and the check corrects it
	/// to false. A scale other than ±1 skips the check.
	/// </summary>
	public void FlipEnemy() {
		Vector3 scaleX = transform.localScale;
		scaleX.x *= -1;
		transform.localScale = scaleX;
		if (facingLeft == true) {
			facingLeft = false;
		} else if (facingLeft == false) {
			facingLeft = true;
		}

		if (facingLeft == true) {
			if (transform.localScale.x == -1f) {
				facingLeft = false;
			}
		}
		else if (facingLeft == false) {
			if (transform.localScale.x == 1f) {
				facingLeft = true;
			}
		}
	}
	public void IdleAnim() {
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.SetBool ("do_walk", false);
	}
	/// <summary>
	/// Weights layer 1 to 1 without clearing the others, so the wait clip layers over the base.
	/// </summary>
	private void IdleWaitOne() {
		enemyAnim.SetLayerWeight(1, 1);
		enemyAnim.Play ("idle_wait_1");
	}
	private void IdleWaitTwo() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play ("idle_wait_2");
	}
	private void Walk() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.SetBool ("do_walk", true);
	}
	public void BackPeddle() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("back_peddle", -1, 0);
		enemyAnim.SetBool ("do_stalk", false);
		enemyAnim.SetBool ("do_walk", false);
	}
	public void OnGroundDoge() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("on_ground_evade", -1, 0);
		enemyAnim.SetBool ("do_stalk", false);
		enemyAnim.SetBool ("do_walk", false);
	}
	public void Evade() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("evade");
		enemyAnim.SetBool ("do_stalk", false);
		enemyAnim.SetBool ("do_walk", false);
	}
	/// <summary>
	/// Unity's integer Range returns the minimum when both bounds are equal, so random_number is 0
	/// here. The attack then depends only on the cooldown and on being in idle_hostile or stalk.
	/// </summary>
	public void AttackOne() {
		random_number = UnityEngine.Random.Range(0, 0);
		if (random_number == 0 && ATTACK_COOL_OFF == 0) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk")) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.SetLayerWeight(0, 1);
				enemyAnim.Play("attack_one");
				ATTACK_COOL_OFF = ATTACK_RATE;
			}
		}
	}
	/// <summary>
	/// Per call the hoist branch fires about 1 time in 18 (1/3 × 1/6). The wall_turn branch does
	/// not check the cooldown.
	/// </summary>
	public void AttackAir() {
		// The int overload of Range excludes the upper bound. random_number is therefore 0 to 2,
		// and random_attack_number is 0 to 5, which gives a 1 in 6 chance of hoisting.
		random_number = UnityEngine.Random.Range(0, 3);
		random_attack_number = UnityEngine.Random.Range(0, 6);
		// An air attack is possible only while hoisting and sets a longer cooldown of 200 steps.
		if (random_number == 0 && ATTACK_COOL_OFF == 0) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("hoist")) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.SetLayerWeight(0, 1);
				enemyAnim.Play("attack_air");
				ATTACK_COOL_OFF = 200;
			}
		} else if (random_number == 1 && ATTACK_COOL_OFF == 0) {
			if (random_attack_number == 0) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile")) {
					enemyAnim.SetLayerWeight(1, 0);
					enemyAnim.SetLayerWeight(2, 0);
					enemyAnim.SetLayerWeight(0, 1);
					enemyAnim.Play("hoist");
					ATTACK_COOL_OFF = 50;
				}
			}
		} else if (random_number == 2) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile")) {
					enemyAnim.SetLayerWeight(1, 0);
					enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.SetLayerWeight(0, 1);
				enemyAnim.Play("wall_turn");
				ATTACK_COOL_OFF = 50;
			}
		}
	}
	/// <summary>
	/// A projectile attack starts about 1 time in 6, and only with the cooldown at 0.
	/// </summary>
	public void AttackProjectile() {

		random_number = UnityEngine.Random.Range(0, 6);
        if (random_number == 0 && ATTACK_COOL_OFF == 0) {
            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk")) {
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.SetLayerWeight(0, 1);
                enemyAnim.Play("attack_projectile");
                ATTACK_COOL_OFF = ATTACK_RATE;
            }
		}
	}
	/// <summary>
	/// Fires whenever the cooldown is 0 and the state allows it. Layer 3 is weighted to 1 so the
	/// aim clip plays over the body.
	/// </summary>
	public void AimAndShoot() {
		random_number = UnityEngine.Random.Range(0, 6);

		if (ATTACK_COOL_OFF == 0) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk") ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("push_wall")) {
				enemyAnim.SetLayerWeight(3, 1);
    			enemyAnim.Play("gun_aim_and_shoot_forward");
				ATTACK_COOL_OFF = ATTACK_RATE;
			}
		}
	}
	public void AimAndShootHigh() {
		random_number = UnityEngine.Random.Range(0, 6);

		if (ATTACK_COOL_OFF == 0) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk") ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("push_wall")) {
				enemyAnim.SetLayerWeight(3, 1);
    			enemyAnim.Play("gun_aim_and_shoot_high");
				ATTACK_COOL_OFF = ATTACK_RATE;
			}
		}
	}
	public void AimAndShootLow() {
		random_number = UnityEngine.Random.Range(0, 6);

		if (ATTACK_COOL_OFF == 0) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk") ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("push_wall")) {
				enemyAnim.SetLayerWeight(3, 1);
    			enemyAnim.Play("gun_aim_and_shoot_low");
				ATTACK_COOL_OFF = ATTACK_RATE;
			}
		}
	}



	/// <summary>
	/// Spawns the projectile 1 unit above the enemy, heading along its facing. Hostile or
	/// enemy-vs-enemy sends team "B" and friendly sends "A". In any other mind state initialized is
	/// not called.
	/// </summary>
	public void Projectile(string value) {
		if (facingLeft == true) {
			GameObject linkerSkill = Instantiate(projectilePreFab, new Vector2(enemyTran.position.x, enemyTran.position.y + 1.0f), Quaternion.Euler(new Vector3(0, 0, 0)));
			linkerSkill.GetComponent<SparkBall>().BULLET_TYPE = value;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.left, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.left, "A");
			}
        }
		else {
			GameObject linkerSkill = Instantiate(projectilePreFab, new Vector2(enemyTran.position.x, enemyTran.position.y + 1.0f), Quaternion.Euler(new Vector3(0, 0,  -190)));
			linkerSkill.GetComponent<SparkBall>().BULLET_TYPE = value;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.right, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.right, "A");
			}
        }
	}
	/// <summary>
	/// Same spawn point, rotation and team choice as Projectile.
	/// </summary>
	public void ProjectileAir(string value) {
		if (facingLeft == true) {
			GameObject linkerSkill = Instantiate(projectilePreFab, new Vector2(enemyTran.position.x, enemyTran.position.y + 1.0f), Quaternion.Euler(new Vector3(0, 0, 0)));
			linkerSkill.GetComponent<SparkBall>().BULLET_TYPE = value;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.left, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.left, "A");
			}
        }
		else {
			GameObject linkerSkill = Instantiate(projectilePreFab, new Vector2(enemyTran.position.x, enemyTran.position.y + 1.0f), Quaternion.Euler(new Vector3(0, 0, -190)));
			linkerSkill.GetComponent<SparkBall>().BULLET_TYPE = value;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.right, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
				linkerSkill.GetComponent<SparkBall>().initialized(Vector2.right, "A");
			}
        }
	}
	/// <summary>
	/// Same as Projectile, but the shot spawns at the Bulletpos transform.
	/// </summary>
	public void ProjBullet(string type) {
		if (facingLeft == true) {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, 0)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(Vector2.left, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(Vector2.left, "A");
			}
        }
		else {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, -190)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(Vector2.right, "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(Vector2.right, "A");
			}
        }
	}
	/// <summary>
	/// Sends the unnormalised diagonal (∓1, 1) upward along the facing from Bulletpos.
	/// </summary>
	public void ProjBulletHigh(string type) {
		if (facingLeft == true) {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, -45)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(-1.0F, 1.0F), "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(-1.0F, 1.0F), "A");
			}
        }
		else {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, -145)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(1.0F, 1.0F), "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(1.0F, 1.0F), "A");
			}
        }
	}
	/// <summary>
	/// Sends the diagonal (∓1, -1) downward along the facing from Bulletpos.
	/// </summary>
	public void ProjBulletLow(string type) {
		if (facingLeft == true) {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, 45)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(-1.0F, -1.0F), "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(-1.0F, -1.0F), "A");
			}
        }
		else {
			GameObject projLink = Instantiate(projectilePreFab,
			new Vector2(Bulletpos.position.x, Bulletpos.position.y),
			Quaternion.Euler(new Vector3(0, 0, -235)));
			projLink.GetComponent<SparkBall>().BULLET_TYPE = type;
			if (MIND_STATE_HOSTILE == true || MIND_STATE_ENEMY_VS_ENEMY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(1.0F, -1.0F), "B");
			} else if (MIND_STATE_FRIENDLY == true) {
			projLink.GetComponent<SparkBall>().initialized(new Vector2(1.0F, -1.0F), "A");
			}
        }
	}

	/// <summary>
	/// Range(0, 0) is 0 as in AttackOne, so only the cooldown and the idle_hostile or stalk state
	/// gate this attack.
	/// </summary>
	public void AttackLinker_01() {
		random_number = UnityEngine.Random.Range(0, 0);
        if (random_number == 0 && ATTACK_COOL_OFF == 0) {
            if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("idle_hostile") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsName ("stalk")) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.SetLayerWeight(0, 1);
                enemyAnim.Play("attack_linker_1");
                ATTACK_COOL_OFF = ATTACK_RATE;
            }
		}
	}
	/// <summary>
	/// Marks the enemy dead at once and starts the 170-step ground take-down, during which Update
	/// pins the player behind it.
	/// </summary>
	public void TakeDown() {
		ENEMY_DEAD = true;
		ENEMY_TAKE_DOWN = true;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("TD");
		playerCollider.GetComponent<Player>().TakeDownOne();
	}
	/// <summary>
	/// Same as TakeDown, but the caller names the clips for both sides.
	/// </summary>
	public void TakeDownGoundDynamic(string player_state, string enemy_state) {
		ENEMY_DEAD = true;
		ENEMY_TAKE_DOWN = true;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play(enemy_state);
		playerCollider.GetComponent<Player>().TakeDownDynamic(player_state);
	}
	/// <summary>
	/// Starts the 150-step air take-down, which places the player above the enemy.
	/// </summary>
	public void TakeDownAir() {
		ENEMY_DEAD = true;
		ENEMY_TAKE_DOWN_AIR = true;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("TD_air");
		playerCollider.GetComponent<Player>().TakeDownAir();
	}
	/// <summary>
	/// The reverse take-down. Setting PLAYER_TAKE_DOWN makes Update hold the player in front of
	/// this enemy until the death hand-off.
	/// </summary>
	public void EnemyTakeDownOne() {
		PLAYER_TAKE_DOWN = true;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(0, 1);
		enemyAnim.Play("TD_1");
		playerCollider.GetComponent<Player>().DeathByAssasinClaw();
	}
	/// <summary>
	/// Blood spawns 3 units above the enemy and is sent along its facing.
	/// </summary>
	public void DrawBlood() {
		if (facingLeft == true) {
			GameObject draw_blood = Instantiate(bloodParticle, new Vector2(enemyTran.position.x, enemyTran.position.y + 3.0f), Quaternion.Euler(new Vector3(0, 0, 0)));
			draw_blood.GetComponent<BloodEnemy>().initialized(Vector2.left);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
		else {
			GameObject draw_blood = Instantiate(bloodParticle, new Vector2(enemyTran.position.x, enemyTran.position.y + 3.0f), Quaternion.Euler(new Vector3(0, 0, -190)));
			draw_blood.GetComponent<BloodEnemy>().initialized(Vector2.right);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
	}
	public void DrawBloodSplatter() {
		if (facingLeft == true) {
			GameObject draw_blood = Instantiate(bloodSplatterParticle, new Vector2(enemyTran.position.x, enemyTran.position.y + 2.0f), Quaternion.Euler(new Vector3(0, 0, 0)));
			draw_blood.GetComponent<BloodEnemySplatter>().initialized(Vector2.left);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
		else {
			GameObject draw_blood = Instantiate(bloodSplatterParticle, new Vector2(enemyTran.position.x, enemyTran.position.y + 2.0f), Quaternion.Euler(new Vector3(0, 0, -190)));
			draw_blood.GetComponent<BloodEnemySplatter>().initialized(Vector2.right);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
	}
		public void DrawBloodSplurt() {
		if (facingLeft == true) {
			GameObject draw_blood = Instantiate(bloodSplatterParticleSplurt, new Vector2(enemyTran.position.x, enemyTran.position.y + 3.0f), Quaternion.Euler(new Vector3(0, 0, 0)));
			draw_blood.GetComponent<BloodEnemySplurt>().initialized(Vector2.left);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
		else {
			GameObject draw_blood = Instantiate(bloodSplatterParticleSplurt, new Vector2(enemyTran.position.x, enemyTran.position.y + 3.0f), Quaternion.Euler(new Vector3(0, 0, -190)));
			draw_blood.GetComponent<BloodEnemySplurt>().initialized(Vector2.right);
			draw_blood.GetComponent<ParticleSystem>().Play();
        }
	}
	public void DrawImpact() {
	}
	/// <summary>
	/// Arms a 4-step window that FixedUpdate counts down.
	/// </summary>
	public void AttackOneActive() {
		attack_timer = 0;
		attack_timer = 4;
	}
	/// <summary>
	/// Forces hostile on team "B" and fires the do_hostile trigger. The enemy-vs-enemy flag is left
	/// as it was.
	/// </summary>
	public void Alerted() {
		TEAM = "B";
		MIND_STATE_FRIENDLY = false;
		MIND_STATE_NEUTRAL = false;
		MIND_STATE_HOSTILE = true;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.SetTrigger("do_hostile");
		enemyAudio.HostileSound();
	}
	/// <summary>
	/// Starts a friendly attack spell at most once until FixedUpdate's 300-step timer or StopAttack
	/// clears DO_SPOT_ENEMY_ONCE.
	/// </summary>
	public void SpotEnemy() {
		if (DO_SPOT_ENEMY_ONCE == false && FRIENDLY_ATTACK == false) {
			Debug.Log("SPOT ENEMY!!!!");
            enemyAudio.HostileSound();
			FRIENDLY_ATTACK = true;
			DO_SPOT_ENEMY_ONCE = true;
		}
	}
	/// <summary>
	/// Neutral becomes hostile and loses evade and trust. For example, EVADE_RATE 150 drops to -150
	/// and TRUST_RATE 30 to 20. Hostile loses more evade and 50 attack rate, which shortens its
	/// cooldown. Friendly stays friendly, joins the attack and loses 100 attack rate.
	/// </summary>
	public void AnnoyedWithPlayer() {
		if (MIND_STATE_NEUTRAL == true) {
			TEAM = "B";
			MIND_STATE_FRIENDLY = false;
			MIND_STATE_NEUTRAL = false;
			MIND_STATE_ENEMY_VS_ENEMY = false;
			MIND_STATE_HOSTILE = true;
			enemyAnim.Play ("emote_disrespect");
			if (EVADE_RATE >= 100) {
				EVADE_RATE = EVADE_RATE - 300;
			}
			if (TRUST_RATE >= 10) {
				TRUST_RATE = TRUST_RATE - 10;
			}
			Debug.Log ("ENEMY_ IS_ ANNOYED_NEUTRAL");
		} else if (MIND_STATE_HOSTILE == true) {
			TEAM = "B";
			MIND_STATE_FRIENDLY = false;
			MIND_STATE_NEUTRAL = false;
			MIND_STATE_ENEMY_VS_ENEMY = false;
			MIND_STATE_HOSTILE = true;
			// The emote plays only from a can_attack or linker state, or from hoist when
			// ENEMY_CAN_HOIST is false. Otherwise just the hostile sound plays.
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") || 
			(enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("hoist") && ENEMY_CAN_HOIST == false)) {
				enemyAnim.Play ("emote_disrespect");
			} else {
				enemyAudio.HostileSound();
			}
			if (EVADE_RATE >= 100) {
				EVADE_RATE = EVADE_RATE - 600;
			}
			if (ATTACK_RATE >= 1) {
				ATTACK_RATE = ATTACK_RATE - 50;
			}
			if (TRUST_RATE >= 10) {
				TRUST_RATE = TRUST_RATE - 10;
			}
			Debug.Log ("ENEMY_ IS_ ANNOYED _ HOSTILE");
		} else if (MIND_STATE_FRIENDLY == true) {
			TEAM = "A";
			MIND_STATE_NEUTRAL = false;
			MIND_STATE_ENEMY_VS_ENEMY = false;
			MIND_STATE_HOSTILE = false;
			MIND_STATE_FRIENDLY = true;
			FRIENDLY_WAIT_HERE = false;
			enemyAnim.Play ("emote_respect_2");
			SpotEnemy ();
			if (ATTACK_RATE >= 1) {
				ATTACK_RATE = ATTACK_RATE - 100;
			}
			Debug.Log ("ENEMY_ HELPS_ATTACK_ ENEMY");
		}
	}
	/// <summary>
	/// Player asks the enemy to stand down. The result depends on the mind state, and the trust-up
	/// indicator plays only if its layer 1 state is tagged inactive_trust, so a showing indicator
	/// is not restarted.
	/// </summary>
	public void StopAttack() {
		if (MIND_STATE_FRIENDLY == true && FRIENDLY_ATTACK == true) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")) {
				enemyAnim.Play ("emote_respect_2");
			}
			// Trust rises by 10 only from 90 or below, which caps it at 100.
			if (TRUST_RATE <= 90) {
				if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
					emoteIndicator.indiAnim.SetLayerWeight(1, 1);
					emoteIndicator.indiAnim.Play("trust_up");
					globalAudio.TrustUpSound();
				}
				TRUST_RATE = TRUST_RATE + 10;
			}
			DO_SPOT_ENEMY_ONCE = false;
			FRIENDLY_ATTACK = false;
		} else if (MIND_STATE_FRIENDLY == true && FRIENDLY_ATTACK == false) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker")) {
				enemyAnim.Play ("emote_respect");
				if (TRUST_RATE <= 90) {
					if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
						emoteIndicator.indiAnim.SetLayerWeight(1, 1);
						emoteIndicator.indiAnim.Play("trust_up");
						globalAudio.TrustUpSound();
					}
					TRUST_RATE = TRUST_RATE + 10;
				}
				FRIENDLY_WAIT_HERE = true;
				FRIENDLY_ATTACK = false;
			}
		}
		// A hostile enemy with IS_EVIL 1 or 2 and trust of at least 50 waits. The indicator shows,
		// but TRUST_RATE itself does not change.
		if (MIND_STATE_HOSTILE == true) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && TRUST_RATE >= 50 && IS_EVIL == 1 || 
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && TRUST_RATE >= 50 && IS_EVIL == 2) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
					emoteIndicator.indiAnim.SetLayerWeight(1, 1);
					emoteIndicator.indiAnim.Play("trust_up");
					globalAudio.TrustUpSound();
				}
				enemyAnim.SetLayerWeight(3, 0);
				enemyAnim.Play ("emote_wait", -1, 0);
			}
		}
		// A neutral enemy with IS_EVIL 1 or 2 turns hostile with a disrespect emote, yet gains 50
		// trust.
		if (MIND_STATE_NEUTRAL == true) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && IS_EVIL == 1 || 
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && IS_EVIL == 2) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				MIND_STATE_NEUTRAL = false;
				MIND_STATE_ENEMY_VS_ENEMY = false;
				MIND_STATE_FRIENDLY = false;
				MIND_STATE_HOSTILE = true;
				enemyAnim.Play ("emote_disrespect");

				if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
					emoteIndicator.indiAnim.SetLayerWeight(1, 1);
					emoteIndicator.indiAnim.Play("trust_up");
					globalAudio.TrustUpSound();
				}
				TRUST_RATE = TRUST_RATE + 50;
			}
		}
	}
	/// <summary>
	/// Respect builds trust by 20, and only from 80 or below. For example, a hostile IS_EVIL 1
	/// enemy at 70 reaches 90 on one call and turns friendly on the next call, as long as the
	/// seduced tally is within its maximum.
	/// </summary>
	public void RespectToEnemy() {
		if (MIND_STATE_FRIENDLY == true) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.Play ("emote_respect");
				if (TRUST_RATE <= 80) {
					if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
						emoteIndicator.indiAnim.SetLayerWeight(1, 1);
						emoteIndicator.indiAnim.Play("trust_up");
						globalAudio.TrustUpSound();
					}
					TRUST_RATE = TRUST_RATE + 20;
				}
			} else {
				if (TRUST_RATE <= 80) {
					if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
						emoteIndicator.indiAnim.SetLayerWeight(1, 1);
						emoteIndicator.indiAnim.Play("trust_up");
						globalAudio.TrustUpSound();
					}
					TRUST_RATE = TRUST_RATE + 20;
				}
			}
		}
		// Neutral and hostile are handled as an if/else-if pair, so a neutral enemy turned hostile
		// here is not checked again for friendship in the same call.
		if (MIND_STATE_NEUTRAL == true) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && IS_EVIL == 1 || enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && IS_EVIL == 2) {
				TEAM = "B";
				MIND_STATE_NEUTRAL = false;
				MIND_STATE_ENEMY_VS_ENEMY = false;
				MIND_STATE_FRIENDLY = false;
				MIND_STATE_HOSTILE = true;
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.Play ("emote_respect", -1, 0);
				if (TRUST_RATE <= 80) {
					if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
						emoteIndicator.indiAnim.SetLayerWeight(1, 1);
						emoteIndicator.indiAnim.Play("trust_up");
						globalAudio.TrustUpSound();
					}
					TRUST_RATE = TRUST_RATE + 20;
				}
			}
		}
		else if (MIND_STATE_HOSTILE == true && IS_EVIL == 1 || MIND_STATE_HOSTILE == true && IS_EVIL == 2) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") && TRUST_RATE <= 80 ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag ("projectile") && TRUST_RATE <= 80 || 
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag ("falling_hostile") && TRUST_RATE <= 80 ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag ("can_attack_air") && TRUST_RATE <= 80 ||
			enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag ("dodge") && TRUST_RATE <= 80) {
				TEAM = "B";
				MIND_STATE_NEUTRAL = false;
				MIND_STATE_ENEMY_VS_ENEMY = false;
				MIND_STATE_FRIENDLY = false;
				MIND_STATE_HOSTILE = true;
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {
					enemyAnim.Play ("emote_respect", -1, 0);
				}
				if (TRUST_RATE <= 80) {
					if (emoteIndicator.indiAnim.GetCurrentAnimatorStateInfo(1).IsTag("inactive_trust")) {
						emoteIndicator.indiAnim.SetLayerWeight(1, 1);
						emoteIndicator.indiAnim.Play("trust_up");
						globalAudio.TrustUpSound();
					}
					TRUST_RATE = TRUST_RATE + 20;
				}
			} else if (TRUST_RATE > 80 && GlobalVars.ENEMIES_SEDUCED_TALLEY <= GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX) {
				TEAM = "A";
				MIND_STATE_NEUTRAL = false;
				MIND_STATE_ENEMY_VS_ENEMY = false;
				MIND_STATE_HOSTILE = false;
				MIND_STATE_FRIENDLY = true;
                FRIENDLY_ATTACK = false;
				GlobalVars.ENEMIES_SEDUCED_TALLEY ++;
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {
					enemyAnim.SetLayerWeight(1, 0);
					enemyAnim.SetLayerWeight(2, 0);
					enemyAnim.Play ("emote_respect", -1, 0);
				}
			}
		}
	}
	/// <summary>
	/// A friendly enemy with trust above 10, in a can_attack state, stays friendly but loses 100
	/// attack, 400 evade and, from 20 up, 40 trust, so 30 becomes -10. Any other case, including
	/// trust of 10 or less, turns it hostile with trust at 0.
	/// </summary>
	public void DisrespectToEnemy() {
		if (MIND_STATE_FRIENDLY == true && TRUST_RATE > 10) {
			if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack")) {
				enemyAnim.SetLayerWeight(1, 0);
				enemyAnim.SetLayerWeight(2, 0);
				enemyAnim.Play ("emote_disrespect");
				if (ATTACK_RATE >= 1) {
					ATTACK_RATE = ATTACK_RATE - 100;
				}
				if (EVADE_RATE >= 1) {
					EVADE_RATE = EVADE_RATE - 400;
				}
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 40;
				}
			}
		} else {
			TEAM = "B";
			MIND_STATE_NEUTRAL = false;
			MIND_STATE_HOSTILE = true;
			MIND_STATE_ENEMY_VS_ENEMY = false;
			MIND_STATE_FRIENDLY = false;
			FRIENDLY_WAIT_HERE = false;
			TRUST_RATE = 0;
			enemyAnim.Play ("emote_disrespect");
			if (ATTACK_RATE >= 1) {
				ATTACK_RATE = 0;
			}
			if (EVADE_RATE >= 1) {
				EVADE_RATE = 0;
			}
		}
	}
	/// <summary>
	/// Every hurt sets PAUSE_SOFT and deals damage only while health is above 0. On the ground this
	/// minor hit also costs 20 trust and plays the grounded hit. Standing, it plays hurt_minor
	/// without a trust loss.
	/// </summary>
	public void EnemyMinorHurt() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
			GlobalVars.PAUSE_SOFT= true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MINOR_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			DrawBloodSplatter();
			enemyAudio.EnemyHurtSound();
			enemyAudio.FleshImpactSound();
			enemyAnim.Play ("hurt_heavy_fall_land", -1, 0);
		}  else {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MINOR_DAMAGE;
			}
			enemyAnim.Play ("hurt_minor", -1, 0);
		}
	}
	
	/// <summary>
	/// Same as EnemyMinorHurt, except a standing hit also costs 20 trust and plays hurt_minor_mid.
	/// </summary>
	public void EnemyMinorHurtMid() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
			GlobalVars.PAUSE_SOFT= true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MINOR_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			DrawBloodSplatter();
			enemyAudio.EnemyHurtSound();
			enemyAudio.FleshImpactSound();
			enemyAnim.Play ("hurt_heavy_fall_land", -1, 0);
		}  else {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MINOR_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			enemyAnim.Play ("hurt_minor_mid", -1, 0);
		}
	}

	/// <summary>
	/// Medium damage, with the same grounded and standing split as the minor hits.
	/// </summary>
	public void EnemyMinorHurtMedium() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
			GlobalVars.PAUSE_SOFT= true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MEDIUM_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			DrawBloodSplatter();
			enemyAudio.FleshImpactSound();
			enemyAudio.EnemyHurtSound();
			enemyAnim.Play ("hurt_heavy_fall_land", -1, 0);
		}  else {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MEDIUM_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			enemyAnim.Play ("hurt_medium", -1, 0);
		}
	}
	
	/// <summary>
	/// A standing heavy hit adds a 400 force along the player's facing. It happens only while the
	/// current clip's normalizedTime is below 1, and then it restarts hurt_heavy and resets
	/// fall_timer.
	/// </summary>
	public void EnemyHurtHeavy() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_HEAVY_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			DrawBloodSplatter();
			enemyAudio.EnemyHurtSound();
			enemyAudio.FleshImpactSound();
			enemyAnim.Play("hurt_heavy_fall_land", -1, 0);
		} else {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_HEAVY_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			if (facingLeft == true) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) {
					if (playerClass.facingRight == false) {
						enemyRB.AddForce(new Vector2(-400.0f, 0));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					} else {
						enemyRB.AddForce(new Vector2(400.0f, 0));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					}
					fall_timer = 0;
				}
			} else if (facingLeft == false) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) {
					if (playerClass.facingRight == true) {
						enemyRB.AddForce(new Vector2(400.0f, 0));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					} else {
						enemyRB.AddForce(new Vector2(-400.0f, 0));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					}
					fall_timer = 0;
				}
			}
		}
	}

	/// <summary>
	/// On the ground this deals heavy damage and lifts with 600. Standing, it deals minor damage
	/// and adds (±2, 800). When the player faces the way opposite the enemy, velocity is also set
	/// to (0, 20). AddForce is applied at the next physics step, so the force adds to that
	/// velocity.
	/// </summary>
	public void EnemyHurtUpwards() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (enemyAnim.GetCurrentAnimatorStateInfo(0).IsTag("on_ground")) {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_HEAVY_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			DrawBloodSplatter();
			enemyAudio.EnemyHurtSound();
			enemyAudio.FleshImpactSound();
			enemyRB.AddForce(new Vector2(0.0f, 600.0f));
			enemyAnim.Play ("hurt_heavy", -1, 0);
		} else {
			GlobalVars.PAUSE_SOFT = true;
			if (enemy_health > 0) {
				enemy_health -= GlobalVars.PLAYER_DEAL_MINOR_DAMAGE;
				if (TRUST_RATE >= 20) {
					TRUST_RATE = TRUST_RATE - 20;
				}
			}
			if (facingLeft == true) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) {
					if (playerClass.facingRight == false) {
						enemyRB.AddForce(new Vector2(-2.0f, 800.0f));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					} else {
						enemyRB.AddForce(new Vector2(2.0f, 800.0f));
						enemyRB.velocity = new Vector2(0, 20);
						enemyAnim.Play ("hurt_heavy", -1, 0);
					}
					fall_timer = 0;
				}
			} else if (facingLeft == false) {
				if (enemyAnim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) {
					if (playerClass.facingRight == true) {
						enemyRB.AddForce(new Vector2(2.0f, 800.0f));
						enemyAnim.Play ("hurt_heavy", -1, 0);
					} else {
						enemyRB.AddForce(new Vector2(-2.0f, 800.0f));
						enemyRB.velocity = new Vector2(0, 20);
						enemyAnim.Play ("hurt_heavy", -1, 0);
					}
					fall_timer = 0;
				}
			}
		}
	}

	/// <summary>
	/// No damage is dealt here. The x force is positive when enemy and player face the same way and
	/// negative otherwise. For example, xForce 300 with the enemy facing right and the player
	/// facing left gives (-300, yForce).
	/// </summary>
	public void EnemyHurtDynamic(int xForce, int yForce, string stateAnim, bool freezeDamage) {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

		if (facingLeft == true) {
			if (playerClass.facingRight == true) {
				enemyRB.AddForce(new Vector2(-xForce, yForce));
			} else {
				enemyRB.AddForce(new Vector2(xForce, yForce));
			}
		} else if (facingLeft == false) {
			if (playerClass.facingRight == true) {
				enemyRB.AddForce(new Vector2(xForce, yForce));
			} else {
				enemyRB.AddForce(new Vector2(-xForce, yForce));
			}
		}
		if (freezeDamage) {
				GlobalVars.PAUSE_DAMAGE = true;
		}

		enemyAudio.FleshImpactSound();
		enemyAnim.Play(stateAnim, -1, 0);
	}

	/// <summary>
	/// Setting the shared ai_delay_timer to 250 ends an active FRIENDLY_WAIT on the next step,
	/// because it is past 70, and leaves 50 steps before a friendly attack spell ends at 300.
	/// </summary>
	public void EnemyUseDevice() {
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);

			enemyAnim.Play("open_door");
		ai_delay_timer = 250;
	}

	/// <summary>
	/// KO leaves ENEMY_DEAD false, so Update's movement and state block keeps running for a
	/// knocked-out enemy.
	/// </summary>
	public void EnemyKO() {
		ENEMY_KO = true;
		ENEMY_DEAD = false;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.Play("KO_one");
	}

	public void EnemyKOtwo() {
		ENEMY_KO = true;
		ENEMY_DEAD = false;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.Play("KO_two");
	}

	public void EnemyDead() {
		ENEMY_DEAD = true;
		ENEMY_KO = false;
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);
		enemyAnim.Play("KO_one");
	}
	//enemy reaction for mind bond
	public void MindInterface() {
		if (GlobalVars.MIND_BOND_ACTIVE <= 0) {
			if (ENEMY_IN_MIND_BOND == true) {
				playerAudio.MindBondingVoice();
				playerAudio.MindBondEnterSound();
				enemyAnim.Play ("idle_hostile");
				MIND_STATE_HOSTILE = false;
				MIND_STATE_NEUTRAL = false;
				MIND_STATE_FRIENDLY = false;
				MIND_STATE_INTERFACE = true;
				GlobalVars.MIND_BOND_ACTIVE = GlobalVars.MIND_BOND_ACTIVE + 1;
				mind_intrude_timer = 0;
			}
		}
	}
	/// <summary>
	/// Turns the enemy friendly on team "A" and raises the seduced tally. The caller then sets
	/// MIND_SEDUCED, which starts FixedUpdate's 400-step bond counter from 0.
	/// </summary>
	public void Friendly() {
		TEAM = "A";
        MIND_STATE_HOSTILE = false;
        MIND_STATE_NEUTRAL = false;
        MIND_STATE_INTERFACE = false;
        MIND_STATE_ENEMY_VS_ENEMY = false;
        MIND_STATE_FRIENDLY = true;
		start_friendly = 0;
		GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY + 1;
		Debug.Log("ENEMIES_SEDUCED_TALLEY" + GlobalVars.ENEMIES_SEDUCED_TALLEY);

		GlobalVars.btn_timer = 0;
		enemyAnim.Play("idle_hostile");
		playerAudio.MindBondSeduce();
		enemyAudio.FriendlySound();
		playerAudio.MindSelect();

	}
	/// <summary>
	/// Resets the grid screen timer so the probe screen that FixedUpdate opens at step 100 starts
	/// fresh.
	/// </summary>
	public void Probed() {
		start_friendly = 0;

		GlobalVars.btn_timer = 0;
		GridScreenClass.screenTimer = 0;
		enemyAnim.Play("idle_hostile");
		playerAudio.MindBondEnterSound();
		playerAudio.MindBondingVoice();
		playerAudio.MindSelect();
		BEEN_PROBED = true;

	}
	/// <summary>
	/// Counts toward the seduced tally and sets trust to 0. The mist spawns 5 units to the right of
	/// the enemy whatever its facing.
	/// </summary>
	public void Nightmare() {
		start_friendly = 0;

		GlobalVars.btn_timer = 0;
		playerAudio.MindSelect();
		playerAudio.NightMareSound();
		playerAudio.MindBondEnterSound();
		enemyAnim.Play("hurt_nightmare");
		TRUST_RATE = 0;
		GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY + 1;
		GameObject mentalBreak = Instantiate(mistPreFab, new Vector2(enemyTran.position.x + 5, enemyTran.position.y), Quaternion.Euler(new Vector3(0,0,0)));
	}
	/// <summary>
	/// SoulSteal runs 4 seconds later through Invoke, which follows Time.timeScale. The enemy stays
	/// alive until then.
	/// </summary>
	public void MindCage() {
		start_friendly = 0;

		GlobalVars.btn_timer = 0;
		playerAudio.MindSelect();
		playerAudio.MindBondEnterSound();
		GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY + 1;
		Invoke("SoulSteal", 4.0f);
	}
	public void SoulSteal() {
		GameObject soulSteal = Instantiate(soulPreFab, new Vector2(enemyTran.position.x, enemyTran.position.y + 3), Quaternion.Euler(new Vector3(0,0,0)));
		enemyAnim.Play("KO_mind_cage");
		ENEMY_DEAD = true;
	}
	/// <summary>
	/// Zeroes every layer, jumps KO_two to its end (normalizedTime 1), spawns the explosion up and
	/// to the left, and hides the mesh.
	/// </summary>
	public void DeathByLaser() {
		enemyAnim.SetLayerWeight(0, 0);
		enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetLayerWeight(3, 0);
		Instantiate(explodePreFab,
		new Vector2(enemyTran.position.x - 2, enemyTran.position.y + 3), Quaternion.Euler(new Vector3(0,0,0)));
		enemyAnim.Play("KO_two", -1, 1);
		EnemyInvisible();
		enemyAudio.FleshExplodeSound();
		ENEMY_DEAD = true;
	}
	public void EnemyInvisible() {
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.enabled = false;
	}
	/// <summary>
	/// Acts only on an enemy flagged in the bond. It clears every confirm flag, so Update stops
	/// retrying the choice on later frames.
	/// </summary>
	public void PlayerRejected() {
		if (ENEMY_IN_MIND_BOND == true) {
			start_friendly = 0;
			GlobalVars.btn_timer = 0;
			playerAudio.MinorHurtYelpSound();
			BEEN_PROBED = false;
			GlobalVars.MIND_BOND_SEDUCE_CONFIRM = false;
			GlobalVars.MIND_BOND_RROBE_CONFIRM = false;
			GlobalVars.MIND_BOND_NIGHTMARE_CONFIRM = false;
			GlobalVars.MIND_BOND_CAGE_CONFIRM = false;
		}
	}
	/// <summary>
	/// An enemy not already friendly or fighting enemies turns hostile, on team "B", and starts a
	/// friendly attack spell. Otherwise only the attack flag is set.
	/// </summary>
	public void EnemyVsEnemy() {
		if (MIND_STATE_FRIENDLY == false && MIND_STATE_ENEMY_VS_ENEMY == false) {
			TEAM = "B";
			MIND_STATE_NEUTRAL = false;
			MIND_STATE_INTERFACE = false;
			MIND_STATE_HOSTILE = true;
			MIND_STATE_ENEMY_VS_ENEMY = true;
			FRIENDLY_ATTACK = true;
			FRIENDLY_WAIT_HERE = false;
			Debug.Log("ENEMY vs ENEMY!!!!");
			enemyAnim.SetLayerWeight(1, 0);
			enemyAnim.SetLayerWeight(2, 0);
			enemyAnim.SetTrigger("do_hostile");
			enemyAudio.HostileSound();
		} else {
			FRIENDLY_ATTACK = true;
		}
	}
	/// <summary>
	/// The shake coroutine runs on this enemy, so it stops if this object is disabled.
	/// </summary>
	public void camShake() {
		StartCoroutine (globalAudioObj.GetComponentInChildren<CamFollowPlayer>().Shake(0.4f, 0.4f));
    }

	/// <summary>
	/// Puts the enemy back to its Start snapshot: position, mind state, rates, team, health, facing
	/// and every counter. It then plays fall so the enemy drops into place.
	/// </summary>
	public void respawn() {
        Debug.Log("ENEMY_RESET");
		SightOfField.RESET_VISION = true;

		ALERTED_ENEMY = ALERTED_ENEMY_RESPAWN;

		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		meshRenderer.enabled = true;

        enemyTran.position = enemy_respawn_pos;
        enemyRB.velocity = new Vector2(0, 0);
		// Stops any pending TellEnemyRun call on the paired EnemyRun so it cannot fire after the
		// reset.
		enemy_run.CancelInvoke("TellEnemyRun");
		GlobalVars.MIND_BOND_ACTIVE = 0;
		MIND_STATE_NEUTRAL = MIND_STATE_NEUTRAL_RESPAWN;
		MIND_STATE_HOSTILE= MIND_STATE_HOSTILE_RESPAWN;
		MIND_STATE_FRIENDLY = MIND_STATE_FRIENDLY_RESPAWN;
		MIND_STATE_ENEMY_VS_ENEMY = MIND_STATE_ENEMY_VS_ENEMY_RESPAWN;

        EVADE_RATE = EVADE_RATE_RESPAWN;
        ATTACK_RATE = ATTACK_RATE_RESPAWN;
        TRUST_RATE = TRUST_RATE_RESPAWN;
		TEAM = TEAM_RESPAWN;
		FRIENDLY_ATTACK = false;
		FRIENDLY_WAIT_HERE = false;
		ENEMY_RESTRICTED = false;
		FRIENDLY_WAIT = false;
		DO_SPOT_ENEMY_ONCE = false;
		MIND_SEDUCED = false;
		BEEN_PROBED = false;

		start_friendly = 0;
		mind_intrude_timer = 0;
		ENEMY_PATROL_TIMER = 0;
		ENEMY_TAKE_DOWN = false;
        ENEMY_TAKE_DOWN_AIR = false;
		PLAYER_TAKE_DOWN = false;

        enemy_health = enemy_health_total;
		ENEMY_KO = false;
		ENEMY_DEAD = false;

		// FlipEnemy toggles facing, so a flip is done only when the current facing differs from
		// the starting one.
		if (START_ENEMY_FACING_LEFT == true && facingLeft == false) {
            FlipEnemy();
        } else if (START_ENEMY_FACING_LEFT == false && facingLeft == true) {
            FlipEnemy();
        }
		fall_timer = 0;
		attack_timer = 0;
		take_down_timer = 0;
        take_down_timer_air = 0;

		ai_delay_timer = 0;
		ai_delay_timer_2 = 0;
		ENEMY_CAN_TAKE_DOWN = true;

        enemyAnim.SetLayerWeight(1, 0);
		enemyAnim.SetLayerWeight(2, 0);
		enemyAnim.SetBool ("do_walk", false);
		enemyAnim.SetBool ("do_stalk", false);
		enemyAnim.Play("fall");
		Debug.Log("respawn enemy");
	}
}
