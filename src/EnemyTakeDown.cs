/*
 * While a collider with either configured tag stays in this trigger and the shared static player
 * health is at least 1, plays the parent enemy's animation state, sets its BossChaseType attach
 * flag and calls the player's death method.
 */
using UnityEngine;

public class EnemyTakeDown : MonoBehaviour
{
	[Header ("Game Enemy Class - object to use")]	
	[SerializeField]
	private GameObject ParentObj;

	[HideInInspector]
	public Animator parentAnim;	

	[Header ("Collider WITH TAG")]	
	[SerializeField]
	private string TAG_1;		

	[SerializeField]
	private string TAG_2;			

	[Header ("ANIMATION STATES")]
	[SerializeField]
	private string ENEMY_ANIM_STATE;

	[HideInInspector]
	private GameObject playerObj;	

	[HideInInspector]
	public Player player; 		

	void Awake()
	{
		// Access PARENT OBJECT Component
		parentAnim = ParentObj.GetComponent<Animator>();
		player = GameObject.FindGameObjectWithTag("player").GetComponent<Player>();
	}

	void OnTriggerStay2D (Collider2D other)
	{
		// OnTriggerStay2D fires on each physics step during contact, so this block repeats for as
		// long as the tag matches and health stays at 1 or more.
		if (other.gameObject.tag == TAG_1 || other.gameObject.tag == TAG_2) 
		{
			if (Player.player_health >=1)
			{
				// RUN EFFECT
				parentAnim.Play (ENEMY_ANIM_STATE);
				ParentObj.GetComponent<BossChaseType>().ATTACH_PLAYER_TO_GRAPPLE = true;
				player.DeathByNeonHeart ();
			}	
		}
	}





}
