using UnityEngine;

/// <summary>
/// Stops this particle from colliding with the player and keeps its body asleep.
/// </summary>
public class IgnorePlayer : MonoBehaviour
{
    public Collider2D playerCollider;
    public Rigidbody2D particleRB;
    // Start is called before the first frame update
    void Start()
    {
        particleRB = this.GetComponent<Rigidbody2D>();
        // Requires an object tagged player that has a Player component when this starts.
        playerCollider = GameObject.FindGameObjectWithTag("player").GetComponent<Player>().pCollider2D;
    }

    // Update is called once per frame
    void Update()
    {
        // Put to sleep every frame, so physics never moves this body.
        particleRB.Sleep();
        Physics2D.IgnoreCollision(this.GetComponent<Collider2D>(), playerCollider);
    }
}
