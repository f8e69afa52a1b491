/*
 * Serializable quest record holding an active flag, title, description and reward text assets, a
 * case level, a name, and camera and audio references.
 */
using UnityEngine;

[System.Serializable]
public class Main_Quest
{
    public bool isActive;
    public TextAsset Title;
    public TextAsset Description;
    public TextAsset reward;
    public int case_level;
    public string name;
    [HideInInspector]
    public GameObject mainCam;
    [HideInInspector]
    public GlobalAudio globalAudio;

    private void Awake()
    {
        mainCam = GameObject.FindGameObjectWithTag("MainCamera");
        globalAudio = mainCam.GetComponent<GlobalAudio>();
    }

    public static void UpdateQuest()
    {
    }
}
