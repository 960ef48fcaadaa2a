/*
 * Drives the example scene from the console: after one 0.1-second frame, each input line until end
 * of input or "quit" becomes a click, a shop button press, a key press or a timed wait. Each is
 * followed by one more frame and a printout of panel, mana, shop and sprite state, while unknown
 * commands print help and skip both.
 */
using System;
using UnityEngine;

// Хост: строит сцену и играет её по командам, по одной в строке
var scene = new Scene();
Engine.Step(0.1f);
Show();

for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Stays true for key and wait, so only a refused click or press prints the failure message.
    bool reached = true;
    switch (words.Length > 0 ? words[0] : "")
    {
        case "click":
            reached = scene.Click();
            break;
        case "spirit":
            reached = scene.Press(scene.buttons.spiritButton);
            break;
        case "spell":
            reached = scene.Press(scene.buttons.spellButton);
            break;
        case "key":
            Input.PressKey();
            break;
        // A wait without a parseable number falls to default, like any unknown word.
        case "wait" when words.Length > 1 && float.TryParse(words[1], out float seconds):
            Scene.Wait(seconds);
            break;
        default:
            Console.WriteLine("commands: click, spirit, spell, key, wait N, quit");
            continue;
    }
    if (!reached)
    {
        Console.WriteLine(scene.gamePanel.activeSelf ? "the button is not interactable" : "the game panel is hidden: nothing reached");
    }
    Engine.Step(0.1f);
    Show();
}

void Show()
{
    var shop = scene.shop;
    Console.WriteLine($"panel {(scene.gamePanel.activeSelf ? "shown" : "hidden")} | {scene.game.manaText.text}");
    Console.WriteLine($"  spirit {shop.spiritCostText.text} {Ready(scene.buttons.spiritButton)} | {Flat(shop.spiritInfoText.text)}");
    Console.WriteLine($"  spell {shop.spellCostText.text} {Ready(scene.buttons.spellButton)} | {Flat(shop.spellInfoText.text)}");
    Console.WriteLine($"  tower {scene.towerImage.sprite?.name ?? "none"} | background {scene.backgroundImage.sprite?.name ?? "none"}");
}

static string Ready(UnityEngine.UI.Button button) => button.interactable ? "interactable" : "not interactable";

static string Flat(string text) => text?.Replace('\n', ' ');
