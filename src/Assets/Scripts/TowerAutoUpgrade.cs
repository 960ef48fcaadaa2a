/*
 * Raises the tower level from current mana and never lowers it. A rise plays a sequence: particle
 * effect, a short bright flash, the new sprite, then a narrator line. Each frame Update compares
 * the mana-based level with the stored one and starts the coroutine when the new level is higher.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TowerAutoUpgrade : MonoBehaviour
{
    [Header("Спрайты башни")]
    public Sprite level1Sprite;
    public Sprite level2Sprite;
    public Sprite level3Sprite;
    
    [Header("Диктор")]
    public TowerNarrator narrator;
    
    [Header("Ссылка на Image")]
    public Image towerImage;
    
    [Header("Эффекты")]
    public ParticleSystem upgradeEffect;
    public float flashDuration = 0.5f;
    
    private int currentLevel = 0;
    
    void Start()
    {
        // Находим диктора автоматически, если не назначен
        if (narrator == null)
        {
            // If no TowerNarrator exists in the scene, this stays null and PlayNarration does
            // nothing.
            narrator = FindObjectOfType<TowerNarrator>();
        }
    }
    
    void Update()
    {
        if (GameManager.Instance == null || towerImage == null) return;
        
        int mana = GameManager.Instance.GetCurrentMana();
        int newLevel = GetTowerLevel(mana);
        
        // Если уровень вырос
        if (newLevel > currentLevel)
        {
            // The coroutine sets currentLevel before its first yield. The next frame therefore
            // sees the raised level and does not start a second upgrade.
            StartCoroutine(UpgradeTower(newLevel));
        }
    }
    
    int GetTowerLevel(int mana)
    {
        // 0 to 99 mana is level 1, 100 to 499 is level 2, and 500 or more is level 3. Since
        // currentLevel starts at 0, the first checked frame always runs an upgrade to level 1.
        if (mana >= 500) return 3;
        if (mana >= 100) return 2;
        return 1;
    }
    
    IEnumerator UpgradeTower(int newLevel)
    {
        currentLevel = newLevel;
        
        // 1. Запускаем эффект
        if (upgradeEffect != null)
        {
            upgradeEffect.Play();
        }
        
        // 2. Вспышка (быстрое изменение яркости)
        if (towerImage != null)
        {
            Color original = towerImage.color;
            towerImage.color = Color.white * 1.5f;  // Яркая вспышка
            
            // Half the duration is spent bright and half back at the original colour; the sprite
            // changes only after that.
            yield return new WaitForSeconds(flashDuration / 2);
            
            // Возвращаем яркость
            towerImage.color = original;
            
            yield return new WaitForSeconds(flashDuration / 2);
        }
        
        // 3. Меняем спрайт
        UpdateTowerSprite();
        
        // 4. Запускаем реплику
        PlayNarration();
        
        Debug.Log($"🏰 Башня улучшена до уровня {currentLevel}");
    }
    
    void UpdateTowerSprite()
    {
        Sprite spriteToSet = null;
        
        switch (currentLevel)
        {
            case 1:
                spriteToSet = level1Sprite;
                break;
            case 2:
                spriteToSet = level2Sprite;
                break;
            case 3:
                spriteToSet = level3Sprite;
                break;
        }
        
        if (spriteToSet != null)
        {
            towerImage.sprite = spriteToSet;
        }
    }
    
    void PlayNarration()
    {
        if (narrator != null)
        {
            narrator.PlayNarration(currentLevel);
        }
    }
}
