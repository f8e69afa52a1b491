/*
 * Mirror of the left slope. It puts a living player whose feet overlap this object into the slope
 * state, makes them face left and tilts them to the slope. During a sliding-tagged state it pushes
 * them left on every step.
 */
using UnityEngine;

public class SlopeR : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "player_feet_area" && Player.PLAYER_ALIVE)
        {
            player = col.gameObject.GetComponentInParent<Player>();
            // Only from states tagged can_attack, linker, evaded or crawling.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") 
                || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling"))
            {
                player.playerAnim.Play("slope");

                if (player.facingRight == true)
                {
                    player.FlipPlayer();
                }
                Quaternion StartRot = transform.rotation;
                Quaternion EndRot = Quaternion.Euler(0.0f, 0.0f, transform.eulerAngles.z);
                // The lerp uses the slope's own rotation and its z-only rebuild, with factor
                // Time.deltaTime × 10 (0.2 at 50 fps).
                player.playTransForm.rotation = Quaternion.Lerp(StartRot, EndRot, Time.deltaTime * 10.0f);
            }
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding"))
            {
                // A force of 400 to the left is added on every step while a sliding-tagged state
                // plays.
                player.playerRB.AddForce(new Vector2(-400, 0));
            }
        }
    }


}
