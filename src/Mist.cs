/*
 * Plays a mist clip through an assigned AudioSource and destroys its object on request or once its
 * renderer leaves every camera.
 */
using UnityEngine;

public class Mist : MonoBehaviour
{
    private Animator mistAnim;
    public AudioSource SoundChannel;
    // AUDIO
    [SerializeField]
    private AudioClip mistSound;
    [SerializeField]
    private GameObject mistPreFab;

    void Start()
    {
        mistAnim = GetComponent<Animator>();
    }
    
    // AUDIO
    public void MistSound()
    {
        this.SoundChannel.clip = this.mistSound;
        // Stopping first makes a call during playback restart the clip from the beginning.
        this.SoundChannel.Stop();
        this.SoundChannel.PlayDelayed(0f);
    }

    // UnLoad()
    public void Unload()
    {
        Destroy(gameObject);
        Debug.Log("unload mist");
    }

    public void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
