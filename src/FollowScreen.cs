/*
 * Keeps an assigned object at a fixed offset from the camera tagged MainCamera every frame. If the
 * destroy flag is set, it destroys that object after a set delay, and the following then stops.
 */
using UnityEngine;

public class FollowScreen : MonoBehaviour
{

    //===============BEHAVIOUR
    [Header("PREFABOBJECT THAT FOLLOWES")]
    [SerializeField] private GameObject screenObj;
    [Header("DESTROY OBJECT?")]
    [SerializeField] private bool DESTORY_OBJECT; 
    [SerializeField] private float TIME_OF_DESRUCTION;

    [HideInInspector] private GameObject screen;

    // Use this for initialization
    void Start()
    {

        screen = GameObject.FindGameObjectWithTag("MainCamera");
        
        if(DESTORY_OBJECT == true)
        {
            Invoke("DestroyMe", TIME_OF_DESRUCTION);
        }
    }

    // Update is called once per frame
    void Update()
    {

        // After DestroyMe runs, Unity's overloaded null check treats the destroyed object as null,
        // so this return stops the following.
        if (screenObj == null) return;
        // The offset is 2 left, 2 down and 8 forward of the camera. For example, a camera at (10,
        // 5, -10) puts the object at (8, 3, -2).
        screenObj.transform.position = new Vector3(screen.transform.position.x - 2, screen.transform.position.y - 2, screen.transform.position.z + 8);
    }

    void DestroyMe()
    {
        Destroy(screenObj);
    }
}
