/*
 * Checks the example game end to end: each test builds a fresh Scene, advances the stub engine
 * frame by frame, and asserts on mana, shop texts, button states, sprites and printed lines.
 * Parallel runs are disabled because the engine's objects, clock and input, and the redirected
 * Console, are static and shared. Started skips the intro with a key press, and Output captures
 * everything printed while an action runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Каждая игра — новая сцена из примера, кадры идут через заглушку движка
public class GameTests
{
    // Сцена после пропуска интро: панель видна, её скрипты запущены
    static Scene Started()
    {
        var scene = new Scene();
        Input.PressKey();
        // Two frames: the key is seen as anyKeyDown in the first, and behaviours on the panel get
        // Start only in a frame whose Start pass finds the panel active.
        Scene.Wait(0.2f);
        return scene;
    }

    // Что напечатали скрипты и заглушка за время play
    static string Output(Action play)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            play();
        }
        finally
        {
            // Restored in finally, so an assertion failing inside play, as at the colour check
            // below, leaves Console usable for later tests.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void IntroHidesThePanelUntilItsClipEndsOrAKeyIsPressed()
    {
        var scene = new Scene();
        // Fifty frames of the five-second intro leave the panel hidden, and the fifty-first shows
        // it.
        Scene.Wait(5f);
        Assert.False(scene.gamePanel.activeSelf);
        Scene.Wait(0.1f);
        Assert.True(scene.gamePanel.activeSelf);

        scene = new Scene();
        Engine.Step(0.1f);
        Input.PressKey();
        // The key pressed between frames takes effect in this Step.
        Engine.Step(0.1f);
        Assert.True(scene.gamePanel.activeSelf);
    }

    [Fact]
    public void ClickAddsTheClickPowerToTheManaText()
    {
        var scene = Started();
        Assert.True(scene.Click());
        Assert.Equal(1, scene.game.GetCurrentMana());
        Assert.Equal("Мана: 1", scene.game.manaText.text);
    }

    [Fact]
    public void SpiritCostsFifteenThenTwentyFiveAndAddsManaEachSecond()
    {
        var game = Started().game;
        game.AddMana(14);
        game.BuySpirit();
        Assert.Equal(0, game.GetSpiritLevel());
        game.AddMana(1);
        game.BuySpirit();
        // 15 mana buys level 1 and leaves 0; 24 then stays below the new price of 25, and two
        // seconds at one mana per second give 24 + 2 = 26.
        Assert.Equal((1, 0), (game.GetSpiritLevel(), game.GetCurrentMana()));
        game.AddMana(24);
        game.BuySpirit();
        Assert.Equal(1, game.GetSpiritLevel());
        Scene.Wait(2f);
        Assert.Equal(26, game.GetCurrentMana());
    }

    [Fact]
    public void SpellCostsFiftyAndMakesAClickGiveTwoThenTheThirdMakesItThree()
    {
        var scene = Started();
        scene.game.AddMana(49);
        scene.game.BuySpell();
        Assert.Equal(0, scene.game.GetSpellLevel());
        scene.game.AddMana(1);
        scene.game.BuySpell();
        Assert.Equal(1.5f, scene.game.GetMultiplier());
        scene.Click();
        Assert.Equal(2, scene.game.GetCurrentMana());
        // 2 + 173 = 175 must pay the 75 shown after the first spell and the next price exactly,
        // since the click at power 3 then leaves 3 mana.
        scene.game.AddMana(173);
        scene.game.BuySpell();
        scene.game.BuySpell();
        scene.Click();
        Assert.Equal((3, 3), (scene.game.GetClickPower(), scene.game.GetCurrentMana()));
    }

    [Fact]
    public void ButtonsAreInteractableExactlyWhenManaCoversTheirCost()
    {
        var scene = Started();
        // Running totals 14, 15, 49, 50 straddle the thresholds 15 and 50.
        foreach (var (add, spirit, spell) in new[] { (14, false, false), (1, true, false), (34, true, false), (1, true, true) })
        {
            scene.game.AddMana(add);
            Engine.Step(0.1f);
            Assert.Equal((spirit, spell), (scene.buttons.spiritButton.interactable, scene.buttons.spellButton.interactable));
        }
    }

    [Fact]
    public void ShopTextsFollowTheLevelsBought()
    {
        var scene = Started();
        // 65 = 15 + 50, and the frame lets both buttons become interactable before Press, which
        // refuses otherwise.
        scene.game.AddMana(65);
        Engine.Step(0.1f);
        Assert.True(scene.Press(scene.buttons.spiritButton));
        Assert.True(scene.Press(scene.buttons.spellButton));
        Engine.Step(0.1f);
        Assert.Equal(("25", "75"), (scene.shop.spiritCostText.text, scene.shop.spellCostText.text));
        Assert.Equal("Дух\nУр. 1\n+1/сек\nВсего: 1/сек", scene.shop.spiritInfoText.text);
        Assert.Equal("Заклинание\nУр. 1\n2 маны\nМнож. x1.5", scene.shop.spellInfoText.text);
    }

    [Fact]
    public void PassingHundredManaFlashesTheTowerThenShowsLevelTwoAndItsNarrationOnce()
    {
        var scene = Started();
        var start = Output(() => Scene.Wait(1f));
        // Equal first and last index means narration_01 appears at most once in that second.
        Assert.Equal(start.IndexOf("♪ narration_01"), start.LastIndexOf("♪ narration_01"));
        scene.game.AddMana(100);
        var output = Output(() =>
        {
            Engine.Step(0.1f);
            Assert.Equal(Color.white * 1.5f, scene.towerImage.color);
            Assert.Equal("tower_1", scene.towerImage.sprite.name);
            Scene.Wait(4f);
        });
        Assert.Equal(Color.white, scene.towerImage.color);
        Assert.Equal("tower_2", scene.towerImage.sprite.name);
        Assert.Contains("✨ Tower", output);
        Assert.Contains("♪ narration_02", output.Substring(output.IndexOf("Башня улучшена до уровня 2")));
        // With Contains above, equal indices mean narration_02 is printed exactly once.
        Assert.Equal(output.IndexOf("♪ narration_02"), output.LastIndexOf("♪ narration_02"));
    }

    [Fact]
    public void BackgroundFollowsManaAcrossHundredAndFiveHundred()
    {
        var scene = Started();
        // Totals 99, 100, 499, 500 test each boundary from both sides.
        foreach (var (add, sprite) in new[] { (99, "background_1"), (1, "background_2"), (399, "background_2"), (1, "background_3") })
        {
            scene.game.AddMana(add);
            Engine.Step(0.1f);
            Assert.Equal(sprite, scene.backgroundImage.sprite.name);
        }
    }

    [Fact]
    public void NarratorSpeaksASecondAfterStartThenAtHundredAndFiveHundredMana()
    {
        var scene = new Scene();
        scene.tower.towerImage = null;  // только диктор: без Image башня не улучшается
        Engine.Step(0.1f);
        // After one frame plus 0.9 seconds the first narration must not have played yet, and the
        // next frame must play it.
        Assert.DoesNotContain("narration_01", Output(() => Scene.Wait(0.9f)));
        Assert.Contains("♪ narration_01", Output(() => Scene.Wait(0.1f)));
        Scene.Wait(3f);
        scene.game.AddMana(100);
        Assert.Contains("♪ narration_02", Output(() => Scene.Wait(0.5f)));
        Scene.Wait(3f);
        scene.game.AddMana(400);
        Assert.Contains("♪ narration_03", Output(() => Scene.Wait(0.5f)));
    }

    [Fact]
    public void TowerReachesLevelThreeAtFiveHundredAndKeepsItWhenManaIsSpent()
    {
        var scene = Started();
        scene.game.AddMana(499);
        Scene.Wait(1f);
        Assert.Equal("tower_2", scene.towerImage.sprite.name);
        scene.game.AddMana(1);
        Scene.Wait(1f);
        Assert.Equal("tower_3", scene.towerImage.sprite.name);
        // Spending 450 of 500 leaves 50, below both thresholds, yet the tower keeps level 3.
        scene.game.SpendMana(450);
        Scene.Wait(1f);
        Assert.Equal("tower_3", scene.towerImage.sprite.name);
    }
}
