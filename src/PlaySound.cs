/*
 * Plays one of five assigned clips on this object's AudioSource when the matching method is
 * called. Overlapping calls mix, because PlayOneShot does not stop sounds that are already
 * playing.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
    public AudioClip ButtonBTC;
    public AudioClip Sell;
    public AudioClip Buy;
    public AudioClip Full;
    public AudioClip Achievement;
    AudioSource audioSource;


    // Start is called before the first frame update
    void Start()
    {
        // The source is set here, so the Play methods need Start to have run first.
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayCoinSound()
    {
        audioSource.PlayOneShot(ButtonBTC, 1f);
    }

    public void PlaySellSound()
    {
        audioSource.PlayOneShot(Sell, 1f);
    }

    public void PlayBuySound()
    {
        audioSource.PlayOneShot(Buy, 10f);
    }

    public void PlayFullSound()
    {
        audioSource.PlayOneShot(Full, 1f);
    }

    public void PlayAchievementSound()
    {
        audioSource.PlayOneShot(Achievement, 1f);
    }
}
