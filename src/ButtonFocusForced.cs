/*
 * Each frame sets the assigned button back to interactable, so anything that disables it is undone
 * on the next Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonFocusForced : MonoBehaviour
{
    public Button button;
    private GameObject lastselect;

    void Start()
    {
        lastselect = new GameObject();
    }

    void Update()
    {
        if(!button.interactable)
        {
            button.interactable = true;
        } 
        if (!button.interactable)
        {
            button.interactable = true;
        }
        
    }
}
