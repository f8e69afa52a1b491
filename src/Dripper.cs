/*
 * Plays a configured animator state on start and destroys the assigned parent object DestroyTime
 * seconds later.
 */
using UnityEngine;

public class Dripper : MonoBehaviour
{                      
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public Rigidbody2D r2D;
    [SerializeField]
    public string ANIM_STATE;
    [SerializeField]
    public GameObject ParentObj;
    [SerializeField]
    public int DestroyTime;

    // Start is called before the first frame update
    void Start()
    {
        anim = this.GetComponent<Animator>();
        r2D = this.GetComponent<Rigidbody2D>();

        anim.Play(ANIM_STATE);

        // Invoke finds UnloadSmoke by its name string, so renaming that method stops the timed
        // destroy.
        Invoke("UnloadSmoke", DestroyTime);
    }

    public void UnloadSmoke()
    {
        Destroy(ParentObj);
    }
}
