/*
 * Picks the tower sprite from mana whenever mana differs from the last value seen. It uses the
 * same 100 and 500 thresholds as the tower level. Unlike TowerAutoUpgrade, it follows mana back
 * down after spending.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerBackground : MonoBehaviour
{
    [Header("Спрайты башни")]
    public Sprite towerLevel1;
    public Sprite towerLevel2;
    public Sprite towerLevel3;
    
    [Header("Ссылки")]
    public Image towerImage;
    
    /// <summary>
    /// Starting at -1 makes the first frame differ from the initial 0 mana, so a sprite is chosen
    /// right away.
    /// </summary>
    private int lastMana = -1;  // Чтобы не обновлять каждый кадр
    
    void Update()
    {
        if (GameManager.Instance == null) return;
        
        int currentMana = GameManager.Instance.GetCurrentMana();
        
        // Обновляем только если мана изменилась
        if (currentMana != lastMana)
        {
            UpdateTowerSprite(currentMana);
            lastMana = currentMana;
        }
    }
    
    void UpdateTowerSprite(int mana)
    {
        if (towerImage == null)
        {
            Debug.LogError("TowerImage не присвоен!");
            return;
        }
        
        Sprite spriteToSet = null;
        
        // Определяем, какой спрайт показывать
        if (mana >= 500 && towerLevel3 != null)
        {
            spriteToSet = towerLevel3;
            Debug.Log("Башня: Уровень 3 (500+ маны)");
        }
        else if (mana >= 100 && towerLevel2 != null)
        {
            spriteToSet = towerLevel2;
            Debug.Log("Башня: Уровень 2 (100+ маны)");
        }
        else if (towerLevel1 != null)
        {
            spriteToSet = towerLevel1;
            Debug.Log("Башня: Уровень 1 (0+ маны)");
        }
        
        // Меняем спрайт
        if (spriteToSet != null && towerImage.sprite != spriteToSet)
        {
            towerImage.sprite = spriteToSet;
        }
    }
    
    // Для отладки в редакторе
    public void ForceUpdate()
    {
        if (GameManager.Instance != null)
        {
            UpdateTowerSprite(GameManager.Instance.GetCurrentMana());
        }
    }
}
