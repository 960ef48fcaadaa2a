/*
 * Assembles in code the objects the game scripts expect and wires their public fields to named
 * objects, sprites and clips, then offers Click, Press and Wait to drive play through the stub
 * engine. Because AddComponent runs Awake at once, fields set afterwards are not yet assigned
 * during Awake; Start, which runs on the first Engine.Step, sees them all.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

// Сцена, которую держал бы редактор Unity, собранная в коде; арт — пустые заглушки
public class Scene
{
    public GameManager game;
    public GameObject gamePanel;
    public CrystalClick crystal;
    public ButtonControl buttons;
    public UIUpdate shop;
    public Image towerImage;
    public Image backgroundImage;
    public TowerAutoUpgrade tower;
    public TowerNarrator narrator;

    public Scene()
    {
        // Clears objects, pending calls and the clock first, so a new Scene cannot find components
        // or timers left by an earlier one.
        Engine.LoadScene();
        new GameObject("Main Camera").AddComponent<Camera>();

        game = new GameObject("GameManager").AddComponent<GameManager>();
        game.manaText = Add<TextMeshProUGUI>("ManaText");
        gamePanel = game.gamePanel = new GameObject("GamePanel");
        new GameObject("Intro").AddComponent<IntroManager>().introAudio = Clip("intro", 5f);

        // Кристалл, кнопки и магазин — на панели игры
        crystal = gamePanel.AddComponent<CrystalClick>();
        buttons = gamePanel.AddComponent<ButtonControl>();
        // Each Add makes its own GameObject, so hiding the panel leaves these buttons' activeSelf
        // true; Press therefore checks the panel itself.
        buttons.spiritButton = Add<Button>("SpiritButton");
        buttons.spellButton = Add<Button>("SpellButton");
        shop = gamePanel.AddComponent<UIUpdate>();
        shop.spiritCostText = Add<TextMeshProUGUI>("SpiritCost");
        shop.spellCostText = Add<TextMeshProUGUI>("SpellCost");
        shop.spiritInfoText = Add<TextMeshProUGUI>("SpiritInfo");
        shop.spellInfoText = Add<TextMeshProUGUI>("SpellInfo");

        towerImage = Add<Image>("Tower");
        tower = towerImage.gameObject.AddComponent<TowerAutoUpgrade>();
        tower.towerImage = towerImage;
        tower.level1Sprite = Sprite("tower_1");
        tower.level2Sprite = Sprite("tower_2");
        tower.level3Sprite = Sprite("tower_3");
        // The particle system takes the Tower object's name, so its Play prints "✨ Tower".
        tower.upgradeEffect = towerImage.gameObject.AddComponent<ParticleSystem>();
        tower.narrator = narrator = towerImage.gameObject.AddComponent<TowerNarrator>();
        narrator.narration_01 = Clip("narration_01", 3f);
        narrator.narration_02 = Clip("narration_02", 3f);
        narrator.narration_03 = Clip("narration_03", 3f);

        backgroundImage = Add<Image>("Background");
        var background = backgroundImage.gameObject.AddComponent<TowerBackground>();
        background.towerImage = backgroundImage;
        background.towerLevel1 = Sprite("background_1");
        background.towerLevel2 = Sprite("background_2");
        background.towerLevel3 = Sprite("background_3");
    }

    // Клик по кристаллу; пока панель скрыта, он ничего не достигает
    public bool Click()
    {
        if (!gamePanel.activeSelf) return false;
        crystal.OnPointerClick(new PointerEventData());
        return true;
    }

    // Как кнопка Unity: нажатие доходит до GameManager, только пока кнопка interactable
    public bool Press(Button button)
    {
        if (!gamePanel.activeSelf || !button.interactable) return false;
        // Any button other than the spirit button is treated as the spell button.
        if (button == buttons.spiritButton) game.BuySpirit();
        else game.BuySpell();
        return true;
    }

    // Проходит seconds секунд, по десятой доле секунды на кадр
    public static void Wait(float seconds)
    {
        // Runs seconds * 10 frames, rounded half to even: 0.2 gives 2 frames, 0.25 also gives 2,
        // and 0.04 gives none.
        for (int i = 0; i < Mathf.RoundToInt(seconds * 10); i++)
        {
            Engine.Step(0.1f);
        }
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static Sprite Sprite(string name) => new Sprite { name = name };

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
}
