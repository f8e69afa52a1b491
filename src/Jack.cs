using UnityEngine;

/// <summary>
/// Plug-in jack of the street fight room. Sable_Avenue sets ACTIVE once the second wave is
/// knocked out, and its DoJackSapwn repeat waits for ACTIVE to be clear before it sets it again.
/// </summary>
public class Jack : MonoBehaviour
{
    [Header("ACTIVE - set by the room once the jack can be used")]
    [SerializeField]
    public bool ACTIVE;
}
