/*
 * Drives the resolution entry of the settings screen. Start copies the platform's
 * Screen.resolutions into three parallel arrays and shows the entry at the shared cursor
 * MENU_LIST. Update runs only while GlobalVars.MENU_SETTINGS is set and SettingsScreen.MENU_COUNT
 * points at this entry. While it runs, it shows the left and right arrows by cursor position and
 * applies the chosen resolution when the settings confirm timer reads 1.
 */
using UnityEngine.UI;
using UnityEngine;

public class MenuResolution : MonoBehaviour
{

    Animator menuAnim;
    [SerializeField] public GameObject globalAudio;
    [SerializeField] GameObject player;
    [SerializeField] public Text resolution_data;
    [SerializeField] public GameObject arrowLeft, arrowRight;
    [SerializeField] public float[] resolution_values_width, resolution_values_height, resolution_values_refresh_rate;
    /// <summary>
    /// These are statics, so every instance shares the same cursor and bound, and other classes can
    /// read and move them. MENU_LIST indexes resolutionsGlobal and the three value arrays, and
    /// MENU_LIST_TOTAL is filled in Start.
    /// </summary>
    public static int MENU_LIST_TOTAL, MENU_LIST = 0;
    /// <summary>
    /// Write index for the copy loop in Start. It begins at 0 as a field default and is only
    /// advanced there.
    /// </summary>
    int i;
    Resolution[] resolutionsGlobal;

    // Start is called before the first frame update
    void Start()
    {
        menuAnim = GetComponent<Animator>();

        // This replaces whatever was assigned in the inspector. The object tagged MainCamera must
        // carry a GlobalAudio component for the confirm sound in Update.
        globalAudio = GameObject.FindGameObjectWithTag("MainCamera");
        player = GameObject.FindGameObjectWithTag("player");


        arrowLeft.SetActive(false);
        arrowRight.SetActive(false);

        // The Resolution array is kept for Screen.SetResolution, and the float arrays are sized to
        // the same length, so index i refers to the same mode in all four.
        Resolution[] resolutions = Screen.resolutions;
        resolutionsGlobal = resolutions;

        // The total is the last index, where the cursor stops.
        MENU_LIST_TOTAL = resolutions.Length - 1;

        resolution_values_width = new float[resolutions.Length];
        resolution_values_height = new float[resolutions.Length];
        resolution_values_refresh_rate = new float[resolutions.Length];



        foreach (Resolution resolution in resolutions)
        {
            print(resolution.width + "x" + resolution.height + "i :refresh rate: " + resolution.refreshRate + "i: " + i);

            resolution_values_width[i] = resolution.width;
            resolution_values_height[i] = resolution.height;
            resolution_values_refresh_rate[i] = resolution.refreshRate;


            i++;
        }
        // Indexing with MENU_LIST here needs at least one resolution and a cursor between 0 and
        // Length-1.
        resolution_data.text = resolution_values_width[MENU_LIST].ToString() + " X " + resolution_values_height[MENU_LIST].ToString() + "   Refresh rate: " + resolution_values_refresh_rate[MENU_LIST].ToString() + "Hz";


    }
    // Update is called once per frame
    void Update()
    {
        if (GlobalVars.MENU_SETTINGS)
        {
            if (SettingsScreen.MENU_COUNT == 0)
            {
                menuAnim.Play("menu_resolution_idle");

                if (player.GetComponent<Player>().btn_attack_one_active)
                {

                }

                // With 5 resolutions, MENU_LIST_TOTAL is 4. At 0 only the right arrow shows, at 4
                // only the left shows, and at 1 to 3 both show.
                if (MENU_LIST == 0)
                {
                    arrowLeft.SetActive(false);
                }
                else
                {
                    arrowLeft.SetActive(true);
                }



                // The right arrow hides on the last entry.
                if (MENU_LIST >= MENU_LIST_TOTAL)
                {
                    arrowRight.SetActive(false);
                }
                else
                {
                    arrowRight.SetActive(true);
                }

                // Comparing the timer to exactly 1 rather than to any nonzero value means the
                // resolution is applied on a single timer value, not on every frame the timer is
                // running.
                if (SettingsScreen.BTN_CONFIRM_TIMER == 1)
                {
                    // Width, height and refresh rate come from the original Resolution entry
                    // rather than the float copies, and the mode is applied fullscreen.
                    Screen.SetResolution(resolutionsGlobal[MENU_LIST].width, resolutionsGlobal[MENU_LIST].height, true, resolutionsGlobal[MENU_LIST].refreshRate);
                    resolution_data.text = resolution_values_width[MENU_LIST].ToString() + " X " + resolution_values_height[MENU_LIST].ToString() + "   Refresh rate: " + resolution_values_refresh_rate[MENU_LIST].ToString() + "Hz";
                    globalAudio.GetComponent<GlobalAudio>().MenuSelect();

                }


            }
            else
            {
                // When the cursor is on another settings entry, this one drops to static and hides
                // both arrows.
                menuAnim.Play("menu_resolution_static");
                arrowLeft.SetActive(false);
                arrowRight.SetActive(false);

            }
        }






    }
}
