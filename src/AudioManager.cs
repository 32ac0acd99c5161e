using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioSource music;

    [SerializeField]
    private AudioSource dieSound;

    private void Start()
    {
        EnableMusic();
    }

    public void EnableMusic()
    {
        music.Play();
    }

    public void DisableMusic()
    {
        music.Stop();
    }

    public void PlayDieSound()
    {
        dieSound.Play();
    }
}
