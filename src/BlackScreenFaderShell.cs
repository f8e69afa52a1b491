/*
 * Reactivates the fader child and loading icon whenever either static fade flag is set. It only
 * reads the flags, so this repeats every frame until other code clears them.
 */
using UnityEngine;

public class BlackScreenFaderShell : MonoBehaviour 
{
    [SerializeField]
    private GameObject childObj;
    [SerializeField]
    private GameObject loadingIcon;



	// Update is called once per frame
	void Update () 
    {

      if(BlackScreenFader.BLACK_SCREEN_FADE_IN)
        {
            childObj.SetActive(true);
            loadingIcon.SetActive(true);
            
        }

        if(BlackScreenFader.BLACK_SCREEN_FADE_OUT)
        {
            childObj.SetActive(true);
            loadingIcon.SetActive(true);
            
        }

      
     
	}
}
