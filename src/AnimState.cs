using UnityEngine;

/// <summary>
/// Animation switch below a Populous crowd NPC. PopulousState sets DISABLE while it plays its own
/// state on the NPC, so the normal animation is not played over it; Populous clears it when the NPC
/// resets.
/// </summary>
public class AnimState : MonoBehaviour
{
    [Header("DISABLE - TRUE while another script drives the NPC's animation")]
    [SerializeField]
    public bool DISABLE;
}
