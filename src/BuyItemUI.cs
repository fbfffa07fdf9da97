/*
 * Shows or hides one panel when its two button handlers are called.
 */
using UnityEngine;

public class BuyItemUI : MonoBehaviour
{
    public GameObject Panel;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnClickBuy()
    {
        Panel.gameObject.SetActive(true);
    }

    public void OnClickClose()
    {
        Panel.gameObject.SetActive(false);
    }
}
