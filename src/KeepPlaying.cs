/*
 * Music player that survives scene loads, with start and stop calls for its AudioSource.
 */
using UnityEngine;

public class KeepPlaying : MonoBehaviour
{
private AudioSource _audioSource;
    
    /// <summary>
    /// Marking the object persistent keeps the music going across SceneManager loads.
    /// </summary>
    void Awake()
    {
         DontDestroyOnLoad(transform.gameObject);  
        _audioSource = GetComponent<AudioSource>();
    }
    
    public void PlayMusic() {
        
        // Repeated calls while already playing do nothing, so the track does not restart.
        if (_audioSource.isPlaying) return;
            _audioSource.Play();
    }
    
    public void StopMusic()
    {
        _audioSource.Stop();
    }
    
}
