using UnityEngine;
using UnityEngine.UI;

public class MenuGraphics : MonoBehaviour
{
    private Animator menuAnim;
    [SerializeField] public GameObject globalAudio;
    [SerializeField] private GameObject player;
    [SerializeField] public Text string_data;
    [SerializeField] public GameObject arrowLeft;
    [SerializeField] public GameObject arrowRight;
    private string[] names;
    private int i=0;
    private int[] graphic_levels;

    //controlls the menu
    public static int MENU_LIST = 0;
    //controlls limit for graphic level output
    public static int MENU_LIST_TOTAL;

    void Start()
    {
        MENU_LIST = QualitySettings.GetQualityLevel();
        //update UI text
        string_data.text = "Graphics Level: " + QualitySettings.GetQualityLevel();
        menuAnim = GetComponent<Animator>();
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("player");
        arrowLeft.SetActive(false);
        arrowRight.SetActive(false);
    }
    //build graphics large menu
    void OnGUI()
    {
        names = QualitySettings.names;
        for (i = 0; i < names.Length; i++)
        {
            if (GUILayout.Button(names[i]))
            {
                QualitySettings.SetQualityLevel(i, false);
            }
            // The total is the last level's index, where the cursor stops.
            MENU_LIST_TOTAL = i;
            Debug.Log("GRAPHIC MENU_LIST_TOTAL: " + MENU_LIST_TOTAL + "G_LEVELS" + graphic_levels);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.MENU_SETTINGS == true)
        {
            if (SettingsScreen.MENU_COUNT == 1)
            {
                menuAnim.Play("menu_graphics_idle");
                if(SettingsScreen.BTN_CONFIRM_TIMER == 1)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuSelect();
                }
                if (player.GetComponent<Player>().btn_attack_one_active == true)
                {
                    globalAudio.GetComponent<GlobalAudio>().MenuConfirm();
                }
                
                //logic for arrow keys
                if (MENU_LIST == 0)
                {
                    arrowLeft.SetActive(false);
                }else {
                    arrowLeft.SetActive(true);
                }
                // Right arrow hides once MENU_LIST reaches MENU_LIST_TOTAL, the last selectable
                // level by that count.
                if(MENU_LIST >= MENU_LIST_TOTAL)
                {
                    arrowRight.SetActive(false);
                }else {
                    arrowRight.SetActive(true);
                }

                if(SettingsScreen.BTN_CONFIRM_TIMER == 1)
                {
                    // Applies the quality level without the expensive changes, as the false
                    // argument asks, on the first frame of a move.
                    QualitySettings.SetQualityLevel(MENU_LIST, false);
                    //update UI text                    
                    string_data.text = "Graphics Level: " + MENU_LIST;
                    //action
                    globalAudio.GetComponent<GlobalAudio>().MenuSelect();
                }
            }
            else
                if (SettingsScreen.MENU_COUNT != 1)
                {
                    menuAnim.Play("menu_graphics_static");
                    arrowLeft.SetActive(false);
                    arrowRight.SetActive(false);
                }
        }
    }
}
