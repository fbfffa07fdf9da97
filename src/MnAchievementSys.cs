/*
 * Shows the achievement object and plays its sound on the first frame that the linked BTCButton's
 * miner count reaches MnAchievementCheckValue.
 */
using UnityEngine;

public class MnAchievementSys : MonoBehaviour
{
    public GameObject Achievement;
    public BTCButton Btc;
    public bool AchievementCheck;
    public int MnAchievementCheckValue;
    public PlaySound Play;
    // Start is called before the first frame update
    void Start()
    {
        // The flag is not saved, so after a reload the achievement fires again if the count still
        // meets the value.
        AchievementCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Btc.MinerCount >= MnAchievementCheckValue && AchievementCheck == false)
        {
            ShowAchievement();
            Play.PlayAchievementSound();
        }
        else if (Btc.VgaCount >= MnAchievementCheckValue && AchievementCheck == true)
        {
            return;
        }
    }
    private void ShowAchievement()
    {
        Achievement.gameObject.SetActive(true);
        AchievementCheck = true;
    }
}
