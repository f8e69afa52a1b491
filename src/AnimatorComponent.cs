using UnityEngine;

/// <summary>
/// Grabs the Animator component attached to this Game Object.
/// Saves it into the anim variable to reference and control animations.
/// Animations are controlled by changing parameters of the animator.
/// </summary>
public class AnimatorComponent : MonoBehaviour
{
    /// <summary>
    /// Reference to the Animator component obtained from the Game Object this script is attatched to.
    /// </summary>
    [HideInInspector]
    public Animator anim;

    /// <summary>
    /// This method is automatically called when the script instance is loaded.
    /// </summary>
    void Awake()
    {
        // Searches only this GameObject, not its children; anim stays null if no Animator is
        // attached.
        anim = this.GetComponent<Animator>();
    }
}
