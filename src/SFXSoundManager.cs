/*
 * Global sound helper: Start publishes this instance and binds SFXSource to the required
 * AudioSource. Each call then swaps the clip on that one source and plays it.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFXSoundManager : MonoBehaviour
{

    public AudioSource SFXSource;
    public AudioSource DeathSND;
    public AudioSource JumpDamageSND;
    public AudioSource ShootDamageSND;

    public AudioClip BodyShoot;
    public AudioClip[] ChunkShoot;
    public static SFXSoundManager Instance { get; private set; }
    // Use this for initialization
    void Start()
    {
        Instance = this;
        SFXSource = GetComponent<AudioSource>();

        
    }

    public void ChunkShootSND()
    {
        // The int form of Random.Range excludes the top, so any clip can come up. The array needs
        // at least one clip.
        SFXSource.clip = ChunkShoot[Random.Range(0, ChunkShoot.Length)];
        SFXSource.Play();
    }
    public void BodyShootSND()
    {
        SFXSource.clip = BodyShoot;
        SFXSource.Play();
    }
}
