/*
 * Destroys whichever object is assigned to ParentObj, not necessarily its own.
 */
using UnityEngine;

public class SmokeSeed : MonoBehaviour
{
    [SerializeField]
    private GameObject ParentObj;
    private void SmokeUnload()
    {
        Destroy(ParentObj);
    }
}
