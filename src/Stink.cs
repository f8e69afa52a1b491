/*
 * Creates a timed area that makes townsfolk react. For each collider tagged denizen staying inside
 * while TEAM is B or ALL, it plays a bad-smell emote if that denizen is not already emoting and is
 * walking or free to act. The object destroys itself after STINK_DURATION seconds.
 */
using UnityEngine;

public class Stink : MonoBehaviour
{
    [Header("Which side? Player (A/ALL), NPC (B/ALL) or ENEMY(B/ALL)")]
    [SerializeField]
    public string TEAM;
    [Header("Duration of stink")]
    [SerializeField]
    public int STINK_DURATION;
    [HideInInspector]
    private GameObject denizenOBJ;
    [HideInInspector]
    public Populous denizen;

    void Awake()
    {
        denizenOBJ = GameObject.FindGameObjectWithTag("denizen");
    }

        // Use this for initialization
        void Start ()
    {
        // The integer duration is taken as seconds.
        Invoke("DestroyMe", STINK_DURATION);
    }
	

    void OnTriggerStay2D(Collider2D other)
    {

        // NPC
        if (other.gameObject.tag == "denizen")
        {
            denizen = other.GetComponent<Populous>();

            if (TEAM == "B" || TEAM == "ALL")
            {
                if (denizen.anim.GetCurrentAnimatorStateInfo(3).IsTag("not_emoting"))
                {
                    if (denizen.anim.GetCurrentAnimatorStateInfo(0).IsTag("walking") ||
                        denizen.anim.GetCurrentAnimatorStateInfo(0).IsTag("can_do"))
                    {
                        // Layer 3 gets full weight and layer 2 none before the emote plays on it.
                        denizen.anim.SetLayerWeight(3, 1f);
                        denizen.anim.SetLayerWeight(2, 0f);
                        denizen.anim.Play("Populous_emote_smelt_bad");
                    }
                }
                    


            }


        }

    }

    void DestroyMe()
    {
        Destroy(gameObject);
    }

}
