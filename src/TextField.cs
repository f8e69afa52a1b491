/*
 * Refreshes three UI labels every frame from the linked enemy's trust rate, mind resistance and
 * soul alignment.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextField : MonoBehaviour
{
    [SerializeField]
    private Text trust;
    [SerializeField]
    private Text mind_resistance;
    [SerializeField]
    private Text soul;
    [SerializeField]
    private SentientEnemy enemy;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        trust.text = ("Trust: " + enemy.TRUST_RATE);
        mind_resistance.text = ("Resistance: " + enemy.MIND_RESISTANCE);

        // IS_EVIL of 1 or less shows good, 2 shows neutral and 3 shows evil; any higher value
        // leaves the soul label with its last text.
        if(enemy.IS_EVIL <= 1)
        {
            soul.text = "Soul: GOOD SOUL";
        }
        else if(enemy.IS_EVIL == 2)
        {
            soul.text = "Soul: NEUTRAL SOUL";
        }
        else if (enemy.IS_EVIL == 3)
        {
            soul.text = "Soul: EVIL SOUL";
        }
    }
}
