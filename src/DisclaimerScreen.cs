/*
 * Start, Update and fadeOut all have empty bodies, so the component does nothing.
 */
using UnityEngine;

public class DisclaimerScreen : MonoBehaviour
{
    private void Start()
    {
    
    }

    private void Update()
    {

    }

    public void fadeOut()
    {

    }
}
