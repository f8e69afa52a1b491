/*
 * Plays a mist or absorb clip through an assigned AudioSource, restarting the clip on each call,
 * and destroys the assigned itemPreFab object when Unload runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulSpew : MonoBehaviour 
{
    [SerializeField]
    private GameObject itemPreFab;

    // AUDIO
    public AudioSource SoundChannel;
    [SerializeField]
    private AudioClip mistSound;
    [SerializeField]
    private AudioClip absorbSound;


    public void SoulCageSound()
    {
        this.SoundChannel.clip = this.mistSound;
        this.SoundChannel.Stop();
        this.SoundChannel.PlayDelayed(0f);
    }

    public void SoulCageAbsorbSound()
    {
        this.SoundChannel.clip = this.absorbSound;
        this.SoundChannel.Stop();
        this.SoundChannel.PlayDelayed(0f);
    }

    public void Unload()
    {
        // Destroys the assigned object, not necessarily this one.
        Destroy(itemPreFab);
        Debug.Log("unload soul spew");
    }
}
