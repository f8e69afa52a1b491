/*
 * Closes an NPC conversation when its Dynamic_btns is activated. On the first activated frame,
 * Update hides the optional objects, clears SHOP_CONTROLLER, spawns the white-screen animation
 * near the camera and schedules DoExit one second later. DoExit hides the NPC's dialogue box,
 * hands control back to the player and clears BTN_ACTIVATED. Clearing that flag sends Update to
 * the else branch, which shows obj_00 and obj_01 again and resets TOGGLE.
 */
using UnityEngine;

public class Dynamic_btn_Exit : MonoBehaviour
{
    [Header("Dynamicbtn Menu")]
    [SerializeField] private DynamicMenu Menu;

    [Header("Dynamicbtn Ref")]
    [SerializeField] private Dynamic_btns btn;

    [SerializeField] private GameObject whiteScreenAnimOBJ;
    [HideInInspector] private GameObject cam;

    [Header("NPC")]
    [SerializeField] private NPC npc;

    [Header("Sound ref")]
    [SerializeField] private GlobalAudio globalAudio;

    [Header("Should object(s) vanish? Useful for puzzle elements no longer being valid")]
    [SerializeField] private GameObject obj_00;
    [SerializeField] private GameObject obj_01;
    [HideInInspector] private bool TOGGLE;

    private void Start()
    {

        // cam is found in Start, which runs before the first Update, so it is ready before any
        // press reaches the Instantiate below.
        cam = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void Awake()
    {
    }


    private void Update()
    {
        if (GlobalVars.RESPAWN_ENEMIES)
        {
            btn.BTN_ACTIVATED = false;
            TOGGLE = false;
        }

        if (btn.BTN_ACTIVATED == true)
        {
            if (TOGGLE == false)
            {
                if(obj_00 != null)
                { obj_00.SetActive(false); }

                if (obj_01 != null)
                { obj_01.SetActive(false); }

                GlobalVars.SHOP_CONTROLLER = false;

                // The spawn point is the camera shifted 3 units left and 2 units up; for example,
                // a camera at (10, 5) gives (7, 7).
                Instantiate(whiteScreenAnimOBJ, new Vector2(cam.transform.position.x - 3f, cam.transform.position.y + 2f), Quaternion.Euler(new Vector3(0, 0, 0)));
                // TOGGLE stays true until DoExit runs, so the one-second call is scheduled once
                // per press rather than on every frame of the delay.
                Invoke("DoExit", 1f);
                TOGGLE = true;
            }
        }


        else
        {
            if (obj_00 != null)
            { obj_00.SetActive(true); }

            if (obj_01 != null)
            { obj_01.SetActive(true); }

            TOGGLE = false;
        }
    }

    private void DoExit()
    {
        npc.dialogueObj.GetComponent<DialogueBox>().HideDialogue();
        GlobalVars.PLAYER_CONTROLLER = true;
        GlobalVars.SHOP_CONTROLLER = false;
        TOGGLE = false;
        btn.BTN_ACTIVATED = false;
    }
}
