/*
 * Only logs a message while a hostile enemy stays inside this trigger and the game is not
 * hard-paused; it changes no state.
 */
using UnityEngine;


public class PlayerCloseAttackCollision : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "enemy")
        {
            if (GlobalVars.PAUSE_HARD == false)
            {
                if (other.gameObject.GetComponent<SentientEnemy>().MIND_STATE_HOSTILE == true)
                {
                    Debug.Log("HURT ENEMY!!!!!!!");
                    return;
                }
            }
        }
    }
}
