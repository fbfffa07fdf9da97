// The player does the Unity host's part for the scripts in src/: it builds the title and Gameplay
// scenes as their scene files would hold them (art as blank placeholders), runs the frames at
// sixty a second and presses the buttons that the player types.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Maps each typed command to its button's object and the action it runs. A button counts as on
    /// the screen only while that object is active in hierarchy, so buttons under a hidden panel
    /// stay in the map but can't be pressed.
    /// </summary>
    static readonly Dictionary<string, (GameObject button, Action press)> buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>
    /// Placeholder objects whose names Screen prints in brackets while shown. Title doesn't clear
    /// this list, but Screen only looks at objects still in Engine.Objects, so entries left from a
    /// cleared scene are never printed.
    /// </summary>
    static readonly List<GameObject> art = new List<GameObject>();

    public static void Main()
    {
        // A relative path, so the saves land in the working directory and carry over from one run
        // to the next.
        PlayerPrefs.FilePath = "PlayerPrefs.txt";
        Title();
        Console.WriteLine(Screen());
        var input = new BlockingCollection<string>();
        // Console.ReadLine blocks, so a background thread reads the lines and the main loop keeps
        // running frames while the player types; at end of input the thread marks the collection
        // complete.
        new Thread(() =>
        {
            string typed;
            while ((typed = Console.ReadLine()) != null)
            {
                input.Add(typed.Trim());
            }
            input.CompleteAdding();
        }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        long frames = 0;
        string line = "";
        while (line != "quit")
        {
            // Runs every frame the clock owes: at 0.5 s the loop brings frames up to 30, so the
            // game keeps sixty frames a second however long the wait below or the printing took.
            for (; frames < clock.Elapsed.TotalSeconds * Engine.FramesPerSecond; frames++)
            {
                Engine.Frame();
            }
            // Waits at most 1000 / 60 = 16 ms for a line, so the catch-up loop soon runs again.
            // Once input has ended and is drained, TryTake gives false with line null, and
            // IsCompleted turns that into a quit.
            if (input.TryTake(out line, 1000 / Engine.FramesPerSecond) || input.IsCompleted)
            {
                line ??= "quit";
                Console.WriteLine(Line(line));
                // Line has just run a frame of its own, so it is counted here and the catch-up
                // loop doesn't run an extra one.
                frames++;
            }
        }
    }

    /// <summary>Builds the title scene: a Start button whose Scene script loads Gameplay.</summary>
    public static void Title()
    {
        // The title isn't loaded through SceneManager, so the scene is emptied here. Registering
        // Gameplay lets LoadScene find it by name.
        Engine.Objects.Clear();
        buttons.Clear();
        SceneManager.Loaders["Gameplay"] = Gameplay;
        Label(null).text = "Title screen";
        Button("start", new GameObject("Scene").AddComponent<Scene>().StartGame, null);
    }

    /// <summary>Presses the button that the line names, runs a frame and tells what the screen shows.</summary>
    public static string Line(string line)
    {
        if (line == "quit")
        {
            Engine.Quit();
            return "Saved. Bye.";
        }
        string said = "";
        // A button under a hidden parent, such as vga while the shop panel is closed, is treated
        // as absent and gets the same message as an unknown name.
        if (buttons.TryGetValue(line, out var button) && button.button.activeInHierarchy)
        {
            button.press();
        }
        else if (line != "")
        {
            said = "No " + line + " button on the screen.\n";
        }
        // The frame runs even on an empty line, so a bare Enter lets Start and Update act on what
        // changed before the screen is read.
        Engine.Frame();
        return said + Screen();
    }

    public static string Screen()
    {
        // Lines come in Engine.Objects order, which is the order the objects were made, so the
        // label order in Gameplay decides the layout. Objects with no Text that aren't art print
        // nothing.
        var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
        var lines = shown.Select(o => o.GetComponent<Text>()?.text ?? (art.Contains(o) ? "[" + o.name + "]" : null)).Where(t => t != null).ToList();
        // Only buttons whose objects are shown are listed. Quit is always added because Line
        // handles it without a button.
        lines.Add("Buttons: " + string.Join(" ", buttons.Where(b => b.Value.button.activeInHierarchy).Select(b => b.Key)) + " quit");
        // The coin prefab was removed from Engine.Objects, so this counts only the copies still in
        // the scene.
        lines.Add("Coins falling: " + shown.Count(o => o.CompareTag("Coin")));
        return string.Join("\n", lines) + "\n";
    }

    static void Gameplay()
    {
        // LoadScene has emptied Engine.Objects before calling this. The map is cleared so the
        // title's start command no longer resolves.
        buttons.Clear();
        art.Clear();
        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        var play = sound.AddComponent<PlaySound>();
        play.ButtonBTC = new AudioClip { name = "Coin" };
        play.Sell = new AudioClip { name = "Sell" };
        play.Buy = new AudioClip { name = "Buy" };
        play.Full = new AudioClip { name = "Full" };
        play.Achievement = new AudioClip { name = "Achievement" };

        // Labels are made in this order and so print in this order. Each is a top-level Text,
        // shown all the time.
        var btc = new GameObject("BTC").AddComponent<BTCButton>();
        btc.playSound = play;
        btc.BTCtxt = Label(null);
        btc.BTCPerClickTxt = Label(null);
        btc.BTCPreSceTxt = Label(null);
        btc.MoneyTxt = Label(null);
        btc.VgaCount_VgaFull = Label(null);
        btc.MinerCount_MinerFull = Label(null);
        btc.MoneyCount_text = Label(null);
        btc.PlaceName = Label(null);
        // Places and knowledge art start hidden and appear on the screen only once a script
        // activates them.
        btc.Place1 = Art("House");
        btc.Place2 = Art("Small Office");
        btc.Place3 = Art("Company");
        btc.knowledge02 = Art("Knowledge: Small Office");
        btc.knowledge03 = Art("Knowledge: Company");

        // The tag is set before copying, so Instantiate passes it on. Removing the prefab from the
        // scene keeps frames and physics from running it and Screen from counting it, while the
        // copies Instantiate adds are live.
        var coin = new GameObject("Coin") { tag = "Coin" };
        Engine.Objects.Remove(coin); // a prefab, kept out of the scene
        coin.AddComponent<Coin>().speed = 5;
        coin.AddComponent<Rigidbody2D>();
        coin.AddComponent<Collider2D>();
        var spawn = btc.gameObject.AddComponent<ClickSpawn>();
        spawn.enemies = coin;
        // Three points along y = 5, at x = -0.5, 0 and 0.5 for i = 0, 1 and 2.
        spawn.enemyPositions = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            spawn.enemyPositions[i] = new GameObject("Spawn point").transform;
            spawn.enemyPositions[i].position = new Vector3(i * 0.5f - 0.5f, 5, 0);
        }
        var cleaner = new GameObject("Cleaner");
        // Ten units below the spawn points. With unit-size trigger boxes, a coin touches the
        // cleaner once its y is within 1 of -5; every spawn x is within 1 of 0.
        cleaner.transform.position = new Vector3(0, -5, 0);
        cleaner.AddComponent<Collider2D>();
        cleaner.AddComponent<Cleaner>();

        // One press does both, mining first and then dropping a coin.
        Button("click", () =>
        {
            btc.OnClickBTC();
            spawn.Spawnclick();
        }, null);
        Button("sell", btc.BTCSellToMoney, null);
        var shop = new GameObject("Shop").AddComponent<BuyItemUI>();
        shop.Panel = Art("Shop panel");
        Button("shop", shop.OnClickBuy, null);
        // Close, vga and miner are children of the panel, so they are listed and can be pressed
        // only while the shop is open.
        Button("close", shop.OnClickClose, shop.Panel);
        Button("vga", Item(shop.Panel, "VGA", 100, 1, "Click", btc, play).BuyItem, shop.Panel);
        Button("miner", Item(shop.Panel, "Miner", 1000, 60, "Sec", btc, play).BuyItemMiner, shop.Panel);
        // The returned object goes to the BTCButton. Like every button, it can be pressed only
        // while that object is active.
        btc.UpgradeButton = Button("upgrade", btc.UpgradePlace, null);

        var achievements = new GameObject("Achievements");
        // The three checkers share one object. Each has its own art and threshold, and all use the
        // same BTCButton and sound player.
        var vga = achievements.AddComponent<AchievementSystem>();
        vga.Achievement = Art("Achievement: 5 VGA cards");
        vga.Btc = btc;
        vga.Play = play;
        vga.VgaAchievementCheckValue = 5;
        var miner = achievements.AddComponent<MnAchievementSys>();
        miner.Achievement = Art("Achievement: 5 miners");
        miner.Btc = btc;
        miner.Play = play;
        miner.MnAchievementCheckValue = 5;
        var money = achievements.AddComponent<MoneyAchievementSys>();
        money.Achievement = Art("Achievement: 100,000 money");
        money.Btc = btc;
        money.Play = play;
        money.MoneyAchievementCheckValue = 100000;
    }

    // The items sit beside the panel, not in it, so they load and save their cost while it is closed.
    static CostItem Item(GameObject panel, string name, float cost, float power, string pre, BTCButton btc, PlaySound play)
    {
        var item = new GameObject(name).AddComponent<CostItem>();
        item.txt = Label(panel);
        item.Cost = cost;
        item.Power = power;
        item.Pre = pre;
        item.Btc = btc;
        item.playSound = play;
        return item;
    }

    static Text Label(GameObject parent)
    {
        var text = new GameObject("Text").AddComponent<Text>();
        // A null parent leaves the label at top level, so it is shown whenever its own object is
        // active.
        text.transform.parent = parent?.transform;
        return text;
    }

    /// <summary>Hidden at first; its name shows on the screen while it is shown.</summary>
    static GameObject Art(string name)
    {
        var shown = new GameObject(name);
        shown.SetActive(false);
        art.Add(shown);
        return shown;
    }

    static GameObject Button(string command, Action press, GameObject parent)
    {
        // The object's name is the command. It has no Text and isn't art, so Screen shows it only
        // in the Buttons line. The indexer replaces any earlier button with the same command.
        var button = new GameObject(command);
        button.transform.parent = parent?.transform;
        buttons[command] = (button, press);
        return button;
    }
}
