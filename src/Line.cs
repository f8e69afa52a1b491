using UnityEngine;

public class Line : MonoBehaviour
{
    /// <summary>
    /// Two end points set in the inspector; this class has no logic of its own.
    /// </summary>
    public Vector3 p0;
    public Vector3 p1;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
