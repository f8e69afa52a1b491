/*
 * Pushes the player back while they overlap this barrier. Each physics step it zeroes their
 * velocity, then adds a horizontal force toward the way Parent faces and a vertical force of minus
 * gravity_total.
 */
using UnityEngine;

public class BarrierFront : MonoBehaviour
{
    void Awake()
    {
        // Needs an object tagged player that carries a Player component when this object wakes.
        player = GameObject.FindGameObjectWithTag("player").GetComponent<Player>();
    }

    [HideInInspector]
    private Player player;
    [SerializeField]
    public BossChaseType Parent;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "player_area" || other.gameObject.tag == "player")
        {
            player.playerRB.velocity = new Vector2(0.0f, 0.0f);

            if (Parent.FACING_RIGHT == false)
            {
                player.playerRB.AddForce(new Vector2(-680.0f, (-player.gravity_total)));
            }
            else
            {
                player.playerRB.AddForce(new Vector2(690.0f, (-player.gravity_total)));
            }
        }
    }
}
