/*
 * Counts player attacks against the parent Item. Any collider carrying one of seven player damage
 * tags fires the item's do_hit trigger, plays a random impact sound, adds one to itemTalley and
 * spawns a glass effect. Item.Update later turns that count into crack and break animations. The
 * player is looked up by tag in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ItemHitArea : MonoBehaviour
{
    [SerializeField] private Item item;         // Parent 
    [SerializeField] public GameObject glassFx;

    [SerializeField] private Player player;
    [SerializeField] private Transform playerTarget;

    /// <summary>
    /// Finds the player, and its transform as the target, by the "player" tag.
    /// </summary>
    private void Start()
    {
        // Looks up the same tag twice; if no object is tagged player, GetComponent or transform is
        // called on null and throws.
        player = GameObject.FindGameObjectWithTag("player").GetComponent<Player>();
        playerTarget = GameObject.FindGameObjectWithTag("player").transform;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "player_damage_mid" || 
            col.gameObject.tag == "player_damage_01" ||
                col.gameObject.tag == "player_damage_mid_01" ||
                    col.gameObject.tag == "player_damage_medium" ||
                        col.gameObject.tag == "player_damage_heavy" ||
                            col.gameObject.tag == "player_dmg_upwards" ||
                                 col.gameObject.tag == "player_damage_dynamic")
        {
            item.itemAnim.SetTrigger("do_hit");

            item.ImpactSound();

            item.itemTalley++;

            Debug.Log("item: ouch!item_hp: " + item.itemTalley);

            // Both facing values spawn the same effect at this hit area's position with no
            // rotation.
            if (player.facingRight == false)
            {
                GameObject go = Instantiate(glassFx, new Vector2(transform.position.x, transform.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));
            }
            else if (player.GetComponent<Player>().facingRight == true)
            {
                GameObject go = Instantiate(glassFx, new Vector2(transform.position.x, transform.position.y), Quaternion.Euler(new Vector3(0, 0, 0)));
            }
        }

    }
}
