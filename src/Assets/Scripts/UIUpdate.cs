/*
 * Every frame, refreshes the upgrade cost and info labels from GameManager. Costs are recomputed
 * with the same formulas GameManager uses when buying.
 */
using UnityEngine;
using TMPro;

public class UIUpdate : MonoBehaviour
{
    [Header("Тексты стоимости")]
    public TextMeshProUGUI spiritCostText;
    public TextMeshProUGUI spellCostText;
    
    [Header("Тексты информации")]
    public TextMeshProUGUI spiritInfoText;
    public TextMeshProUGUI spellInfoText;
    
    void Update()
    {
        if (GameManager.Instance == null) return;
        
        // Обновляем стоимость Духа
        if (spiritCostText != null)
        {
            int spiritLevel = GameManager.Instance.GetSpiritLevel();
            // At spirit level 3 this shows 15 + 3 * 10 = 45.
            int cost = 15 + (spiritLevel * 10);
            spiritCostText.text = $"{cost}"; // ТОЛЬКО цифра, ману искорки из иконки
        }
        
        // Обновляем информацию о Духе
        if (spiritInfoText != null)
        {
            int autoMana = GameManager.Instance.GetAutoMana();
            // The per-spirit rate is fixed text, matching the one mana per second each spirit
            // adds. The total comes from GetAutoMana.
            spiritInfoText.text = $"Дух\nУр. {GameManager.Instance.GetSpiritLevel()}\n+1/сек\nВсего: {autoMana}/сек";
        }
        
        // Обновляем стоимость Заклинания
        if (spellCostText != null)
        {
            int spellLevel = GameManager.Instance.GetSpellLevel();
            // At spell level 2 this shows 50 + 2 * 25 = 100.
            int cost = 50 + (spellLevel * 25);
            spellCostText.text = $"{cost}"; // ТОЛЬКО цифра
        }
        
        // Обновляем информацию о Заклинании
        if (spellInfoText != null)
        {
            int clickPower = GameManager.Instance.GetClickPower();
            float multiplier = GameManager.Instance.GetMultiplier();
            // Shows the rounded click power next to the raw multiplier with one decimal. At spell
            // level 1 that is 2 mana and x1.5.
            spellInfoText.text = $"Заклинание\nУр. {GameManager.Instance.GetSpellLevel()}\n{clickPower} маны\nМнож. x{multiplier:F1}";
        }
    }
}
