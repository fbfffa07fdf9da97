/*
 * Represents one shop item whose price rises 5% per purchase and is saved under the object's name.
 * BuyItem adds VGA click power and BuyItemMiner adds mining rate to the shared BTCButton, each
 * only while the count is below the static cap that BTCButton sets for the current place.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostItem : MonoBehaviour
{
    public Text txt;
    public float Cost;
    public float Power;
    public BTCButton Btc;
    public string Pre;

    public PlaySound playSound;

    /// <summary>
    /// These caps are static, so every item reads the same values that BTCButton writes each frame.
    /// </summary>
    public static int VgaFull;
    public static int MinerFull;

    private void Start()
    {
        // The price is keyed by object name, so two items with the same name share one saved
        // price.
        Cost = PlayerPrefs.GetFloat("Cost." + name, Cost);
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetFloat("Cost." + name, Cost);
    }

    private void Update()
    {
        CostTextUpdate();
    }

    private void CostTextUpdate()
    {
        txt.text = "Cost " + Cost.ToString("N0") + " ฿" + " \nPower +" + Power + "/" + Pre;
    }

    public void BuyItem()
    {
        if (Btc.money <= Cost)
        {
            Btc.UITextUpdate();
        }

        if (Btc.money >= Cost && Btc.VgaCount < VgaFull)
        {
            Btc.VgaCount = Btc.VgaCount + 1;
            Btc.money -= Cost;
            Btc.OnClickBTCAddVGA(Power);
            // For example, a price of 100 becomes 105, then 110.25.
            Cost = Cost * 1.05f;
            Btc.UITextUpdate();
            playSound.PlayBuySound();
        }

        // This check also runs after a successful buy, so the purchase that reaches the cap plays
        // the full sound.
        if (Btc.VgaCount == VgaFull)
        {
            print("Mi full");
            playSound.PlayFullSound();
        }
    }

    public void BuyItemMiner()
    {
        if (Btc.money <= Cost)
        {
            Btc.UITextUpdate();
        }

        if (Btc.money >= Cost && Btc.MinerCount < MinerFull)
        {
            Btc.MinerCount = Btc.MinerCount + 1;
            Btc.money -= Cost;
            Btc.AddMining(Power);
            Cost = Cost * 1.05f;
            Btc.UITextUpdate();
            playSound.PlayBuySound();
        }

        if (Btc.MinerCount == MinerFull)
        {
            print("Mi full");
            playSound.PlayFullSound();
        }
    }
}
