/*
 * Places a blood prefab above the player and removes this object once ProjectileCollide is called.
 * Start caches the attached components and the starting position. OnBecameInvisible, which Unity
 * raises when no camera sees the object, is also called directly to do the removal.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class BloodPlayer : MonoBehaviour
{
    [SerializeField]
    private GameObject bloodPreFab;
    [SerializeField]
    private GameObject player;
    private Rigidbody2D projectileRB;
    private Transform projectilePos;
    private Animator projectileAnim;
    private Vector2 ProjTrans;
    private Vector2 direction;
    private bool facing;
    private bool HAS_COLLIDED;

    // Start is called before the first frame update
    void Start()
    {
        projectileRB = this.GetComponent<Rigidbody2D>();
        projectilePos = this.GetComponent<Transform>();
        projectileAnim = this.GetComponent<Animator>();

        // Captured once in Start; it keeps the spawn position even after the object moves.
        ProjTrans = new Vector2(projectilePos.position.x, projectilePos.position.y);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void FixedUpdate()
    {
    }

    public void initialized(Vector2 direction)
    {
        this.direction = direction; 
    }

    public void ProjectileCollide()
    {
        // Offsets only y by 2: a player at (1.5, 0) gets blood at (1.5, 2).
        GameObject blood = GameObject.Instantiate(bloodPreFab, new Vector2(player.GetComponent<Player>().playTransForm.position.x, 
            player.GetComponent<Player>().playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
        OnBecameInvisible();
    }

    public void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
