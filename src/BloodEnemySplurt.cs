/*
 * Spawns the blood prefab two units above the player on a collision call, then destroys itself;
 * going off-screen destroys it as well. Only a Collider2D is required on this object, not a
 * Rigidbody2D.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class BloodEnemySplurt : MonoBehaviour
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
        // With no Rigidbody2D attached, GetComponent returns null here.
        projectileRB = this.GetComponent<Rigidbody2D>();
        projectilePos = this.GetComponent<Transform>();
        projectileAnim = this.GetComponent<Animator>();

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
        // A player at (-4, 2) yields blood at (-4, 4), with zero rotation.
        GameObject blood = GameObject.Instantiate(bloodPreFab, new Vector2(player.GetComponent<Player>().playTransForm.position.x, 
            player.GetComponent<Player>().playTransForm.position.y + 2), Quaternion.Euler(new Vector3(0, 0, 0)));
        OnBecameInvisible();
    }

    public void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
