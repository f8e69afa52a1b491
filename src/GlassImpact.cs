/*
 * Launches a glass fragment with a velocity picked at random when it starts. It is destroyed once
 * it leaves camera view or while the global enemy-respawn flag is set.
 */
using UnityEngine;

public class GlassImpact : MonoBehaviour
{
    [SerializeField]
    private GameObject parentObj;
    private int random;
    public Rigidbody2D glassRB;

    // Start is called before the first frame update
    void Start()
    {
        glassRB = this.GetComponent<Rigidbody2D>();
        // Activates the serialized parent before the velocity is assigned.
        parentObj.SetActive(true);
        
        random = Random.Range(0, 3);

        if(random == 0)
        {
            glassRB.velocity = new Vector2(5f, -2f);
        }

        if (random == 1)
        {
            glassRB.velocity = new Vector2(-5f, -2f);
        }

        if (random == 2)
        {
            glassRB.velocity = new Vector2(5f, 2f);
        }

        if (random == 3)
        {
            glassRB.velocity = new Vector2(5f, 2f);
        }   
    }

    private void Update()
    {
        // Checked every frame, so all fragments are cleared on any frame the flag is set.
        if(GlobalVars.RESPAWN_ENEMIES)
        {
            this.OnBecameInvisible();
        }
    }

    public void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
