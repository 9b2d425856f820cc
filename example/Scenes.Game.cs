/*
 * Builds the game scene in code: each part is a named GameObject, made through the Obj, Add, Text
 * and ButtonWith helpers, whose components get their references and data set directly, as
 * inspector wiring would set them. Game() creates the controllers first, then hands the Canvas
 * transform to helpers that each build one view or system. Objects meant as templates are copied
 * with Engine.MakePrefab and either stored in a component field or registered with
 * Resources.Register under a path key. Ids tie the parts together: mission m1 names the "intro"
 * sequence and the "Harbor1" and "Companion" units built further down.
 */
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
        // A fixed version string, so whatever reads Application.version sees the same value on
        // every run.
        Application.version = "1.4.2";
        Add<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        // GameController and PlayerController share this one object; the Cheats reach both through
        // their static instances.
        var game = Obj("GameController");
        game.AddComponent<GameController>().startingCoinOutput = 5;
        game.AddComponent<PlayerController>();
        // The Cheats object gets no button here; its methods are reached by the example's send
        // command, which calls them through SendMessage.
        Add<Cheats>("Cheats");
        // Most views are parented under this Canvas, and UIController is given the same transform
        // as its popupContainer.
        var ui = Obj("Canvas").transform;
        var uiController = Add<UIController>("UIController");
        uiController.popupContainer = ui;
        // The popup is built as a top-level object with a Title and a Text, its button bound to
        // CompleteMissionStep, and a prefab copy of it is registered under
        // "Popups/missionComplete".
        var popup = Obj("MissionCompletePopup");
        Text("Title", popup.transform);
        Text("Text", popup.transform);
        ButtonWith(popup, popup.AddComponent<MissionCompletePopupUI>().CompleteMissionStep);
        Resources.Register("Popups/missionComplete", Engine.MakePrefab(popup));

        Add<SuperPowerController>("SuperPowers");
        // Survivors are children of Characters, so CharacterController.GetCharacters finds them by
        // their ids "iffy" and "jenny"; each power card below points at its survivor's Character.
        var characters = Add<ALRIRIO.CharacterController>("Characters");
        var iffy = AddSurvivor(characters, "iffy", "Iffy", 1, "Taps give 50 times the coins.");
        var jenny = AddSurvivor(characters, "jenny", "Jenny", 0, "Fish bite twice as often.");
        AddSuperPowerCard("IffyCard", ui, iffy);
        AddSuperPowerCard("JennyCard", ui, jenny);
        Obj("MasterCanvas");
        // CoinFX has no components of its own here; it only serves as the prefab registered under
        // "FX/coin".
        Resources.Register("FX/coin", Engine.MakePrefab(Obj("CoinFX")));
        AddAchievement(ui);

        // DialogueController.iffy is not set here, so DialogueSequence skips moving a companion
        // and only changes dialogueText.
        var dialogues = Add<DialogueController>("Dialogues", ui);
        dialogues.dialogueText = Text("DialogueText", dialogues.transform);
        // RequireComponent on DialogueSequence puts a DialogueSequenceDataUI on the same object,
        // which the dialogue line below fills; at the default 3 seconds per line, the two lines
        // show for 3 s each and the text is cleared after 6 s.
        var intro = Add<DialogueSequence>("IntroSequence", dialogues.transform);
        // The id "intro" is the one mission m1 names as its dialogueSequenceOnSuccess.
        intro.id = "intro";
        intro.GetComponent<DialogueSequenceDataUI>().dialogue = new DialogueSequenceDataUI.DialogueDict { { "1", "Look, a harbor!" }, { "2", "Let us build boats." } };

        // AddMission names rows by count, so m1, m2 and m3 become Mission1, Mission2 and Mission3
        // under Missions.
        var missions = Add<MissionController>("Missions", ui);
        // unlockAfterCompletion = { ... } is a collection initializer: it adds the two ids to the
        // list MissionData already holds rather than assigning a new one; the ids match the Unit
        // ids of Harbor1 and Companion.
        AddMission(missions, new MissionData { id = "m1", title = "Collect 100 coins", type = MissionType.CollectGold, target = 100, rewardType = MissionRewardType.Coins, rewardAmount = 50, tutorialStep = 1, dialogueSequenceOnSuccess = "intro", moveCameraToAfterCompletion = new Vector3(5, 0, -10), unlockAfterCompletion = { "Harbor1", "Companion" } });
        // m2 points at the Harbor1 unit by targetId and rewards a ChestIffy with amount 3.
        AddMission(missions, new MissionData { id = "m2", title = "Build a harbor", type = MissionType.BuildHarbors, targetId = "Harbor1", rewardType = MissionRewardType.ChestIffy, rewardAmount = 3 });
        AddMission(missions, new MissionData { id = "m3", title = "Collect 50 wood", type = MissionType.CollectWood, target = 50, rewardType = MissionRewardType.CoinsWood, rewardAmount = 100, woodRewardAmount = 20 });

        AddShop(ui);
        AddLiveOps(ui, uiController);

        // Harbor1 sits at x 20 under UnlockableUnits and starts inactive; the example's output
        // skips inactive objects, so it is printed only once activated.
        var unlockable = Obj("UnlockableUnits");
        var harbor = Obj("Harbor1", unlockable.transform, 20, 0);
        harbor.AddComponent<Unit>().id = "Harbor1";
        harbor.AddComponent<UnlockableUnit>();
        harbor.SetActive(false);
        // The pointer sits 2 above the harbor and is tied to m1 and Harbor1 by id.
        var pointer = Add<TutorialPointerUI>("HarborPointer", null, 20, 2);
        pointer.missionId = "m1";
        pointer.targetObjectId = "Harbor1";
        AddCompanion(unlockable.transform, uiController);
        AddFishing();
        Add<FogOfWar>("Fog", null, 0, 20);
        // The route's vehicle starts at cargo size level 1; the three cargo buttons below stand
        // for levels 1 to 3, each with its own Unlock button.
        var route = Add<RouteDetailsUI>("RouteDetails", ui);
        route.parent = new Route { currentVehicle = new RouteVehicle { cargoSizeLevel = 1 } };
        for (int level = 1; level <= 3; level++)
        {
            var cargo = Add<RouteVehicleCargoButton>("CargoLevel" + level, route.transform);
            cargo.level = level;
            cargo.unlockButton = Add<Button>("Unlock", cargo.transform);
        }

        // The waiting text starts as the key "ui.tap_to_start" with a LocalizeTMPro beside it, as
        // the shop, events and news titles below do with their keys.
        var loading = Add<LoadGame>("LoadingScreen", ui);
        loading.loadingText = Text("LoadingText", loading.transform);
        loading.waitingText = Text("WaitingText", loading.transform, "ui.tap_to_start");
        loading.waitingText.gameObject.AddComponent<LocalizeTMPro>();
        loading.versionText = Text("VersionText", loading.transform);

        // One counter per value of the Resource enum, named after the value plus "Counter"; its
        // TextMeshProUGUI sits on the counter object itself, not on a child.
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

        // The four buttons each get a child named "Title"; the paths the example prints keep them
        // apart, e.g. ".../DialogueButton3/Title text".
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
        // Deactivating the panel hides the question, icon and buttons with it until the panel is
        // activated again.
        dialogue.panel.SetActive(false);

        // The token's cost 20 and amount 3600 go with the title "1h Idle Coins"; its button calls
        // UseItem.
        var token = Add<InventoryItemUI>("IdleToken", ui);
        token.data = new InventoryItem { title = "1h Idle Coins", type = "IdleCoinToken1", cost = 20, amount = 3600 };
        token.itemCount = Text("TokenCount", token.transform);
        token.effect = Text("TokenEffect", token.transform);
        ButtonWith(token.gameObject, token.UseItem);

        // The hut at x 10 is a Unit with id "hut1" and carries a Levelable on the same object.
        var hut = Add<Hut>("Hut", null, 10, 0);
        hut.gameObject.AddComponent<Unit>().id = "hut1";
        hut.gameObject.AddComponent<Levelable>();
        Add<IslandUnlocker>("IslandUnlocker");
    }

    /// <summary>Where the live-ops server listens (the example and the tests start the stand-in); empty: unreachable.</summary>
    public static string LiveOpsServerUrl = "";

    /// <summary>The live-ops controller, the three event tiles, the event view with its prize tiers and leaderboard, and the survivor details view.</summary>
    static void AddLiveOps(Transform parent, UIController uiController)
    {
        // serverUrl is copied when the scene is built, so LiveOpsServerUrl has to be set before
        // Scenes.Game runs, as the example's Main does; left empty, the controller gets an empty
        // URL.
        var liveOps = Add<LiveOpsController>("LiveOps");
        liveOps.serverUrl = LiveOpsServerUrl;
        // Tiles take slots 1 to 3, each with a Title text.
        for (int slot = 1; slot <= 3; slot++)
        {
            var tile = Add<LiveOpsTileUI>("EventTile" + slot, parent);
            tile.liveOpsSlot = slot;
            tile.title = Text("Title", tile.transform);
        }

        var view = Add<LiveOpsUI>("EventView", parent);
        // Each name is a public field of LiveOpsUI; its text object is named with the first letter
        // raised, e.g. "timeLeft" becomes a child "TimeLeft" set into view.timeLeft. A name with
        // no such public field makes GetField return null and SetValue throw a
        // NullReferenceException.
        foreach (var name in new[] { "title", "description", "startTime", "endTime", "timeLeft", "ranking", "score", "eventInfoButton" })
        {
            typeof(LiveOpsUI).GetField(name).SetValue(view, Text(char.ToUpper(name[0]) + name.Substring(1), view.transform));
        }
        view.connectingOverlay = Obj("Connecting", view.transform);
        liveOps.leaderboardContainer = Obj("Leaderboard", view.transform).transform;
        // The entry row is built once at top level, given a Score text, and copied into
        // pfLiveOpsLeaderboardEntryUI.
        var row = Add<LiveOpsLeaderboardEntryUI>("LeaderboardEntry");
        row.score = Text("Score", row.transform);
        liveOps.pfLiveOpsLeaderboardEntryUI = Engine.MakePrefab(row);
        // The tiers require rank 1, 3 and 10; the first two give cards, and only the first gives
        // idle coin tokens.
        AddPrizeTier(view.transform, 1, new LiveOpsPrize { rankRequired = 1, description = "The winner", gems = 100, card1Id = "iffy", card1Count = 5, idleCoinToken1 = 2 });
        AddPrizeTier(view.transform, 2, new LiveOpsPrize { rankRequired = 3, description = "Top three", gems = 50, card1Id = "jenny", card1Count = 2 });
        AddPrizeTier(view.transform, 3, new LiveOpsPrize { rankRequired = 10, description = "Top ten", gems = 10 });

        // The character details view is built under the parent and then hidden; UIController gets
        // its title, description and image.
        uiController.characterDetailsView = Obj("CharacterDetails", parent);
        uiController.characterTitle = Text("Title", uiController.characterDetailsView.transform);
        uiController.characterDescription = Text("Description", uiController.characterDetailsView.transform);
        uiController.characterImage = Add<Image>("Image", uiController.characterDetailsView.transform);
        uiController.characterDetailsView.SetActive(false);
    }

    /// <summary>
    /// Builds "PrizeTier" + n with its tier and description texts, a highlight image and a grid of
    /// eight icons with counts.
    /// </summary>
    static void AddPrizeTier(Transform parent, int n, LiveOpsPrize prize)
    {
        var tier = Add<LiveOpsPrizeUI>("PrizeTier" + n, parent);
        tier.prize = prize;
        tier.tier = Text("Tier", tier.transform);
        tier.description = Text("Description", tier.transform);
        tier.highLight = Add<Image>("Highlight", tier.transform);
        // The highlight starts disabled, which the example prints as image "off".
        tier.highLight.enabled = false;
        tier.grid = Add<GridLayoutGroup>("Grid", tier.transform);
        // Each part names a pair of public fields: "gem" makes the child "GemIcon", set into
        // gemIcon, and its "Count" text child, set into gemCount; a part with no matching field
        // makes GetField return null and the SetValue call throw.
        foreach (var part in new[] { "card1", "card2", "card3", "card4", "gem", "idleToken1", "idleToken2", "idleToken3" })
        {
            var icon = Add<Image>(char.ToUpper(part[0]) + part.Substring(1) + "Icon", tier.grid.transform);
            typeof(LiveOpsPrizeUI).GetField(part + "Icon").SetValue(tier, icon);
            typeof(LiveOpsPrizeUI).GetField(part + "Count").SetValue(tier, Text("Count", icon.transform));
        }
    }

    /// <summary>The store, and the shop's bundle offer: three bundles (one on sale) shown in turn for 30 s each.</summary>
    static void AddShop(Transform parent)
    {
        // The three bundles become IAPBundleDataUI children of BundleData, each named by its
        // title, and each is shown for rotationTimePerBundle 30.
        Add<IAPController>("Store");
        var shop = Add<IAPBundleRotationUI>("Shop", parent);
        shop.rotationTimePerBundle = 30;
        shop.timer = Text("BundleTimer", shop.transform);
        shop.IAPBundleUIContainer = Obj("BundleSlot", shop.transform).transform;
        shop.IAPBundleDataContainer = Obj("BundleData", shop.transform).transform;
        // Only the starter pack's price (1.99) is below its original price (4.99); the other two
        // sell at their original price.
        AddBundle(shop, "bundle.starter", "Starter pack", "5000 coins and 50 gems", 4.99f, 1.99f, new IAPObject.IAPDict { { IAPBundleContentType.Coins, 5000 }, { IAPBundleContentType.Gems, 50 } });
        AddBundle(shop, "bundle.gems", "Gem chest", "200 gems", 4.99f, 4.99f, new IAPObject.IAPDict { { IAPBundleContentType.Gems, 200 } });
        AddBundle(shop, "bundle.mega", "Mega pack", "50000 coins and 500 gems", 9.99f, 9.99f, new IAPObject.IAPDict { { IAPBundleContentType.Coins, 50000 }, { IAPBundleContentType.Gems, 500 } });

        // The offer row is built at top level with its texts and seven images; its button calls
        // Buy, and the whole object is copied into pfIAPBundleUI.
        var offer = Add<IAPBundleUI>("BundleOffer");
        offer.title = Text("Title", offer.transform);
        offer.description = Text("Description", offer.transform);
        offer.originalPriceText = Text("OriginalPrice", offer.transform);
        offer.priceText = Text("Price", offer.transform);
        offer.valueText = Text("Value", offer.transform);
        offer.icon = Add<Image>("Icon", offer.transform);
        offer.icon2 = Add<Image>("Icon2", offer.transform);
        offer.icon3 = Add<Image>("Icon3", offer.transform);
        offer.icon4 = Add<Image>("Icon4", offer.transform);
        offer.icon5 = Add<Image>("Icon5", offer.transform);
        offer.iconSecondary = Add<Image>("IconSecondary", offer.transform);
        offer.iconTertiary = Add<Image>("IconTertiary", offer.transform);
        ButtonWith(offer.gameObject, offer.Buy);
        shop.pfIAPBundleUI = Engine.MakePrefab(offer);
    }

    static void AddBundle(IAPBundleRotationUI shop, string id, string title, string description, float originalPrice, float price, IAPObject.IAPDict content)
    {
        // Each bundle is an IAPObject ScriptableObject, not a scene object; its icon is loaded by
        // id, e.g. "Bundles/bundle.starter".
        var bundle = ScriptableObject.CreateInstance<IAPObject>();
        bundle.id = id;
        bundle.title = title;
        bundle.description = description;
        bundle.originalPrice = originalPrice;
        bundle.price = price;
        bundle.content = content;
        bundle.icon = Resources.Load<Sprite>("Bundles/" + id);
        Add<IAPBundleDataUI>(title, shop.IAPBundleDataContainer).bundle = bundle;
    }

    /// <summary>The companion (unlocked by the first mission), its waypoints and the speech bubble it talks in.</summary>
    static void AddCompanion(Transform unlockable, UIController uiController)
    {
        // The companion sits at (0, -10) under UnlockableUnits with Unit id "Companion", the id m1
        // lists for unlocking.
        var companion = Obj("Companion", unlockable, 0, -10);
        companion.AddComponent<Unit>().id = "Companion";
        companion.AddComponent<UnlockableUnit>();
        // CharacterAvatar requires a NavMeshAgent, so one is added along with it; the Animator on
        // the same object is given to the AI.
        companion.AddComponent<CharacterAvatar>();
        var ai = companion.AddComponent<CharacterAI>();
        ai.animator = companion.AddComponent<Animator>();
        ai.shouts = new System.Collections.Generic.List<string> { "Fish are biting!", "Need more wood!", "What a view!" };
        ai.waypoints = new GameObject[3];
        // The waypoints are top-level objects at x 0, 4 and 8, y -10; the AI starts with the first
        // as its target.
        for (int i = 0; i < 3; i++) ai.waypoints[i] = Obj("Waypoint" + (i + 1), null, i * 4, -10);
        ai.target = ai.waypoints[0].transform;
        // Deactivated after setup, so the companion starts hidden like Harbor1.
        companion.SetActive(false);

        // The speech bubble starts inactive and is handed to UIController; the floating text
        // serves only as the prefab registered under "FX/string".
        var bubble = Add<SpeechBubble>("SpeechBubble");
        bubble.gameObject.AddComponent<DoozyUI.UIElement>();
        bubble.message = Text("Message", bubble.transform);
        bubble.gameObject.SetActive(false);
        uiController.speechBubble = bubble;
        var floating = Text("FloatingText", null);
        Resources.Register("FX/string", Engine.MakePrefab(floating.gameObject));
    }

    /// <summary>A fishing spot that spawns buoys (with their fish and progress bar), the fishes' target, and a sparkle to tap.</summary>
    static void AddFishing()
    {
        // ProductTarget is an empty marker at (30, -5).
        Obj("ProductTarget", null, 30, -5);
        var spot = Add<FishingSpot>("FishingSpot", null, -10, -5);
        spot.radius = 2;
        spot.gameObject.AddComponent<TouchListener>();
        // The 2 by 2 by 2 collider and the TouchListener let a pointer at the spot's position hit
        // it, as the example's "touch FishingSpot" does.
        spot.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        spot.touchAnimator = spot.gameObject.AddComponent<Animator>();

        // Buoy template: a TouchListener and collider for taps, an animated model, tap particles
        // and an inactive Fish1 child with a NavMeshAgent; the whole buoy is copied into
        // pfFishCatchable.
        var buoy = Add<FishCatchable>("Buoy");
        buoy.gameObject.AddComponent<TouchListener>();
        buoy.gameObject.AddComponent<BoxCollider>();
        buoy.buoy = Add<Animator>("BuoyModel", buoy.transform);
        buoy.buoy.gameObject.AddComponent<MeshRenderer>();
        buoy.tapFX = Add<ParticleSystem>("TapFX", buoy.transform);
        var fish = Obj("Fish1", buoy.transform);
        fish.AddComponent<UnityEngine.AI.NavMeshAgent>();
        fish.AddComponent<Fish>();
        fish.SetActive(false);
        spot.pfFishCatchable = Engine.MakePrefab(buoy);

        // The progress bar template is a Container with a Fill inside it, registered under
        // "ProgressBar".
        var bar = Add<ProgressBarUI>("ProgressBar");
        bar.container = Obj("Container", bar.transform).transform;
        bar.progressBar = Obj("Fill", bar.container).transform;
        Resources.Register("ProgressBar", Engine.MakePrefab(bar.gameObject));

        // The sparkles at (-20, -5) get a collider and a particle system of their own on the same
        // object.
        var sparkles = Add<ParticleEffectOnTouch>("Sparkles", null, -20, -5);
        sparkles.gameObject.AddComponent<BoxCollider>();
        sparkles.particleSystem = sparkles.gameObject.AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Each survivor is named by its title and keeps a lower-case id for lookups and its icon path,
    /// e.g. "Actors/iffy"; its super power has base lifetime 60 and base cooldown 600, and only the
    /// description differs between survivors.
    /// </summary>
    static Character AddSurvivor(ALRIRIO.CharacterController characters, string id, string title, int cards, string power)
    {
        var survivor = Add<Character>(title, characters.transform);
        survivor.id = id;
        survivor.title = title;
        survivor.description = title + " washed up on the island.";
        survivor.cardsCollected = cards;
        survivor.icon = Resources.Load<Sprite>("Actors/" + id);
        survivor.superPower = new SuperPower { title = "Tap Boost", description = power, baseLifetime = 60, baseCooldown = 600, type = SuperPowerType.TapBoost };
        return survivor;
    }

    /// <summary>A survivor's super power card: icon, title, status, timer and the signs of an active power; a tap uses the power.</summary>
    static void AddSuperPowerCard(string name, Transform parent, Character survivor)
    {
        var card = Add<SuperPowerUI>(name, parent);
        card.character = survivor;
        card.icon = Add<Image>("Icon", card.transform);
        card.title = Text("Title", card.transform);
        card.description = Text("Description", card.transform);
        card.activeSign = Add<Image>("ActiveSign", card.transform);
        card.timer = Text("Timer", card.transform);
        card.activeFX = Add<Image>("ActiveFX", card.transform);
        // A tap on the card calls Use on its SuperPowerUI.
        ButtonWith(card.gameObject, card.Use);
    }

    /// <summary>An achievement card of three tiers, with its stars, their effects and its progress.</summary>
    static void AddAchievement(Transform parent)
    {
        var card = Add<AchievementUI>("CoinsAchievement", parent);
        card.gameObject.AddComponent<DoozyUI.UIElement>();
        // Targets, coin rewards and gem rewards have three entries each, one per tier.
        card.data = new Achievement { id = "coins", type = AchievementProgressType.CollectCoins, targets = new double[] { 100, 500, 2000 } };
        card.titleText = "Coin collector";
        card.descriptionText = "Collect coins on your islands.";
        card.rewardsCoins = new double[] { 10, 50, 100 };
        card.rewardsGems = new[] { 1, 2, 5 };
        card.title = Text("Title", card.transform);
        card.description = Text("Description", card.transform);
        card.rewards = Text("Rewards", card.transform);
        card.progress = Add<Slider>("Progress", card.transform);
        card.progressText = Text("ProgressText", card.transform);
        card.starsContainer = Obj("Stars", card.transform).transform;
        card.starEffect = new ParticleSystem[3];
        // Three star images go under Stars and three star effects under the card, one of each per
        // tier.
        for (int i = 0; i < 3; i++)
        {
            Add<Image>("Star" + (i + 1), card.starsContainer);
            card.starEffect[i] = Add<ParticleSystem>("StarEffect" + (i + 1), card.transform);
        }
    }

    /// <summary>A row of the mission list: its data, title, three status icons, progress and reward.</summary>
    static void AddMission(MissionController missions, MissionData data)
    {
        // The row name uses the count before this row is added at the end, so the first row is
        // Mission1; adding it earlier would start the names at Mission2.
        var row = Add<MissionDataUI>("Mission" + (missions.missions.Count + 1), missions.transform);
        row.data = data;
        row.missionUI = row.gameObject.AddComponent<MissionUI>();
        row.missionUI.title = Text("Title", row.transform);
        row.missionUI.statusOn = Add<Image>("StatusDone", row.transform);
        row.missionUI.statusOff = Add<Image>("StatusOpen", row.transform);
        row.missionUI.statusActive = Add<Image>("StatusActive", row.transform);
        row.missionUI.progress = Add<Slider>("Progress", row.transform);
        // ProgressText is a child of the slider, and RewardText a child of the reward image.
        row.missionUI.progressText = Text("ProgressText", row.missionUI.progress.transform);
        row.missionUI.reward = Add<Image>("Reward", row.transform);
        row.missionUI.rewardText = Text("RewardText", row.missionUI.reward.transform);
        missions.missions.Add(row);
    }
}
