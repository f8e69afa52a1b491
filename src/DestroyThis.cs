/*
 * Starts when the scene starts: finds the object tagged MainCamera and, if the destroy flag is
 * set, destroys the assigned object after the set number of seconds.
 */
using UnityEngine;

public class DestroyThis : MonoBehaviour
{

    //===============BEHAVIOUR
    [Header("PREFABOBJECT THAT FOLLOWES")]
    [SerializeField]
    private GameObject screenObj;
    [Header("DESTROY OBJECT?")]
    [SerializeField]
    private bool DESTORY_OBJECT;
    [SerializeField]
    private float TIME_OF_DESRUCTION;

    [HideInInspector]
    private GameObject screen;

    // Use this for initialization
    void Start()
    {

        screen = GameObject.FindGameObjectWithTag("MainCamera");

        if(DESTORY_OBJECT == true)
        {
            // Invoke finds DestroyMe by its name, so renaming that method stops the destruction
            // without any error.
            Invoke("DestroyMe", TIME_OF_DESRUCTION);
        }
    }

    void DestroyMe()
    {
        Destroy(screenObj);
    }

   }
