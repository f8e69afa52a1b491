/*
 * When the player enters this trigger, it heals one point if health is below the maximum and
 * refills the seduced count. It then plays the absorb animation, the parent item's collect sound
 * and its collected state, whether or not healing happened.
 */
using UnityEngine;

public class ItemHealthAbsorb : MonoBehaviour
{
    [SerializeField] private Item parentObj = default;
    private Player player;


    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "player")
        {
            player = col.gameObject.GetComponent<Player>();

            if(Player.player_health < player.player_max_health)
            {
                Player.player_health++;
                GlobalVars.ENEMIES_SEDUCED_TALLEY = GlobalVars.ENEMIES_SEDUCED_TALLEY_MAX;
            }

            player.playerAnim.SetLayerWeight(1, 1);
            player.playerAnim.Play("huru_absorb_item");

            parentObj.CollectSound();

            parentObj.itemAnim.Play("item_collected");
        }
    }
}
