/*
 * Holds the clicker game's core state: the BTC balance, the per-click and per-tick mining rates,
 * money, the VGA and miner counts, and the current place. Start restores this state from
 * PlayerPrefs and OnApplicationQuit writes it back. Update applies the current place's limits to
 * CostItem's shared static caps and shows the upgrade button once those limits are met.
 * FixedUpdate adds passive mining and refreshes the text. UI buttons call the click, sell and
 * upgrade methods, and CostItem purchases raise the rates through OnClickBTCAddVGA and AddMining.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTCButton : MonoBehaviour
{
    public Text BTCtxt;
    /// <summary>
    /// BTCSellToMoney sells this at 20 money per BTC.
    /// </summary>
    private float BTC;
    public Text BTCPerClickTxt;
    private float BTCPerClick = 1;
    public Text BTCPreSceTxt;
    private float BTCPerTick;
    private float BTCPerSec;
    public Text MoneyTxt;

    public Text VgaCount_VgaFull;
    public Text MinerCount_MinerFull;
    public Text MoneyCount_text;

    public int VgaCount;
    public int MinerCount;
    /// <summary>
    /// Update recomputes this from PlaceNum every frame, and UpgradePlace spends it.
    /// </summary>
    public int MoneyCheckPoint;

    /// <summary>
    /// Place runs from 1 to 3; Update sets limits only for these values and offers the upgrade only
    /// below 3.
    /// </summary>
    public int PlaceNum = 1;
    public Text PlaceName;

    public GameObject Place1;
    public GameObject Place2;
    public GameObject Place3;

    public float money;

    public PlaySound playSound;

    public GameObject UpgradeButton;

    public GameObject knowledge02;
    public GameObject knowledge03;
    void Start()
    {
        // Keys without a default read as 0 on first run, while the others fall back to the field
        // initializers, e.g. BTCPerClick and PlaceNum start at 1.
        BTC = PlayerPrefs.GetFloat("BTC");
        BTCPerClick = PlayerPrefs.GetFloat("BTCPerClick", BTCPerClick);
        // These key names differ from the field names, and OnApplicationQuit must write the same
        // strings or the values are not restored.
        BTCPerTick = PlayerPrefs.GetFloat("BTCPerSce");
        BTCPerSec = PlayerPrefs.GetFloat("BTCPreSceCout");

        money = PlayerPrefs.GetFloat("money");

        PlaceNum = PlayerPrefs.GetInt("PlaceNum", PlaceNum);

        VgaCount = PlayerPrefs.GetInt("VgaCount", VgaCount);
        MinerCount = PlayerPrefs.GetInt("MinerCount", MinerCount);
        // For places 1 to 3, Update overwrites these caps from PlaceNum on its first frame.
        CostItem.VgaFull = PlayerPrefs.GetInt("CostItem.VgaFull", CostItem.VgaFull);
        CostItem.MinerFull = PlayerPrefs.GetInt("CostItem.MinerFull", CostItem.MinerFull);

        UpgradeButton.SetActive(false);
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("BTC", BTC);
        PlayerPrefs.SetFloat("BTCPerClick", BTCPerClick);
        PlayerPrefs.SetFloat("BTCPerSce", BTCPerTick);
        PlayerPrefs.SetFloat("BTCPreSceCout", BTCPerSec);

        PlayerPrefs.SetFloat("money", money);
        PlayerPrefs.SetInt("MoneyCheckPoint", MoneyCheckPoint);

        PlayerPrefs.SetInt("PlaceNum", PlaceNum);

        PlayerPrefs.SetInt("VgaCount", VgaCount);
        PlayerPrefs.SetInt("MinerCount", MinerCount);
        PlayerPrefs.SetInt("CostItem.VgaFull", CostItem.VgaFull);
        PlayerPrefs.SetInt("CostItem.MinerFull", CostItem.MinerFull);
    }

    void Update()
    {
        // Each place enables its own object, hides the previous place's object and sets the money
        // goal and the shared item caps.
        if (PlaceNum == 1)
        {
            PlaceName.text = "House";
            Place1.gameObject.SetActive(true);
            MoneyCheckPoint = 1000000;
            CostItem.VgaFull = 15;
            CostItem.MinerFull = 5;
        }

        if (PlaceNum == 2)
        {
            PlaceName.text = "Small Office";
            Place1.gameObject.SetActive(false);
            Place2.gameObject.SetActive(true);
            MoneyCheckPoint = 5000000;
            CostItem.VgaFull = 50;
            CostItem.MinerFull = 25;
        }

        if (PlaceNum == 3)
        {
            PlaceName.text = "Company";
            Place2.gameObject.SetActive(false);
            Place3.gameObject.SetActive(true);
            MoneyCheckPoint = 100000000;
            CostItem.VgaFull = 1000;
            CostItem.MinerFull = 1000;
        }

        // The counts must equal the caps exactly; at place 1 that means 15 VGA, 5 miners and at
        // least 1,000,000 money.
        if (money >= MoneyCheckPoint && VgaCount == CostItem.VgaFull && MinerCount == CostItem.MinerFull && PlaceNum < 3)
        {
            UpgradeButton.SetActive(true);
        }
    }

    public void UpgradePlace()
    {
        // The cost is taken before PlaceNum rises, so leaving the house costs 1,000,000; the next
        // Update then applies the new place's limits.
        money -= MoneyCheckPoint;
        PlaceNum = PlaceNum + 1;
        UpgradeButton.gameObject.SetActive(false);

        if (PlaceNum == 2)
        {
            knowledge02.gameObject.SetActive(true);
        }

        if (PlaceNum == 3)
        {
            knowledge03.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This runs once per physics step, so the passive BTC gained per real second depends on the
    /// project's fixed timestep.
    /// </summary>
    private void FixedUpdate()
    {
        BTCAutoMining();
        UITextUpdate();
    }

    public void OnClickBTC()
    {
        BTC = BTC + BTCPerClick;
        TextUpdate();
        playSound.PlayCoinSound();
    }

    public void OnClickBTCAddVGA(float AddVGAValue)
    {
        BTCPerClick = BTCPerClick + AddVGAValue;
    }

    void TextUpdate()
    {
        // The N0 format prints thousands separators and no decimals.
        BTCtxt.text = ("BTC : " + BTC.ToString("N0"));
        MinerCount_MinerFull.text = "Miner " + MinerCount + " / " + CostItem.MinerFull;
        VgaCount_VgaFull.text = "VGA " + VgaCount + " / " + CostItem.VgaFull;
        MoneyCount_text.text = "Money " + money.ToString("N0") + " / " + MoneyCheckPoint.ToString("N0");
    }

    /// <summary>
    /// BTCPerSec keeps the displayed total; BTCPerTick gets one sixtieth of it per tick, e.g. 60
    /// adds 1 per tick.
    /// </summary>
    public void AddMining(float addMiningValue)
    {
        BTCPerSec = addMiningValue + BTCPerSec;
        addMiningValue = addMiningValue / 60;
        BTCPerTick = addMiningValue + BTCPerTick;
    }

    public void BTCAutoMining()
    {
        BTC = BTC + BTCPerTick;
        TextUpdate();
    }

    public void BTCSellToMoney()
    {
        if (BTC == 0)
        {
            return;
        }

        if (BTC > 0)
        {
            // Converts the whole balance at 20 per BTC, e.g. 3 BTC gives 60 money, and then sets
            // BTC to zero.
            money += (BTC * 20);
            BTC = BTC - BTC;

            playSound.PlaySellSound();
        }
    }

    public void UITextUpdate()
    {
        BTCPerClickTxt.text = "BTCPerClick : " + BTCPerClick;
        MoneyTxt.text = ("Money : " + money.ToString("N0") + "฿");
        BTCPreSceTxt.text = "BTCPerSce : " + BTCPerSec;
    }
}
