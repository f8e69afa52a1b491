/*
 * Spawns a blood effect above the player and then removes itself. A caller invokes
 * ProjectileCollide, which instantiates the serialized prefab at the player's transform and
 * destroys this object. Unity also calls OnBecameInvisible once no camera renders the object, and
 * that destroys it the same way.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Collider2D))]
public class BloodEnemy : MonoBehaviour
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

        // Snapshot of the spawn position, taken once in Start; later movement does not update it.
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
        // Same x as the player, y raised by 2, no rotation: a player at (3, -1) gives blood at (3,
        // 1).
        GameObject blood = GameObject.Instantiate(bloodPreFab, new Vector2(player.GetComponent<Player>().playTransForm.position.x, 
            player.GetComponent<Player>().playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
        OnBecameInvisible();
    }

    public void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
