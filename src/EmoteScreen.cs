/*
 * Switches the screen object on when the player enters emote while idle or a button confirm is
 * pending. DO_SCREEN latches after the first activation and is cleared when the condition drops,
 * so SetActive(true) runs once per entry; this class never hides the screen.
 */
using UnityEngine;

public class EmoteScreen : MonoBehaviour {

    [SerializeField]
    private GameObject screen;
    [SerializeField]
    private Player player;

    private bool DO_SCREEN;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        if((player.btn_emote_active && player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("idle"))
            || GlobalVars.BTN_CONFIRM)
        {
            if(!DO_SCREEN)
            {
                screen.SetActive(true);
                DO_SCREEN = true;
            }

        }
        else
        {
            DO_SCREEN = false;
        }

    }

}
