using UnityEngine;
public class GridScreen : MonoBehaviour
{
    public static bool DO_SCREEN = false;
    [SerializeField] private GameObject screen;
    [SerializeField] private Player player;

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if(DO_SCREEN)
        {
            screen.SetActive(true);
        }
        else
        {
        }

    }
}
