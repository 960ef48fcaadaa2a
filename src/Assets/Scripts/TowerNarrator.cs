/*
 * Plays narrator lines for tower levels, one clip at a time, through a single AudioSource. Update
 * works out the level from mana with the same thresholds as the tower and queues the matching clip
 * when the level rises. PlayNarration does the same on request. Both go through a coroutine that
 * keeps isPlaying true for the delay plus the clip's length.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections;

public class TowerNarrator : MonoBehaviour
{
    [Header("Реплики рассказчика")]
    public AudioClip narration_01;  // Первичное погружение
    public AudioClip narration_02;  // Инициация
    public AudioClip narration_03;  // Расширение
    
    [Header("Настройки")]
    public AudioSource audioSource;
    public float delayBeforeNarration = 0.3f;  // Задержка перед диктором после клика
    public bool playOnStart = true;
    
    private int currentLevel = 0;
    private bool isPlaying = false;
    
    void Start()
    {
        // Если AudioSource не назначен, ищем на этом объекте
        if (audioSource == null)
        {
            // Falls back to an AudioSource on this object, and adds one if none exists, so a
            // source is set before any clip plays.
            audioSource = GetComponent<AudioSource>();
        }
        
        // Если всё равно не найден, создаём
        if (audioSource == null)
        {
            audioSource = gameObject.AddComponent<AudioSource>();
        }
        
        // Можно сразу проиграть первую реплику
        if (playOnStart && narration_01 != null)
        {
            StartCoroutine(PlayNarrationDelayed(narration_01, 1f));
            // Without this, the first Update would still move the level to 1, but silently,
            // because PlayUpgradeNarration has no clip for level 1.
            currentLevel = 1;
        }
    }
    
    void Update()
    {
        // Level checks pause while a clip is waiting or playing, and any rise is handled after
        // playback ends. A jump from level 1 straight to 3 therefore plays only the level-3 clip.
        if (GameManager.Instance == null || isPlaying) return;
        
        // Проверяем уровень башни по мане
        int mana = GameManager.Instance.GetCurrentMana();
        int towerLevel = GetTowerLevel(mana);
        
        // Если уровень изменился, проигрываем реплику
        if (towerLevel > currentLevel)
        {
            PlayUpgradeNarration(towerLevel);
            // The level moves forward even when no clip is assigned, so that level's line is never
            // tried again.
            currentLevel = towerLevel;
        }
    }
    
    int GetTowerLevel(int mana)
    {
        if (mana >= 500) return 3;
        if (mana >= 100) return 2;
        return 1;
    }
    
    void PlayUpgradeNarration(int level)
    {
        AudioClip clipToPlay = null;
        
        switch (level)
        {
            case 2:
                clipToPlay = narration_02;
                break;
            case 3:
                clipToPlay = narration_03;
                break;
        }
        
        if (clipToPlay != null && !isPlaying)
        {
            StartCoroutine(PlayNarrationDelayed(clipToPlay, delayBeforeNarration));
        }
    }
    
    IEnumerator PlayNarrationDelayed(AudioClip clip, float delay)
    {
        isPlaying = true;
        
        // Ждём задержку
        yield return new WaitForSeconds(delay);
        
        // Проигрываем реплику
        audioSource.clip = clip;
        audioSource.Play();
        
        // Logs the clip name and its length to one decimal place.
        Debug.Log($"🎙️ Диктор: {clip.name} ({clip.length:F1} сек)");
        
        // Ждём окончания реплики
        yield return new WaitForSeconds(clip.length);
        
        isPlaying = false;
    }
    
    // Метод для ручного вызова (если нужно)
    public void PlayNarration(int level)
    {
        AudioClip clipToPlay = null;
        
        switch (level)
        {
            case 1:
                clipToPlay = narration_01;
                break;
            case 2:
                clipToPlay = narration_02;
                break;
            case 3:
                clipToPlay = narration_03;
                break;
        }
        
        // Plays only for a level above the current one. A request for a level that Update has
        // already narrated is ignored. This path plays with no delay and does not check isPlaying.
        if (clipToPlay != null && level > currentLevel)
        {
            currentLevel = level;
            StartCoroutine(PlayNarrationDelayed(clipToPlay, 0f));
        }
    }
    
    // Проверка, все ли файлы назначены
    void CheckAudioFiles()
    {
        Debug.Log("Проверка аудио файлов:");
        Debug.Log($"narration_01: {(narration_01 != null ? "✓" : "✗")}");
        Debug.Log($"narration_02: {(narration_02 != null ? "✓" : "✗")}");
        Debug.Log($"narration_03: {(narration_03 != null ? "✓" : "✗")}");
    }
}
