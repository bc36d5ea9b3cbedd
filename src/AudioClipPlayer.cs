/*
 * Plays three sound effects through static calls, so callers need no reference to the component.
 * Awake stores the instance and its AudioSource in statics, and each Play method reads clip and
 * volume from that stored instance.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    public AudioClip    itsFlipClip;
    public float        itsFlipVolume;
    public AudioClip    itsHitClip;
    public float        itsHitVolume;
    public AudioClip    itsClearClip;
    public float        itsClearVolume;

    static AudioClipPlayer  itsPlayerInstance;
    static AudioSource      itsAudio;

    void Awake()
    {
        // If several instances exist, the one that woke last serves every call.
        itsPlayerInstance=this;
        itsAudio=GetComponent<AudioSource>( );
    }
    public static void PlayFlip()
    {
        itsAudio.PlayOneShot( itsPlayerInstance.itsFlipClip,itsPlayerInstance.itsFlipVolume );    
    }
    public static void PlayHit()
    {
        itsAudio.PlayOneShot( itsPlayerInstance.itsHitClip,itsPlayerInstance.itsHitVolume );    
    }
    public static void PlayClear()
    {
        itsAudio.PlayOneShot( itsPlayerInstance.itsClearClip,itsPlayerInstance.itsClearVolume );    
    }
}
