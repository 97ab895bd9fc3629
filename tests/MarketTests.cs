/*
 * Drives the market panel of Start_Main through its buttons, keys and mouse swipes, and checks
 * titles, levels, prices and button labels against the coins and unlock keys kept in PlayerPrefs.
 * Every test starts from OpenMarket, which seeds PlayerPrefs before the scene loads and returns
 * the one marketManager that GoTo, Buy and the dialogue readers then act on. Coins_Tot is the
 * shared state: each price is parsed from prizeText and compared with how far that key drops, so a
 * mismatch between what is shown and what is charged fails at once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The market view of Start_Main (marketManager, Rotate).
public class MarketTests
{
    /// <summary>
    /// The coin total and any saved purchase keys are written before Start_Main loads, so the
    /// market reads them when it builds. The 30 frames after pressing MarketPlace let the view
    /// settle before anything is asserted.
    /// </summary>
    static marketManager OpenMarket(int coins, params (string key, int value)[] saved)
    {
        Scenes.Boot();
        PlayerPrefs.SetInt("Coins_Tot", coins);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Scenes.Load("Start_Main");
        Press("MarketPlace");
        EngineHost.Frames(30);
        return Object.FindObjectOfType<marketManager>();
    }

    /// <summary>
    /// Looks the button up by its GameObject name on every call, so it always acts on whatever the
    /// current scene holds, including buttons that only appear with the dialogue.
    /// </summary>
    static void Press(string button) => GameObject.Find(button).GetComponent<Button>().Press();

    /// <summary>
    /// Press and release each get their own frame, so the market sees the key go down in one update
    /// and come up in the next; GoTo repeats it to walk the list.
    /// </summary>
    static void Key(KeyCode k)
    {
        Input.Press(k); EngineHost.Step();
        Input.Release(k); EngineHost.Step();
    }

    /// <summary>
    /// Presses the left button at fromX and releases it at toX on a fixed height of 300, one frame
    /// each. In the browse test a swipe from 600 to 400 moves to the next item.
    /// </summary>
    static void Swipe(float fromX, float toX)
    {
        Input.mousePosition = new Vector3(fromX, 300, 0); Input.Press(KeyCode.Mouse0); EngineHost.Step();
        Input.mousePosition = new Vector3(toX, 300, 0); Input.Release(KeyCode.Mouse0); EngineHost.Step();
    }

    /// <summary>
    /// Only ever moves forward with D, so a target below the current index leaves the selection
    /// where it is, and a market that stopped advancing would keep this loop running.
    /// </summary>
    static void GoTo(marketManager m, int index)
    {
        while (m.curIndex < index) Key(KeyCode.D);
    }

    // Buy the shown item through the dialogue; returns the coins it took.
    static int Buy(marketManager m)
    {
        int before = PlayerPrefs.GetInt("Coins_Tot");
        Press("Buy");
        // The dialogue must be open after Buy and closed one frame after Yes; if the item cannot
        // be bought, these asserts fail before any coins are compared.
        Assert.True(m.confirmationDialogue.activeSelf);
        Press("Yes");
        EngineHost.Step();
        Assert.False(m.confirmationDialogue.activeSelf);
        return before - PlayerPrefs.GetInt("Coins_Tot");
    }

    /// <summary>
    /// Read the dialogue's message, whether its Yes button is shown, and the label under No, which
    /// reads OK whenever the dialogue is only a notice.
    /// </summary>
    static string DialogueText(marketManager m) => m.confirmationDialogue.transform.Find("Mod_Text").GetComponent<Text>().text;
    static bool YesShown(marketManager m) => m.confirmationDialogue.transform.Find("Yes").gameObject.activeSelf;
    static string NoLabel(marketManager m) => m.confirmationDialogue.transform.Find("No").GetComponentInChildren<Text>().text;

    [Fact]
    public void BrowseUpgradeAndLeaveTheMarket()
    {
        // With 2500 coins the first item is highlighted: drawn at scale 3 and turning, while its
        // neighbour sits at 1.5 with Rotate off.
        marketManager m = OpenMarket(2500);
        GameObject[] items = m.AllPurchasables;
        Assert.Same(items[0], m.highlightedObject);
        Assert.Equal(3f, items[0].transform.localScale.x);
        Assert.Equal(1.5f, items[1].transform.localScale.x);
        Assert.True(items[0].transform.eulerAngles.y > 0);
        Assert.False(items[1].GetComponent<Rotate>().enabled);
        Assert.Equal(("Upgrade Jetpack", "01", "1000c", "Upgrade", "2500"), (m.TitleText.text, m.LevelText.text, m.prizeText.text, m.buyButtonLabel.text, m.CoinsText.text));

        // The 1.2 seconds after each move let the carousel finish before the highlighted item, its
        // scale and the title are read.
        Key(KeyCode.D); EngineHost.Seconds(1.2f);
        Assert.Same(items[1], m.highlightedObject);
        Assert.Equal(3f, items[1].transform.localScale.x);
        Assert.Equal("Upgrade Shield", m.TitleText.text);
        Swipe(600, 400); EngineHost.Seconds(1.2f);
        Assert.Same(items[2], m.highlightedObject);
        Assert.Equal("Upgrade 4x Damage", m.TitleText.text);
        // The backward swipe and an A press together take the selection from item 2 back to item
        // 0.
        Swipe(400, 600); Key(KeyCode.A); EngineHost.Seconds(1.2f);
        Assert.Same(items[0], m.highlightedObject);

        Press("Buy");
        Assert.Equal("Are you sure you want to upgrade Jetpack Fuel ?", DialogueText(m));
        Assert.True(YesShown(m));
        Press("Yes"); EngineHost.Step();
        // The first jetpack step takes 1000 of the 2500 coins, leaving 1500, sets Jetpack_F to 10,
        // and raises the next price to 2000c.
        Assert.Equal((1500, 10), (PlayerPrefs.GetInt("Coins_Tot"), PlayerPrefs.GetInt("Jetpack_F")));
        Assert.Equal(("02", "2000c", "1500", "40"), (m.LevelText.text, m.prizeText.text, m.CoinsText.text, m.currentValue.text));

        Key(KeyCode.Escape);
        Assert.Equal("Start_Main", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Escape leaves the market but stays in Start_Main, and the menu's goToMarket flag reads
        // false afterwards.
        Assert.False(Object.FindObjectOfType<menu_Button_Manager>().goToMarket);
        Assert.Empty(EngineHost.exceptions);
    }

    // Each upgrade: five steps, each costing what the market shows, then "At Max" and a warning.
    [Theory]
    [InlineData(0, "Jetpack_F", 50, 15000, "Jetpack Fuel")]
    [InlineData(1, "Shield_T", 25, 15000, "Shield Time")]
    [InlineData(2, "Quad_Dam", 10, 15000, "4xDamage Time")]
    [InlineData(3, "SupSpee_U", 25, 18000, "SuperSpeed Time")]
    [InlineData(4, "Damage_B", 10, 22500, "Base Damage")]
    [InlineData(5, "Power_Up", 10, 60000, "PowerUp Limit")]
    public void UpgradesCostWhatIsShownUpToTheirMaximum(int index, string key, int max, int total, string property)
    {
        // 100000 coins covers the largest row total, 60000, so the loop ends at each maximum and
        // never for lack of coins.
        marketManager m = OpenMarket(100000);
        GoTo(m, index);
        int steps = 0, spent = 0;
        // Runs while the button still offers an upgrade; each pass strips the trailing c from the
        // price, so 1000c becomes 1000, and checks Buy took exactly that.
        while (m.buyButtonLabel.text == "Upgrade")
        {
            int shown = int.Parse(m.prizeText.text.TrimEnd('c'));
            Assert.Equal(shown, Buy(m));
            spent += shown; steps++;
        }
        // Five steps reach every maximum; Jetpack_F reads 10 after one step and 50 after five, and
        // a maxed item shows the price 0000c.
        Assert.Equal((5, max, total, "At Max", "0000c"), (steps, PlayerPrefs.GetInt(key), spent, m.buyButtonLabel.text, m.prizeText.text));
        Press("Buy");
        Assert.Equal("You have upgraded " + property + " to the max!", DialogueText(m));
        Assert.Equal((false, "OK"), (YesShown(m), NoLabel(m)));
        Assert.Empty(EngineHost.exceptions);
    }

    // Weapons and heroes: the shown price is taken once and the unlock key is saved; then "Sold".
    [Fact]
    public void WeaponsAndHeroesCostWhatIsShownAndStaySold()
    {
        // Unlock keys in market order from index 6, so keys[i - 6] belongs to item i: index 6 is
        // Swarm_UL and index 30 RaOne_UL.
        string[] keys = { "Swarm_UL", "Havoc_UL", "Shock_UL", "Night_UL", "Justi_UL", "Reven_UL", "Mobst_UL", "Wonder_UL", "Super_UL",
            "Hulk_UL", "DarkS_UL", "Thano_UL", "Flash_UL", "DP_UL", "BW_UL", "Spidey_UL", "Bahu_UL", "Bhal_UL", "Gabba_UL", "Loki_UL",
            "Wolve_UL", "Shakti_UL", "Krish_UL", "GOne_UL", "RaOne_UL" };
        marketManager m = OpenMarket(400000);
        for (int i = 6; i <= 30; i++)
        {
            GoTo(m, i);
            Assert.Equal("Purchase", m.buyButtonLabel.text);
            // Items from index 13 on show heroDesc; those from 6 to 12 do not.
            Assert.Equal(i >= 13, m.heroDesc.activeSelf);
            int shown = int.Parse(m.prizeText.text.TrimEnd('c'));
            Assert.Equal(shown, Buy(m));
            Assert.Equal(1, PlayerPrefs.GetInt(keys[i - 6]));
            Assert.Equal(("Sold", "Sold Out!"), (m.buyButtonLabel.text, m.TitleText.text));
            Press("Buy");
            Assert.Equal(("You already have made this purchase.", false), (DialogueText(m), YesShown(m)));
            // No closes the already-bought notice before GoTo moves on to the next item.
            Press("No");
        }
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void TooFewCoinsOrNoOnlyCloseTheDialogue()
    {
        // 2999 coins is one short of item 6's price, which the later purchase shows to be 3000.
        marketManager m = OpenMarket(2999);
        GoTo(m, 6);
        Press("Buy");
        Assert.Equal(("You Don't have enough coins to buy that!", false, "OK"), (DialogueText(m), YesShown(m), NoLabel(m)));
        Press("No");
        Assert.False(m.confirmationDialogue.activeSelf);
        // Two A presses go from index 6 back to index 4, Base Damage, which this balance can
        // afford, so the dialogue asks to confirm and No reads NO.
        Key(KeyCode.A); Key(KeyCode.A);
        Press("Buy");
        Assert.Equal(("Are you sure you want to upgrade Base Damage ?", true, "NO"), (DialogueText(m), YesShown(m), NoLabel(m)));
        Press("No");
        // Answering No to a confirmation changes neither the coins nor Damage_B.
        Assert.Equal((2999, 0), (PlayerPrefs.GetInt("Coins_Tot"), PlayerPrefs.GetInt("Damage_B")));

        // Coins gained while the market is closed are shown and charged when it opens again.
        Press("Market Back"); EngineHost.Step();
        // BONUSCODE adds 10000 while the market is closed, so on reopening it shows 2999 + 10000 =
        // 12999, and after the 3000 purchase 9999.
        Object.FindObjectOfType<menu_Button_Manager>().nameField.Type("BONUSCODE");
        Press("MarketPlace"); EngineHost.Step();
        Assert.Equal("12999", m.CoinsText.text);
        GoTo(m, 6);
        Assert.Equal(3000, Buy(m));
        Assert.Equal(("9999", 9999), (m.CoinsText.text, PlayerPrefs.GetInt("Coins_Tot")));
        Assert.Empty(EngineHost.exceptions);
    }

    [Fact]
    public void SavedPurchasesShowAndF2ClearsThem()
    {
        // Saved keys alone set the view here: no coins, a jetpack at its maximum of 50, and the
        // first and last unlock keys already bought.
        marketManager m = OpenMarket(0, ("Jetpack_F", 50), ("Swarm_UL", 1), ("RaOne_UL", 1));
        Assert.Equal("Jetpack At Max", m.TitleText.text);
        GoTo(m, 6);
        Assert.Equal("Sold", m.buyButtonLabel.text);
        // F2 puts every seeded key back to 0, and the shown item switches to Purchase at once,
        // without the market being reopened.
        Key(KeyCode.F2);
        Assert.Equal((0, 0, 0), (PlayerPrefs.GetInt("Jetpack_F"), PlayerPrefs.GetInt("Swarm_UL"), PlayerPrefs.GetInt("RaOne_UL")));
        Assert.Equal("Purchase", m.buyButtonLabel.text);
        GoTo(m, 30);
        Assert.Equal("Purchase", m.buyButtonLabel.text);

        // The Coin_Store button leaves the market for the Coin_Store scene.
        Press("Coin_Store");
        EngineHost.Step();
        Assert.Equal("Coin_Store", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.exceptions);
    }
}
