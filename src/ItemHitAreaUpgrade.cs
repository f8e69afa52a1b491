/*
 * Counts player attacks against the parent ItemUpgrade in the same way as the plain item's hit
 * area. Any of seven player damage tags fires do_hit, plays an impact sound, adds one to
 * itemTalley and spawns a glass effect at this object's position. The player is looked up by tag
 * in Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ItemHitAreaUpgrade : MonoBehaviour
{
    [SerializeField] private ItemUpgrade item;         // Parent 
    [SerializeField] public GameObject glassFx;

    [SerializeField] private Player player;
    [SerializeField] private Transform playerTarget;

    /// <summary>
    /// Finds the player, and its transform as the target, by the "player" tag.
    /// </summary>
    private void Start()
    {
        // If no object is tagged player, GetComponent or transform is called on null and throws.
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
                                col.gameObject.tag == "player_damage_dynamic" )
        {
            item.itemAnim.SetTrigger("do_hit");

            item.ImpactSound();

            // Each qualifying trigger entry adds one, so a damage collider that leaves and enters
            // again counts twice.
            item.itemTalley++;

            Debug.Log("item: ouch!item_hp: " + item.itemTalley);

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
