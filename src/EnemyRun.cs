using UnityEngine;


/// <summary>
/// Zone on a fighter that starts and stops its run toward the player area or toward target
/// fighters.
/// </summary>
public class EnemyRun : MonoBehaviour
{
    [SerializeField]private SentientEnemy enemy;
    [HideInInspector]private bool DO_TASK;
    [HideInInspector]private int do_taks_timer;
    [HideInInspector]private int do_taks_timer_total = 5;
    private float MaxDistance = 100;
    private float distance;

    public SentientEnemy otherEnemy;

    /// <summary>
    /// This name is not a Unity message, so Unity never calls it.
    /// </summary>
    private void OnTriggerEnterD (Collider2D other)
    {
        
    }

    private void OnTriggerStay2D (Collider2D other)
    {
        if(other.tag == "player_area"){
            if(!enemy.FRIENDLY_ATTACK){
                TellEnemyRun ();
            }
        }

        if(other.tag == "enemy"){
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();
            // && binds tighter than ||, so this means (friendly and attacking) or
            // enemy-versus-enemy.
            if(enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK || enemy.MIND_STATE_ENEMY_VS_ENEMY){
                if(otherEnemy.MIND_STATE_NEUTRAL || otherEnemy.MIND_STATE_HOSTILE || otherEnemy.MIND_STATE_FRIENDLY){
                    // Dead or knocked-out targets are not chased.
                    if(!otherEnemy.ENEMY_DEAD && !otherEnemy.ENEMY_KO){
                        distance = Vector2.Distance(enemy.transform.position, otherEnemy.transform.position);
                        // MaxDistance is in world units; at 100 almost any overlapping fighter
                        // passes.
                        if(distance < MaxDistance){
                            TellEnemyRunToEnemy();
                        }
                    }
                }
            }
        }else if(other.tag == "enemy_interactive"){
            if(!other.GetComponent<FireWall>().DEACTIVATED){
                if(enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK || enemy.MIND_STATE_ENEMY_VS_ENEMY){
                    TellEnemyRunToEnemy();
                }
            }
        }
    }

   private void OnTriggerExit2D (Collider2D other)
    {
        if(other.tag == "player_area"){
            if(!enemy.FRIENDLY_ATTACK){
                // Checks every 0.1 s until a stop succeeds or a run cancels it; calling this again
                // may stack extra repeats.
                InvokeRepeating("TellEnemyStopRun", 0.0f, 0.1f);
            }
        }

        if(other.tag == "enemy" && enemy.FRIENDLY_ATTACK){
            otherEnemy = other.gameObject.GetComponent<SentientEnemy>();
            if(enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK && !enemy.FRIENDLY_WAIT_HERE){
                if(otherEnemy.MIND_STATE_NEUTRAL || otherEnemy.MIND_STATE_HOSTILE){
                    InvokeRepeating("TellEnemyStopRun", 0.0f, 0.1f);
                }
            }
        }else if(other.tag == "enemy_interactive" && enemy.FRIENDLY_ATTACK && enemy.MIND_STATE_FRIENDLY && enemy.FRIENDLY_ATTACK && !enemy.FRIENDLY_WAIT_HERE){
            enemy.StopRun();
        }
    }
        
    private void TellEnemyRun ()
    {
        if(enemy.MIND_STATE_HOSTILE || enemy.MIND_STATE_FRIENDLY){
            if(!enemy.FRIENDLY_WAIT_HERE){
               if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile") || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle")){
                     // Cancels any pending stop polling so it cannot halt the run that starts
                     // here.
                     CancelInvoke("TellEnemyStopRun");
                     enemy.Run (); 
                }
            }
       }
           
    }

    private void TellEnemyRunToEnemy ()
    {
        // A run toward a target only starts from idle_hostile, which keeps it from cutting into
        // other actions.
        if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile")){
            CancelInvoke("TellEnemyStopRun");
            enemy.ai_delay_timer = 0;
            enemy.Run ();
            CancelInvoke("TellEnemyRun");
        }
            
    }

    private void TellEnemyStopRun ()
    {
        if(enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("stalk")
            || enemy.enemyAnim.GetCurrentAnimatorStateInfo(0).IsName("idle_hostile"))
        {
            CancelInvoke("TellEnemyRun");
            // Stops only from stalk or idle_hostile, so a stop does not break into an attack or
            // other animation.
            enemy.StopRun (); 
        }
    }
}
