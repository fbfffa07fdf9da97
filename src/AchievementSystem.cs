/*
 * Watches the linked BTCButton's VGA count every frame and, the first time it reaches
 * VgaAchievementCheckValue, shows the achievement object and plays its sound.
 */
using UnityEngine;

public class AchievementSystem : MonoBehaviour
{
    public GameObject Achievement;
    public BTCButton Btc;
    public bool AchievementCheck;
    public int VgaAchievementCheckValue;
    public PlaySound Play;
    // Start is called before the first frame update
    void Start()
    {
        AchievementCheck = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Btc.VgaCount >= VgaAchievementCheckValue && AchievementCheck == false)
        {
            ShowAchievement();
            Play.PlayAchievementSound();
        }
        else if (Btc.VgaCount >= VgaAchievementCheckValue && AchievementCheck == true)
        {
            return;
        }
    }
    private void ShowAchievement()
    {
        Achievement.gameObject.SetActive(true);
        // The flag is not saved and Start clears it, so after a scene reload the achievement fires
        // again if the count still qualifies.
        AchievementCheck = true;
    }
}
