/*
 * Times a short-lived particle effect in fixed ticks: emission stops after 30 ticks and the object
 * destroys itself after 80. The same destruction also runs if its renderer leaves every camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class MindParticles : MonoBehaviour
{
    [SerializeField]
    private GameObject partPreFab;
    [SerializeField]
    private ParticleSystem particle;
    [SerializeField]
    private Player player;
    // projectile
    private Rigidbody2D projectileRB;
    private Transform projectilePos;
    private Animator projectileAnim;
    // Projectiles options
    private Vector2 ProjTrans;
    private Vector2 direction;
    private bool facing;
    private bool HAS_COLLIDED;
    private int PartTimer;
    // player instance
    private GameObject playerInstance;
    
	// Use this for initialization
	void Start ()
    {
        playerInstance = GameObject.Find("player");
        projectilePos = GetComponent<Transform>();
        projectileAnim = GetComponent<Animator>();
        ProjTrans = new Vector2(projectilePos.position.x, projectilePos.position.y);	
	}

    void FixedUpdate()
    {
        // Counts from zero on each new instance, so both thresholds measure ticks since spawn;
        // ticks 31 to 80 let particles already emitted play out.
        PartTimer++;

        if(PartTimer > 30)
        {
            particle.Stop();
        }

        if(PartTimer > 80)
        {
            OnBecameInvisible();
        }
    }

    // init
    public void initialized(Vector2 direction)
    {
        // Stores the caller's direction on this instance.
        this.direction = direction;
    }

    /// <summary>
    /// OnBecameInvisible is called when the renderer is no longer visible by any camera.
    /// </summary>
    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
