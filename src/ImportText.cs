using UnityEngine;

/// <summary>
/// Has no behaviour. Adding it to an object changes nothing.
/// </summary>
public class ImportText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
