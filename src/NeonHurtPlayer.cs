/*
 * Hurts the player once each time a player collider enters this trigger. It knocks them away along
 * parentObj's facing and plays a hurt animation and a flesh impact sound. It can also draw blood
 * effects and subtract DAMAGE_AMOUNT from the shared player health.
 */
using UnityEngine;

public class NeonHurtPlayer : MonoBehaviour
{
    void Awake()
    {
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GlobalAudio>();
    }

    [Header("Player hurt")]
    [SerializeField]
    public bool DEDUCT_HEALTH_OF_PLAYER;
    [SerializeField]
    public int DAMAGE_AMOUNT;
    [SerializeField]
    public string PLAYER_ANIM_STATE;
    [SerializeField]
    public bool DRAW_BLOOD;
    [SerializeField]
    public bool DRAW_BLOOD_SPLATTER;
    [SerializeField]
    public bool DRAW_BLOOD_SPLURT;
    [SerializeField]
    public int HIT_BACK_FORCE;


    [HideInInspector]
    public GlobalAudio globalAudio;
    [HideInInspector]
    public Player player;
    [HideInInspector]
    public PlayerAudio playerAudio;

    [SerializeField]
    public BossChaseType parentObj;




    /// <summary>
    /// Enter fires once per collider, so a player_area and a player_evade_area entering separately
    /// each deal a hit.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player_area" || other.tag == "player_evade_area")
        {
            // Once health is 0 or below, hits are ignored entirely.
            if (Player.player_health > 0)
            {
                // Looked up from the collider's parents on each hit rather than cached in Awake.
                player = other.GetComponentInParent<Player>();
                playerAudio = other.GetComponentInParent<PlayerAudio>();

                // The sign follows the boss's facing; HIT_BACK_FORCE 300 while facing left gives
                // KNOCK_BACK -300.
                if (parentObj.FACING_RIGHT == false)
                {
                    player.KNOCK_BACK = -HIT_BACK_FORCE;
                }
                else
                {
                    player.KNOCK_BACK = HIT_BACK_FORCE;
                }


                // In these hanging, crawling, airborne and wall states, the configured animation
                // is replaced by hurt_minor on a full layer 1 with layer 2 muted.
                if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("hanging")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_air_attack")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker_air")
                    || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("onwall"))
                {
                    player.playerAnim.SetLayerWeight(1, 1.0f);
                    player.playerAnim.SetLayerWeight(2, 0.0f);
                    player.playerAnim.Play("hurt_minor");
                }
                else
                {
                    // A layer of -1 with normalized time 0 restarts the configured state from its
                    // beginning, even if it is already playing.
                    player.playerAnim.Play(PLAYER_ANIM_STATE, -1, 0f);
                }

                playerAudio.FleshImpactSound();

                if (DRAW_BLOOD == true)
                {
                    player.DrawBloodPlayer();
                }

                if (DRAW_BLOOD_SPLURT == true)
                {
                    player.DrawBloodSplurtPlayer();
                }

                if (DRAW_BLOOD_SPLATTER == true)
                {
                    player.DrawBloodSplatterPlayer();
                }

                if (DEDUCT_HEALTH_OF_PLAYER == true)
                {
                    // Not clamped: 10 health minus a DAMAGE_AMOUNT of 25 leaves -15.
                    Player.player_health -= DAMAGE_AMOUNT;
                }
            }
        }
    }

}
