/*
 * Plays the intro clip at the main camera and starts gameplay when the clip ends, or at once if no
 * clip is set. Any key press skips ahead.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{
    public AudioClip introAudio;
    
    void Start()
    {
        if (introAudio != null)
        {
            AudioSource.PlayClipAtPoint(introAudio, Camera.main.transform.position);
            Invoke("StartGame", introAudio.length);
        }
        else
        {
            StartGame();
        }
    }
    
    void StartGame()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.StartGameplay();
        }
    }
    
    // Пропуск интро по нажатию любой клавиши
    void Update()
    {
        if (Input.anyKeyDown)
        {
            // Cancels the pending timed call so StartGame does not run again when the clip
            // finishes.
            CancelInvoke("StartGame");
            StartGame();
        }
    }
}
