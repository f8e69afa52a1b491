/*
 * Holds a private child reference. Each frame it checks the global respawn flag but does nothing
 * with it, and Start is empty.
 */
using UnityEngine;

public class LaserShell : MonoBehaviour 
{

    //===============BEHAVIOUR
    [Header("BEHAVIOUR")]
    private GameObject childObj;
  
    // Use this for initialization
	void Start () 
    {
		
	}

    void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {

        }
        
    }
}
