/*
 * Each frame, enables the spirit and spell buttons only when current mana covers that upgrade's
 * next price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControl : MonoBehaviour
{
    public Button spiritButton;
    public Button spellButton;
    
    void Update()
    {
        if (GameManager.Instance == null) return;
        
        int mana = GameManager.Instance.GetCurrentMana();
        
        // Проверяем кнопку духа
        if (spiritButton != null)
        {
            // Uses the same price formula as GameManager.BuySpirit. At spirit level 2 this is 15 +
            // 2 * 10 = 35.
            int spiritCost = 15 + GameManager.Instance.GetSpiritLevel() * 10;
            spiritButton.interactable = mana >= spiritCost;
        }
        
        // Проверяем кнопку заклинания
        if (spellButton != null)
        {
            int spellCost = 50 + GameManager.Instance.GetSpellLevel() * 25;
            spellButton.interactable = mana >= spellCost;
        }
    }
}
