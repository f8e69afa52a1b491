/*
 * Drives a soul-cage pickup. Six seconds after start it begins homing on the object tagged player.
 * On touching the player it plays an absorb animation and a player sound, then, for TYPE DYNASTY
 * or NOIR, sets the static player health and swaps the player's skin, attachments and animator
 * controller. Destroying the assigned mistPreFab is scheduled six seconds after contact, or two
 * seconds out on each fixed tick that the global respawn flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulCageParticle : MonoBehaviour 
{
    private Animator soulAnim;
    [SerializeField]
    private AnimatorOverrideController DynastyHuru;
    [SerializeField]
    private AnimatorOverrideController NoirHuru;
    [SerializeField]
    private GameObject itemPreFab;
    private Vector3 lookDirection;
    private const float EPSION = 0.1F;

    public bool DO_MOVEMENT;

    // AUDIO
    public AudioSource SoundChannel;
    private Player player;
    [SerializeField]
    private AudioClip mistSound;
    [SerializeField]
    private AudioClip absorbSound;
    [SerializeField]
    private GameObject mistPreFab;

    // source position and timer
    [SerializeField]
    public Transform target;
    [SerializeField]
    private Rigidbody2D soulRB;
    private float speed = 6f;

    // TYPE
    [SerializeField]
    public string TYPE = "DEFAULT";

    void Start ()
    {
        soulAnim = GetComponent<Animator>();
        // The target is found once here and FixedUpdate uses it without a null check, so an object
        // tagged player must exist at start.
        target = GameObject.FindGameObjectWithTag("player").transform;
        Invoke("Load", 6f);
    }

    void FixedUpdate()
    {
        if (GlobalVars.DO_RESPAWN_TIMER)
        {
            // A new call is scheduled on every tick the flag stays true, so several Unload calls
            // can be queued.
            Invoke("Unload", 2f);
        }

        // Homing stops within 0.1 units of the target. Time.deltaTime inside FixedUpdate is the
        // fixed step, so a 0.02 s step moves 6 × 0.02 = 0.12 units per tick. Translate uses local
        // axes by default, so the world-space direction holds only while the object is unrotated.
        if (DO_MOVEMENT)
        {
            // VECTOR DISTANCE
            if ((transform.position - target.position).magnitude > EPSION)
            {
                // direction of travel
                lookDirection = (target.position - transform.position).normalized;

                // Translation
                transform.Translate(lookDirection * Time.deltaTime * speed);
            }
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "player")
        {
            player = other.gameObject.GetComponent<Player>();
            soulAnim.Play("soul_absorb_cage");
            player.playerAudio.MindCageGotYou();

            if (TYPE == "DYNASTY")
            {
                // player_health is set through the type, so the value is shared rather than stored
                // on this player instance.
                Player.player_health = 4;
                player.playerAnim.SetLayerWeight(6, 0);
                player.pSkeleton.skeleton.SetSkin("DynastySkin");
                player.playerAnim.runtimeAnimatorController = DynastyHuru as RuntimeAnimatorController;
                player.pSkeleton.skeleton.SetAttachment("DynastySkin/Dynasty_claw", "DynastySkin/Dynasty_claw");
                player.pSkeleton.skeleton.SetAttachment("DynastySkin/Dynasty_claw2", "DynastySkin/Dynasty_claw");
                player.SKIN_HUNTER = 1;


            }

            if (TYPE == "NOIR")
            {
                Player.player_health = 2;
                player.playerAnim.SetLayerWeight(6, 0);
                player.pSkeleton.skeleton.SetSkin("NoirDressSkin");
                // Resets bones and slots to setup pose after the skin change, before the
                // attachments below are set.
                player.pSkeleton.skeleton.SetToSetupPose();
                player.playerAnim.runtimeAnimatorController = player.HuruController;
                // Only this second assignment stays in effect, leaving the NOIR override
                // controller on the player.
                player.playerAnim.runtimeAnimatorController = NoirHuru as RuntimeAnimatorController;
                player.pSkeleton.skeleton.SetAttachment("Bone_hat", "hat");
                player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_left", "dress_overlay_left");
                player.pSkeleton.skeleton.SetAttachment("NoirSkin/dress_overlay_right", "dress_overlay_right");


                player.playerAnim.SetLayerWeight(9, 1f);
                player.playerAnim.Play("cape_idle");
                player.SKIN_HUNTER = 2;
            }

            // Any other TYPE, including the default value, gets only the animation and sound.
            // Every contact schedules Unload six seconds later.
            Invoke("Unload", 6f);
        }
    }

    public void SoulCageSound()
    {
        this.SoundChannel.clip = this.mistSound;
        this.SoundChannel.Stop();
        this.SoundChannel.PlayDelayed(0f);
    }

    public void SoulCageAbsorbSound()
    {
        this.SoundChannel.clip = this.absorbSound;
        this.SoundChannel.Stop();
        this.SoundChannel.PlayDelayed(0f);
    }
    public void Load()
    {
        DO_MOVEMENT = true;
    }

    public void Unload()
    {
        // Destroys the assigned mistPreFab object, not this component's own object.
        Destroy(mistPreFab);
        Debug.Log("unload soul cage");
    }

    public void OnBecameInvisible()
    {
    }
}
