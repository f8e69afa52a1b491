/*
 * Turns a living player into the slope state when their feet overlap this object, makes them face
 * right and tilts them toward the slope's angle. While a sliding-tagged state plays, it pushes
 * them to the right on every step.
 */
using UnityEngine;

public class SlopeL : MonoBehaviour
{
    private Player player;
    private SentientEnemy enemy;

    private void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "player_feet_area" && Player.PLAYER_ALIVE)
        {
            player = col.gameObject.GetComponentInParent<Player>();
            // Only from states tagged can_attack, linker, evaded or crawling. Jumps and falls pass
            // through unchanged.
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("linker") 
                || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("evaded") || player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("crawling"))
            {
                player.playerAnim.Play("slope");

                if (player.facingRight == false)
                {
                    player.FlipPlayer();
                }
                Quaternion StartRot = transform.rotation;
                // The slope's z angle in degrees is read from eulerAngles and passed to Euler.
                Quaternion EndRot = Quaternion.Euler(0.0f, 0.0f, transform.eulerAngles.z);
                // StartRot is the slope's own rotation and EndRot rebuilds it from the z angle
                // alone, so for a slope turned only about z the player simply takes the slope's
                // tilt. The lerp factor is Time.deltaTime × 10, for example 0.2 at 50 fps.
                player.playTransForm.rotation = Quaternion.Lerp(StartRot, EndRot, Time.deltaTime * 10.0f);

            }
            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("sliding"))
            {
                 // A force of 400 to the right is added on every physics step of the slide.
                 player.playerRB.AddForce(new Vector2(400, 0));
            }
        }
    }
}
