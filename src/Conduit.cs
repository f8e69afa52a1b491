using UnityEngine;

public class Conduit : MonoBehaviour
{
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public bool KEY_INSERTED;

    [SerializeField]
    public string CONDUIT_TYPE;

    public AudioSource channel_01;
    public AudioSource channel_02;
    public AudioClip power_active;
    private void Start()
    {
        // Stays null if this GameObject has no Animator.
        anim = GetComponent<Animator>();
    }
    private void Update()
    {

    }
    public void PowerUpSound()
    {
        channel_02.clip = power_active;
        // Skipping Play while the channel is sounding keeps repeated calls from restarting it.
        if (!channel_02.isPlaying)
        {
            channel_02.Play();
        }
    }
}
