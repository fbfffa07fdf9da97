/*
 * Shows the achievement object and plays its sound on the first frame that BTCButton's money
 * reaches MoneyAchievementCheckValue, comparing the float money with the int threshold.
 */
using UnityEngine;

public class MoneyAchievementSys : MonoBehaviour
{
    public GameObject Achievement;
    public BTCButton Btc;
    public bool AchievementCheck;
    public int MoneyAchievementCheckValue;
    public PlaySound Play;
    // Start is called before the first frame update
    void Start()
    {
        AchievementCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Btc.money >= MoneyAchievementCheckValue && AchievementCheck == false)
        {
            ShowAchievement();
            Play.PlayAchievementSound();
        }
        else if (Btc.money >= MoneyAchievementCheckValue && AchievementCheck == true)
        {
            return;
        }
    }
    private void ShowAchievement()
    {
        Achievement.gameObject.SetActive(true);
        // Once this is true, Update skips the trigger, so the sound plays only once per scene
        // load.
        AchievementCheck = true;
    }
}
