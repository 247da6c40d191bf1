/*
 * Plays all sound effects through one shared AudioSource and keeps a second source,
 * mainaudioSource, whose volume and mute are set separately. Each SOUND_TYPE maps to one clip
 * field, and PlaySound, IsPlaying and StopPlaySound each repeat that mapping, so a new type must
 * be added to all three switches. Because effects share one source, starting a sound cuts off
 * whatever that source was playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TSSoundController : MonoBehaviour
{
    public enum SOUND_TYPE {  CLICK, GAME_OVER, GAME_WIN, SOUND_TRACK,GOBACK, DROPIN, PICKUP, CAPTURE }
    public AudioSource audioSource;
    public AudioSource mainaudioSource;
    public AudioClip clickClip;
    public AudioClip gameoverClip;
    public AudioClip gamewinClip;
    public AudioClip soundtrackClip;
    public AudioClip gobackClip;
    public AudioClip dropinClip;
    public AudioClip pickupClip;
    public AudioClip captureClip;
    public static TSSoundController s_instance = null;
    public static TSSoundController Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = (TSSoundController)FindObjectOfType(typeof(TSSoundController));
            }
            return s_instance;
        }
    }
    /// <summary>
    /// Volume is reset to 0.7 on every call, overriding any other setting on this source.
    /// SOUND_TRACK also plays through this source rather than mainaudioSource, so any later effect
    /// replaces it.
    /// </summary>
    public void PlaySound(TSSoundController.SOUND_TYPE soundType)
    {
        audioSource.volume = 0.7f;
        switch (soundType)
        {
            case SOUND_TYPE.CLICK:
                audioSource.clip = clickClip;
                break;
            case SOUND_TYPE.GAME_OVER:
                audioSource.clip = gameoverClip;
                break;
            case SOUND_TYPE.GAME_WIN:
                audioSource.clip = gamewinClip;
                break;
            case SOUND_TYPE.SOUND_TRACK:
                audioSource.clip = soundtrackClip;
                break;
            case SOUND_TYPE.PICKUP:
                audioSource.clip = pickupClip;
                break;
            case SOUND_TYPE.GOBACK:
                audioSource.clip = gobackClip;
                break;
            case SOUND_TYPE.DROPIN:
                audioSource.clip = dropinClip;
                break;
            case SOUND_TYPE.CAPTURE:
                audioSource.clip = captureClip;
                break;
            default:
                audioSource.clip = clickClip;
                break;
        }
        audioSource.Play();
    }
    /// <summary>
    /// Returns true only when the shared source is playing and its current clip belongs to this
    /// type; types mapped to the same clip cannot be told apart.
    /// </summary>
    public bool IsPlaying(TSSoundController.SOUND_TYPE soundType)
    {
        AudioClip clip;
        switch (soundType)
        {
            case SOUND_TYPE.CLICK:
                clip = clickClip;
                break;
            case SOUND_TYPE.GAME_OVER:
                clip = gameoverClip;
                break;
            case SOUND_TYPE.GAME_WIN:
                clip = gamewinClip;
                break;
            case SOUND_TYPE.SOUND_TRACK:
                clip = soundtrackClip;
                break;
            case SOUND_TYPE.PICKUP:
                clip = pickupClip;
                break;
            case SOUND_TYPE.GOBACK:
                clip = gobackClip;
                break;
            case SOUND_TYPE.DROPIN:
                clip = dropinClip;
                break;
            case SOUND_TYPE.CAPTURE:
                clip = captureClip;
                break;
            default:
                clip = clickClip;
                break;
        }
        return audioSource.isPlaying && audioSource.clip == clip;
    }

    /// <summary>
    /// Stops the shared source only while it is playing this sound's clip.
    /// </summary>
    public void StopPlaySound(TSSoundController.SOUND_TYPE soundType)
    {
        AudioClip clip;
        switch (soundType)
        {
            case SOUND_TYPE.CLICK:
                clip = clickClip;
                break;
            case SOUND_TYPE.GAME_OVER:
                clip = gameoverClip;
                break;
            case SOUND_TYPE.GAME_WIN:
                clip = gamewinClip;
                break;
            case SOUND_TYPE.SOUND_TRACK:
                clip = soundtrackClip;
                break;
            case SOUND_TYPE.PICKUP:
                clip = pickupClip;
                break;
            case SOUND_TYPE.GOBACK:
                clip = gobackClip;
                break;
            case SOUND_TYPE.DROPIN:
                clip = dropinClip;
                break;
            case SOUND_TYPE.CAPTURE:
                clip = captureClip;
                break;
            default:
                clip = clickClip;
                break;
        }
        // Compares the assigned clip rather than isPlaying; calling Stop on an idle source has no
        // effect.
        if (audioSource.clip == clip)
        {
            audioSource.Stop();
        }
    }

    /// <summary>
    /// Mutes or unmutes both sources together. PlaySound still assigns and plays clips while muted,
    /// but without sound.
    /// </summary>
    public void MuteAllSound(bool muteStatus)
    {
        audioSource.mute = muteStatus;
        mainaudioSource.mute = muteStatus;
    }

    /// <summary>
    /// Lowers only mainaudioSource, to 0.15, and ResumeMainVol restores it to 0.66. Effects on
    /// audioSource stay at 0.7.
    /// </summary>
    public void SubMainVol()
    {
        mainaudioSource.volume = 0.15f;
    }

    public void ResumeMainVol()
    {
        mainaudioSource.volume = 0.66f;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
