/*
 * Tests the in-app bundle offer against a catalog file that UnityPurchasing reads. StartWithStore
 * writes the catalog with three prices and, if given, a saved player state in gamestate.json, then
 * starts the game on that folder and runs one more frame. The offer shows one bundle at a time and
 * moves to the next one on purchase or when its time runs out.
 */
using System.Collections.Generic;
using System.IO;
using ALRIRIO;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    static PlayerController Player => PlayerController.instance;
    /// <summary>
    /// Reads a named text child of the spawned offer.
    /// </summary>
    static string Offer(string part) => GameHost.Find("BundleOffer(Clone)").transform.Find(part).GetComponent<TextMeshProUGUI>().text;

    static void StartWithStore(string saved = null)
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        // The saved fields become the player object of the game state file.
        if (saved != null) File.WriteAllText(Path.Combine(dir, "gamestate.json"), "{\"player\":" + saved + "}");
        UnityPurchasing.catalogPath = Path.Combine(dir, "catalog.json");
        File.WriteAllText(UnityPurchasing.catalogPath, "{\"bundle.starter\": \"$1.99\", \"bundle.gems\": \"$4.99\", \"bundle.mega\": \"$9.99\"}");
        GameHost.Start(dir);
        Engine.Frame(0.1f);
    }

    [Fact]
    public void OfferShowsTheBundleWithTheStoresPriceAndItsSale()
    {
        StartWithStore();
        Assert.Equal("Starter pack", Offer("Title"));
        Assert.Equal("$1.99", Offer("Price"));
        Assert.Equal("SALE<br>-60%", Offer("Value"));
    }

    [Fact]
    public void PurchaseIsRefusedUnpaidAndGivesNothing()
    {
        StartWithStore();
        var logs = new List<string>();
        Application.logMessageReceived = (text, stack, type) => logs.Add(text);
        // Without PayNextPurchase the store declines: the failure is logged, no gems are given and
        // the offer stays.
        GameHost.Click("BundleOffer(Clone)");
        Engine.Run(1);
        Application.logMessageReceived = null;
        Assert.Contains("Purchase of bundle.starter failed: PaymentDeclined", logs);
        Assert.Equal(0, Player.GetGems());
        Assert.Equal("Starter pack", Offer("Title"));
    }

    [Fact]
    public void PaidPurchaseGivesTheContentAndTheNextBundle()
    {
        StartWithStore();
        // Makes the next purchase succeed.
        UnityPurchasing.PayNextPurchase();
        GameHost.Click("BundleOffer(Clone)");
        Assert.Equal(50, Player.GetGems());
        Assert.True(Player.GetCoins(0) >= 5000);
        // Half a second later the next bundle is shown, with a fresh time of about 30 s.
        Engine.Run(0.5);
        Assert.Equal("Gem chest", Offer("Title"));
        Assert.InRange(Player.data.iapBundleLifetime, 29, 30);
    }

    [Fact]
    public void WhenItsTimeRunsOutTheNextBundleReplacesTheShownOne()
    {
        StartWithStore();
        // 31 s is past the bundle's time of about 30 s; the old offer is removed, so only one
        // remains.
        Engine.Run(31);
        Assert.Equal("Gem chest", Offer("Title"));
        Assert.Single(GameHost.Find("BundleSlot").GetComponentsInChildren<IAPBundleUI>());
    }

    [Fact]
    public void StoredBundleIsShownAgainWhileItsTimeIsNotOver()
    {
        // A saved bundle with 12 s left comes back with its time still running.
        StartWithStore("{\"currentIAPBundleId\": \"bundle.mega\", \"iapBundleLifetime\": 12}");
        Assert.Equal("Mega pack", Offer("Title"));
        Assert.InRange(Player.data.iapBundleLifetime, 11, 12);
    }

    [Fact]
    public void AfterTheLastBundleOrAnUnknownOneTheFirstIsShown()
    {
        // A lifetime of -1 on the last bundle wraps round to the first, and an id missing from the
        // catalog also falls back to the first.
        StartWithStore("{\"currentIAPBundleId\": \"bundle.mega\", \"iapBundleLifetime\": -1}");
        Assert.Equal("Starter pack", Offer("Title"));

        StartWithStore("{\"currentIAPBundleId\": \"bundle.gone\", \"iapBundleLifetime\": 12}");
        Engine.Run(0.5);
        Assert.Equal("Starter pack", Offer("Title"));
    }

    [Fact]
    public void SingleBundleIsShownAgainWithANewTime()
    {
        Engine.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // Removing two of the three bundles before the scene starts leaves one, which is shown
        // again with a new time once its time runs out.
        Engine.Load(() =>
        {
            Scenes.Game();
            Object.Destroy(GameObject.Find("Gem chest"));
            Object.Destroy(GameObject.Find("Mega pack"));
        });
        Engine.Run(31);
        Assert.Equal("Starter pack", Offer("Title"));
        Assert.InRange(Player.data.iapBundleLifetime, 29, 30);
    }
}
