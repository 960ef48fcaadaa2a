/*
 * A singleton that holds mana and upgrade levels, which other scripts read through the getters.
 * Crystal clicks and a once-per-second passive timer both add mana through AddMana. Purchases go
 * through SpendMana. Every change to mana refreshes the on-screen text.
 */
using UnityEngine;
using TMPro;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and read by other scripts, which check it for null first.
    /// </summary>
    public static GameManager Instance;
    
    [Header("Ссылки")]
    public GameObject gamePanel;
    public TextMeshProUGUI manaText;
    
    // Основные переменные
    private int currentMana = 0;
    private int autoManaPerSecond = 0;
    private float autoTimer = 0;
    
    // Улучшения
    private int spiritLevel = 0;
    private int spellLevel = 0;
    private float clickMultiplier = 1f;
    
    void Awake()
    {
        Instance = this;
    }
    
    void Start()
    {
        if (gamePanel != null)
        {
            // The panel stays hidden until StartGameplay runs, which IntroManager calls after the
            // intro.
            gamePanel.SetActive(false);
        }
        UpdateManaText();
    }
    
    void Update()
    {
        if (autoManaPerSecond > 0)
        {
            autoTimer += Time.deltaTime;
            if (autoTimer >= 1f)
            {
                AddMana(autoManaPerSecond);
                // Resetting to zero rather than subtracting one drops the leftover fraction of the
                // last frame.
                autoTimer = 0f;
            }
        }
    }
    
    // Начать игру
    public void StartGameplay()
    {
        if (gamePanel != null)
        {
            gamePanel.SetActive(true);
        }
    }
    
    // Клик по кристаллу
    public void ClickCrystal()
    {
        int manaAmount = GetClickPower();
        AddMana(manaAmount);
    }
    
    // Добавить ману
    public void AddMana(int amount)
    {
        currentMana += amount;
        UpdateManaText();
    }
    
    // Потратить ману
    public bool SpendMana(int amount)
    {
        // When funds are short, mana is left unchanged and false is returned, so the Buy methods
        // raise a level only on success.
        if (currentMana >= amount)
        {
            currentMana -= amount;
            UpdateManaText();
            return true;
        }
        return false;
    }
    
    // Купить духа (PASSIVE)
    public void BuySpirit()
    {
        // The price rises by 10 per level (15, 25, 35, ...). Each spirit adds exactly one mana per
        // second.
        int cost = 15 + (spiritLevel * 10);
        if (SpendMana(cost))
        {
            spiritLevel++;
            autoManaPerSecond += 1;
            Debug.Log($"Куплен дух! Уровень: {spiritLevel}");
        }
    }
    
    // Купить заклинание
    public void BuySpell()
    {
        // The price rises by 25 per level (50, 75, 100, ...). Each level adds 0.5 to the
        // multiplier.
        int cost = 50 + (spellLevel * 25);
        if (SpendMana(cost))
        {
            spellLevel++;
            clickMultiplier += 0.5f;
            Debug.Log($"Куплено заклинание! Уровень: {spellLevel}");
        }
    }
    
    // Получить текущую ману (для других скриптов)
    public int GetCurrentMana()
    {
        return currentMana;
    }
    
    // Получить уровень духа
    public int GetSpiritLevel()
    {
        return spiritLevel;
    }
    
    // Получить уровень заклинания
    public int GetSpellLevel()
    {
        return spellLevel;
    }
    
    // Получить пассивный доход
    public int GetAutoMana()
    {
        return autoManaPerSecond;
    }
    
    // Получить множитель клика
    public float GetMultiplier()
    {
        return clickMultiplier;
    }
    
    // Получить сколько маны дает клик
    public int GetClickPower()
    {
        // Rounds the multiplier half up. Multipliers 1.0, 1.5, 2.0 and 2.5 give 1, 2, 2 and 3, so
        // click power rises on every odd spell level.
        return Mathf.FloorToInt(clickMultiplier + 0.5f);
    }
    
    void UpdateManaText()
    {
        if (manaText != null)
        {
            manaText.text = $"Мана: {currentMana}";
        }
    }
}
