/*
 * Covers the shop, purchases, Google Play Games sign-in and screens, screenshot sharing and the
 * FPS label, all through the GameTest base. Results are read from what commands print, from Data
 * and from the UI. Whether the store pays is set through StandInStore.Pays, which the base sets to
 * false. The network is switched through Application.internetReachability, and that setting takes
 * effect when Start() rebuilds the scene.
 */
using System;
using System.IO;
using System.Linq;
using EVVONEX;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop and purchases, Google Play Games, the screenshot share and the FPS overlay, from the start.
/// </summary>
public class ServiceTests : GameTest
{
    [Fact]
    public void TheShopFillsFromTheTablesAndTheStoreAnswersUnpaid()
    {
        // Clicking a locked level opens Shop_pop, filled with that level's title, description,
        // price and icon.
        Do("click Home/Play\nclick Level/Level4");
        Assert.Equal("Unlock level 4", Text("Shop_pop/Title"));
        Assert.Equal("Play 50 new stages", Text("Shop_pop/Desc"));
        Assert.Equal("$0.99", Text("Shop_pop/Buy/Price"));
        Assert.Equal("level", Player.Find("Shop_pop/Icon").GetComponent<Image>().sprite.name);

        // An unpaid purchase leaves level 4 locked and the shop popup open.
        Assert.Contains("store: consumable3 unpaid", Do("click Shop_pop/Buy"));
        Assert.True(Data._levelInfo[3].islock);
        Assert.True(Active("Shop_pop"));

        // Without a network, the rebuilt shop disables Buy and shows no price.
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Do("click Home/Play\nclick Level/Level4");
        Assert.False(Player.Find("Shop_pop/Buy").GetComponent<Button>().interactable);
        Assert.Equal("", Text("Shop_pop/Buy/Price"));
    }

    [Fact]
    public void APaidPurchaseGrantsItsItemAndAForgedReceiptNothing()
    {
        StandInStore.Pays = true;
        Do("click Home/Play\nclick Level/Level4\nclick Shop_pop/Buy");
        Assert.False(Data._levelInfo[3].islock);
        Assert.False(Active("Level/Level4/Lock"));

        IAP_manager.BuyProductID(IAP_manager.kProductIDConsumable_12);
        // Product 12 gives 5 hints, and the game screen shows the new count.
        Assert.Equal(5, Data._hintsNum);
        Assert.Equal("5", Text("Game/Hints"));

        // A product with the receipt "forged" is sent straight to ProcessPurchase and grants
        // nothing.
        Product forged = new Product(new ProductDefinition(IAP_manager.kProductIDConsumable_13, ProductType.Consumable), "forged");
        Player.Find("App").GetComponent<IAP_manager>().ProcessPurchase(new PurchaseEventArgs(forged));
        Assert.Equal(5, Data._hintsNum);
    }

    [Fact]
    public void GooglePlayGamesSignsInReportsFinishedLevelsAgainAndReachesItsScreens()
    {
        Data._levelInfo[1].unLockedStageNum = 50;
        BF_DataManager.Instance.SavePlayerLocalData();
        // Signing out and clearing Reported means only the reports made by this start are counted.
        PlayGamesPlatform.Instance.SignOut();
        PlayGamesPlatform.Instance.Reported.Clear();
        Start();
        Do("wait 1");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(new[] { "achievement achievement2 100" }, PlayGamesPlatform.Instance.Reported);

        string printed = Do("click Home/Achievements\nclick Home/Leaderboard\ncall App ReportScore 120\nclick Home/SignOut");
        Assert.Contains("gpgs: achievements screen", printed);
        Assert.Contains("gpgs: leaderboard screen", printed);
        Assert.Contains("gpgs: score 120", printed);
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void AScreenshotIsSavedAndSharedWithTheStoreLinkOnce()
    {
        // Two quick clicks have produced no file after 0.5. After one more, exactly one PNG
        // exists.
        string printed = Do("click Home/Share\nclick Home/Share\nwait 0.5");
        Assert.Empty(Directory.GetFiles(_dir, "*.png"));
        printed += Do("wait 1");

        string png = Directory.GetFiles(_dir, "*.png").Single();
        byte[] header = File.ReadAllBytes(png).Take(24).ToArray();
        // A PNG's IHDR holds width and height as big-endian values at byte offsets 16 and 20, and
        // their low two bytes here give 1080 by 1920.
        Assert.Equal(1080, (header[18] << 8) | header[19]);
        Assert.Equal(1920, (header[22] << 8) | header[23]);
        // Exactly one share line is printed for the two clicks.
        Assert.Single(printed.Split('\n'), l => l.StartsWith("startActivity: action=android.intent.action.SEND type=image/png")
            && l.Contains("extra.STREAM=file://" + png) && l.Contains("Download: https://play.google.com/store/apps/details?id=com.example.sudoku"));
    }

    [Fact]
    public void TheFpsOverlayDrawsItsLabelEachFrame()
    {
        Do("wait 2");
        Assert.Equal("31.2 ms (32 fps)", GUI.labels.Single());
    }
}
