/*
 * Watches its own Animator and, once the fade-out clip has played through, returns it to the
 * default state and hides the parent object.
 */
using UnityEngine;

public class BlackScreenBehaviour : MonoBehaviour 
{

  [SerializeField]
  public GameObject screenParent;
  private Animator screenAnim;

  
	void Start ()
    {
	    screenAnim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {

        if(screenAnim.GetCurrentAnimatorStateInfo(0).IsName("black_screen_fade_out"))
        {
            // normalizedTime reaches 1 at the end of one full pass of the clip.
            if (screenAnim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                screenAnim.Play("black_screen_default");
                screenParent.SetActive(false);
            }
        }

	}
}
