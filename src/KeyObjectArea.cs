/*
 * Works as the trigger area of a key object the player can carry. While the player stays inside,
 * it shows a pick-up tutorial one time. It then checks that the object is not already picked up,
 * that nothing is being carried, and that the stance button was tapped while the key animator is
 * in an off state. If so, it plays a standing or crawling pick-up on player animator layer 8,
 * raises the shared KeyObject.OBJECTS_HELD count and marks the key as picked up. A global respawn
 * makes the tutorial show again. Touching ground or metal platforms plays the key's landing sound.
 */
using UnityEngine;

public class KeyObjectArea : MonoBehaviour 
{

    [HideInInspector] private Player player; 
    [HideInInspector] private GameObject globlVars;
    [SerializeField] private KeyObject keyParentClass; 

    /// <summary>
    /// True once this area has shown the tutorial. Update clears it on every respawn.
    /// </summary>
    private bool DO_ONCE;


    void Update ()
    {
        if (GlobalVars.RESPAWN_ENEMIES == true)
        {
            DO_ONCE = false;
        }

        
    }


     void OnTriggerStay2D(Collider2D col)
     {

        if (col.gameObject.tag == "player")
         {

            // The player reference is fetched again on each step from the collider that is
            // currently inside.
            player = col.gameObject.GetComponent<Player>();

            // This runs on every physics step while the player stays inside. Without DO_ONCE, the
            // tutorial would restart and queue a new 12 second ClearTutorial call on every step.
            if (GlobalVars.FIRST_TIME_PICK_UP_OBJECT == true && DO_ONCE == false)
            {
                keyParentClass.tutBox.GetComponent<TutorialBox>().DisplayDialogue("pick_up_object");
                // ClearTutorial is invoked by name, so renaming that method leaves the dialogue on
                // screen.
                Invoke("ClearTutorial", 12.0f);
                DO_ONCE = true;
            }


            if (keyParentClass.OBJECT_PICKED_UP == false)
            {


                //check that player isnt carrying anything
                if (player.playerAnim.GetCurrentAnimatorStateInfo(8).IsTag("carrying") == false && (KeyObject.OBJECTS_HELD == 0))
                {


                    if (keyParentClass.keyAnim.GetCurrentAnimatorStateInfo(0).IsTag("off") && player.btn_stance_TAP_active ==    true)

                    {

                        if (player.playerAnim.GetCurrentAnimatorStateInfo(8).IsTag("carrying") == false)

                        {

                            //============PLAYER STAND

                            if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsTag("can_attack"))

                            {

                                // A weight of 1 makes layer 8 fully visible, so the pick-up
                                // animation plays over the base layer.
                                player.playerAnim.SetLayerWeight(8, 1);
                                player.playerAnim.Play("pick_up");
                                player.playerAnim.Play("mind_bond_exit");
                                // The global count and this key's flag change together. This
                                // blocks both this area and other key areas on their next trigger
                                // step.
                                KeyObject.OBJECTS_HELD++;
                                keyParentClass.OBJECT_PICKED_UP = true;

                            }

                            //============PLAYER CRAWL
                            else if (player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_idle") && player.playerAnim.GetCurrentAnimatorStateInfo(8).IsTag("carrying") == false ||  player.playerAnim.GetCurrentAnimatorStateInfo(0).IsName("crawl_walk") && player.playerAnim.GetCurrentAnimatorStateInfo(8).IsTag("carrying") == false)

                            {
                                player.playerAnim.SetLayerWeight(8, 1);
                                player.playerAnim.Play("pick_up_crawl");
                                KeyObject.OBJECTS_HELD++;
                                keyParentClass.OBJECT_PICKED_UP = true;
                            }


                        }
                    }
                }
            }
         }
     }

    private void OnTriggerEnter2D(Collider2D col)
     {
        if (col.gameObject.tag == "platform_ground" || col.gameObject.tag == "platform_metal")
        {
            // Platform contact only plays a sound. It does not change any pick-up state.
            keyParentClass.LandSound();
        }
    }

    public void ClearTutorial()
    {
        keyParentClass.tutBox.GetComponent<TutorialBox>().HideDialogue();
    }
}
