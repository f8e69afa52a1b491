using UnityEngine;

/// <summary>
/// Data pad of the cyber lab. Sable_Cyber_Labs_A sets ACTIVE once the desktop video has played,
/// at a checkpoint, and on a return after the clue was saved.
/// </summary>
public class DataPad : MonoBehaviour
{
    [Header("ACTIVE - set by the room once the clue is found")]
    [SerializeField]
    public bool ACTIVE;
}
