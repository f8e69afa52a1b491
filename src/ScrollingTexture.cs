/*
 * Scrolls this renderer's main texture along both axes at separate speeds every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingTexture : MonoBehaviour
{
    // COLOR SELECTORS
    [HideInInspector]
    private Color color;

    [Header("TEXTURE MOVEMENT & SPEED")]
    public float scrollSpeed = 0.5F;
    public float scrollSpeed2 = 0.5F;
    private Renderer materialObj;

    [Header("TEXTURE Alpha")]
    public float alpha = 0.5F;

    // Use this for initialization
    void Start()
    {
        materialObj = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {

        // The offset comes from total elapsed time rather than summed per-frame steps. At speed
        // 0.5 after 4 s the offset is 2, which a repeating texture shows the same as 0.
        float offset = Time.time * this.scrollSpeed;
        float offset2 = Time.time * this.scrollSpeed2;
        materialObj.material.mainTextureOffset = new Vector2(offset, offset2);
    }
}
