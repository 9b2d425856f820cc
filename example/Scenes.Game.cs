using System;
using ALRIRIO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The game: its controllers and the views of each job, wired as the game's scene wires them.</summary>
    public static void Game()
    {
        Application.version = "1.4.2";
        Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        var game = Obj("GameController");
        game.AddComponent<GameController>().startingCoinOutput = 5;
        game.AddComponent<PlayerController>();
        var ui = Obj("Canvas").transform;

        var loading = Add<LoadGame>("LoadingScreen", ui);
        loading.loadingText = Text("LoadingText", loading.transform);
        loading.waitingText = Text("WaitingText", loading.transform, "ui.tap_to_start");
        loading.waitingText.gameObject.AddComponent<LocalizeTMPro>();
        loading.versionText = Text("VersionText", loading.transform);

        foreach (Resource type in Enum.GetValues(typeof(Resource)))
        {
            var counter = Add<ResourceCounterUI>(type + "Counter", ui);
            counter.type = type;
            counter.counterText = counter.gameObject.AddComponent<TextMeshProUGUI>();
        }
        Text("ShopTitle", ui, "ui.shop").gameObject.AddComponent<LocalizeTMPro>();
        Text("EventsTitle", ui, "ui.events").gameObject.AddComponent<LocalizeTMPro>();
        Text("NewsTitle", ui, "ui.news").gameObject.AddComponent<LocalizeTMPro>();

        var booster = Add<InGameCoinBooster>("CoinBooster", ui);
        booster.boosterTitle = Text("BoosterTitle", booster.transform);
        booster.boosterEffect = Text("BoosterEffect", booster.transform);

        var dialogue = Add<DialogueUI>("Dialogue", ui);
        dialogue.panel = Obj("DialoguePanel", dialogue.transform);
        dialogue.question = Text("Question", dialogue.panel.transform);
        dialogue.icon = Add<Image>("Icon", dialogue.panel.transform);
        dialogue.buttons = new Button[4];
        dialogue.buttonTitles = new TextMeshProUGUI[4];
        for (int i = 0; i < 4; i++)
        {
            dialogue.buttons[i] = Add<Button>("DialogueButton" + (i + 1), dialogue.panel.transform);
            dialogue.buttonTitles[i] = Text("Title", dialogue.buttons[i].transform);
        }
        dialogue.panel.SetActive(false);

        var token = Add<InventoryItemUI>("IdleToken", ui);
        token.data = new InventoryItem { title = "1h Idle Coins", type = "IdleCoinToken1", cost = 20, amount = 3600 };
        token.itemCount = Text("TokenCount", token.transform);
        token.effect = Text("TokenEffect", token.transform);
        ButtonWith(token.gameObject, token.UseItem);

        var hut = Add<Hut>("Hut", null, 10, 0);
        hut.gameObject.AddComponent<Unit>().id = "hut1";
        hut.gameObject.AddComponent<Levelable>();
        Add<IslandUnlocker>("IslandUnlocker");
    }
}
