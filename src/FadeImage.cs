using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades its UI Image out: once START_FADING is set, the colour's alpha drops to 0 over FADE_TIME
/// seconds of scaled time.
/// </summary>
public class FadeImage : MonoBehaviour
{
    [Header("SET TRUE TO START THE FADE OUT")]
    public bool START_FADING;

    [Header("FADE OUT TIME - seconds from full alpha to none")]
    [SerializeField]
    public float FADE_TIME = 1.0f;

    [HideInInspector]
    private Image image;

    private void Awake()
    {
        image = GetComponent<Image>();
    }

    private void Update()
    {
        if (START_FADING)
        {
            Color fade = image.color;
            fade.a = fade.a - (Time.deltaTime / FADE_TIME);
            if (fade.a <= 0f)
            {
                // Fully faded: the request is done, so the flag is cleared.
                fade.a = 0f;
                START_FADING = false;
                Debug.Log("FADE IMAGE DONE: " + gameObject.name);
            }
            image.color = fade;
        }
    }
}
