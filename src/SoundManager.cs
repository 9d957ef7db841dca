using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public AudioClip music;

    public AudioClip bonusAudio;
    public AudioClip boxAudio;
    public AudioClip restartLVL;
    public AudioClip nextLVL;

    private AudioSource audioSource;

    public enum Sounds
    {
        Bonus,
        Box,
        RestartLVL,
        NextLVL
    }

    void Awake()
    {
        // A SoundManager carried over from an earlier scene meets the new scene's copy here; the
        // new copy is destroyed to keep a single music source.
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(gameObject);
        }
        
      
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        
        // Keeps music and sounds playing across the scene loads in GameManager.
        DontDestroyOnLoad(gameObject);
        
        audioSource.PlayOneShot(music);
    }

    // Update is called once per frame
    void Update()
    {
    }


    /// <summary>
    /// Clips share one AudioSource through PlayOneShot, so they overlap instead of cutting each
    /// other off.
    /// </summary>
    public void PlaySound(Sounds sound)
    {
        switch (sound)
        {
            case Sounds.Bonus:
                audioSource.PlayOneShot(bonusAudio);
                break;
            case Sounds.Box:
                audioSource.PlayOneShot(boxAudio);
                break;
            case Sounds.RestartLVL:
                audioSource.PlayOneShot(restartLVL);
                break;
            case Sounds.NextLVL:
                audioSource.PlayOneShot(nextLVL);
                break;
            default:
                break;
        }
    }
    
    
}
