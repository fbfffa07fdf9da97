/*
 * Drives the player's own scenes through Player.Line as a typed session would, and checks the text
 * screens it returns, the sounds printed to the captured console and the fields of the BTCButton
 * and CostItem. Each test starts from the title built in the constructor and types start to load
 * Gameplay. Many set the game's numbers directly to reach a cap or checkpoint without thousands of
 * clicks. Frames runs extra frames without input when time must pass, as for a second of mining or
 * coins falling.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-in's state is static, as Unity's is: these tests run one at a time, in one class,
// each on the player's own scenes with a fresh PlayerPrefs file.
public class JobTests : IDisposable
{
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // A new empty temp file for each test, so no saved values come in from PlayerPrefs.txt or
        // from earlier tests.
        PlayerPrefs.FilePath = Path.GetTempFileName();
        // Sounds reads this captured text, where AudioSource prints each clip it plays as a Sound
        // line.
        Console.SetOut(output);
        CostItem.VgaFull = CostItem.MinerFull = 0; // as in a new process
        // Every test begins at the title, with the start button registered.
        Player.Title();
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.FilePath);
    }

    /// <summary>
    /// Each line also runs a frame, as at the prompt; only the last screen is returned.
    /// </summary>
    static string Lines(params string[] lines)
    {
        string screen = "";
        foreach (var line in lines)
        {
            screen = Player.Line(line);
        }
        return screen;
    }

    /// <summary>
    /// Finds the BTCButton of the loaded Gameplay scene; First throws if start hasn't been typed
    /// yet.
    /// </summary>
    static BTCButton Game() => Engine.Objects.Select(o => o.GetComponent<BTCButton>()).First(b => b != null);

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    int Sounds(string name)
    {
        // Counts only what was printed since the previous call, because the buffer is cleared
        // after each count. For example, one refused buy checked twice with Sounds("Full") gives 1
        // and then 0.
        int count = Regex.Matches(output.ToString(), "Sound: " + name).Count;
        output.GetStringBuilder().Clear();
        return count;
    }

    [Fact]
    public void StartLoadsGameplay()
    {
        // Before start there is no click button, so Line reports it and still returns the screen.
        Assert.Contains("No click button on the screen.", Player.Line("click"));
        var screen = Player.Line("start");
        Assert.Contains("[House]", screen);
        // Close, vga and miner sit under the hidden shop panel and upgrade isn't shown yet, so
        // only these three come before quit.
        Assert.Contains("Buttons: click sell shop quit", screen);
    }

    [Fact]
    public void ClickMinesPlaysTheCoinSoundAndDropsACoin()
    {
        var screen = Lines("start", "click");
        Assert.Contains("BTC : 1", screen);
        Assert.Contains("Coins falling: 1", screen);
        Assert.Equal(1, Sounds("Coin"));
    }

    [Fact]
    public void CoinsFallIntoTheCleanerWhichDestroysOnlyCoins()
    {
        Lines("start", "click", "click");
        // The first coin keeps falling but loses its tag, so the test can see that the Cleaner
        // leaves objects without the Coin tag.
        var untagged = Engine.Objects.First(o => o.CompareTag("Coin"));
        untagged.tag = "Untagged";
        // After one second the untagged copy is below y = 0, while the other coin, still tagged,
        // is still counted.
        Frames(60);
        Assert.Contains("Coins falling: 1", Player.Screen());
        Assert.True(untagged.transform.position.y < 0);
        Frames(60);
        Assert.Contains("Coins falling: 0", Player.Screen());
        // The untagged copy is still in the scene after passing the cleaner.
        Assert.Contains(untagged, Engine.Objects);
    }

    [Fact]
    public void SellTurnsEachBtcIntoTwentyMoneyAndDoesNothingWithoutBtc()
    {
        // Two clicks mine 2 BTC, which sell for 2 × 20 = 40.
        var screen = Lines("start", "click", "click", "sell");
        Assert.Contains("BTC : 0", screen);
        Assert.Contains("Money : 40฿", screen);
        Assert.Equal(1, Sounds("Sell"));
        // With no BTC left, the second sell changes nothing and plays no sound.
        Assert.Contains("Money : 40฿", Player.Line("sell"));
        Assert.Equal(0, Sounds("Sell"));
    }

    [Fact]
    public void ShopPanelOpensAndCloses()
    {
        Assert.Contains("[Shop panel]", Lines("start", "shop"));
        Assert.DoesNotContain("[Shop panel]", Player.Line("close"));
        Assert.Contains("No vga button on the screen.", Player.Line("vga"));
    }

    [Fact]
    public void VgaCardRaisesPerClickAndCostUntilMoneyOrTheCapRunsOut()
    {
        Lines("start", "shop");
        var game = Game();
        // 150 − 100 leaves 50, and the next card costs 105. That is more than the 50 left, so the
        // second press buys nothing.
        game.money = 150;
        var screen = Player.Line("vga");
        Assert.Contains("BTCPerClick : 2", screen);
        Assert.Contains("Money : 50฿", screen);
        Assert.Contains("Cost 105 ฿", screen);
        Assert.Equal(1, Sounds("Buy"));
        Player.Line("vga");
        Assert.Equal(1, game.VgaCount);
        Assert.Equal(0, Sounds("Buy"));

        // With 14 cards and 1,000 money, the press buys the 15th for 105, leaving 895, and reaches
        // the cap of 15, which plays Full. The next press at 15 / 15 plays Full again and charges
        // nothing.
        game.money = 1000;
        game.VgaCount = 14;
        Player.Line("vga");
        Assert.Equal(1, Sounds("Full"));
        Assert.Contains("VGA 15 / 15", Player.Line("vga"));
        Assert.Equal(1, Sounds("Full"));
        Assert.Contains("Money : 895฿", Player.Screen());
    }

    [Fact]
    public void MinerMinesItsPowerEverySecondUpToTheCap()
    {
        Lines("start", "shop");
        var game = Game();
        game.money = 1000;
        Assert.Contains("BTCPerSce : 60", Player.Line("miner"));
        // Line ran one frame after the purchase, and 59 more make 60 frames, one second, in which
        // the miner gives its 60 BTC.
        Frames(59);
        Assert.Contains("BTC : 60", Player.Screen());

        game.money = 10000;
        // Five miners is the cap before any upgrade, so the buy is refused: money stays the same
        // and Full plays.
        game.MinerCount = 5;
        Player.Line("miner");
        Assert.Equal(10000, game.money);
        Assert.Equal(1, Sounds("Full"));
    }

    [Fact]
    public void UpgradeShowsOnlyAtTheCheckpointWithBothCapsAndMovesThePlace()
    {
        Assert.Contains("No upgrade button on the screen.", Lines("start", "upgrade"));
        var game = Game();
        game.money = 1000000;
        game.VgaCount = 15;
        // The empty line runs a frame so the game can update the upgrade button before upgrade is
        // typed. With VGA at its cap of 15 but miners below theirs, the button stays hidden.
        Assert.Contains("No upgrade button on the screen.", Lines("", "upgrade"));
        game.MinerCount = 5;
        var screen = Lines("", "upgrade");
        Assert.Contains("[Small Office]", screen);
        Assert.Contains("[Knowledge: Small Office]", screen);
        Assert.DoesNotContain("[House]", screen);
        // The upgrade leaves money at 0, raises the checkpoint to 5,000,000 and raises the caps to
        // 50 VGA and 25 miners.
        Assert.Equal((0, 5000000, 50, 25), (game.money, game.MoneyCheckPoint, CostItem.VgaFull, CostItem.MinerFull));

        game.money = 5000000;
        game.VgaCount = 50;
        game.MinerCount = 25;
        screen = Lines("", "upgrade");
        Assert.Contains("[Company]", screen);
        Assert.Contains("[Knowledge: Company]", screen);
        // From the Company no further upgrade is offered, however large the numbers.
        game.money = 100000000;
        game.VgaCount = game.MinerCount = 1000;
        Assert.Contains("No upgrade button on the screen.", Lines("", "upgrade"));
    }

    [Fact]
    public void EachAchievementShowsAndSoundsOnceWhenFirstReached()
    {
        Player.Line("start");
        var game = Game();
        game.VgaCount = 5;
        Assert.Contains("[Achievement: 5 VGA cards]", Player.Line(""));
        Assert.DoesNotContain("[Achievement: 5 miners]", Player.Screen());
        game.MinerCount = 5;
        Assert.Contains("[Achievement: 5 miners]", Player.Line(""));
        Assert.DoesNotContain("[Achievement: 100,000 money]", Player.Screen());
        game.money = 100000;
        Assert.Contains("[Achievement: 100,000 money]", Player.Line(""));
        // All three achievements are reached. The count of 3 covers the whole test, so each
        // achievement sounded once and none repeated in later frames.
        Frames(3);
        Assert.Equal(3, Sounds("Achievement"));
    }

    [Fact]
    public void QuitSavesAndTheNextStartLoads()
    {
        Lines("start", "shop");
        Game().money = 2000;
        // PlaceNum 2 is the Small Office, whose caps of 50 and 25 the reloaded screen shows.
        Game().PlaceNum = 2;
        // The vga and miner purchases spend 100 and 1,000 of the 2,000, leaving 900. Quit then
        // sends OnApplicationQuit to every behaviour.
        Lines("vga", "miner", "close", "click", "quit");
        // Title and then start rebuild Gameplay from scratch, so every value shown comes from the
        // PlayerPrefs file.
        Player.Title();
        var screen = Player.Line("start");
        Assert.Contains("BTC : 6", screen);
        Assert.Contains("BTCPerClick : 2", screen);
        Assert.Contains("BTCPerSce : 60", screen);
        Assert.Contains("Money : 900฿", screen);
        Assert.Contains("VGA 1 / 50", screen);
        Assert.Contains("Miner 1 / 25", screen);
        Assert.Contains("[Small Office]", screen);
        screen = Player.Line("shop");
        // The raised costs come back too, because the items keep their cost in PlayerPrefs.
        Assert.Contains("Cost 105 ฿", screen);
        Assert.Contains("Cost 1,050 ฿", screen);
    }
}
