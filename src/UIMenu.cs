using UnityEngine;

/// <summary>
/// The main menu and its gift panels.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public GameObject LoginGift;
    public GameObject XingxingGift;
    public GameObject ZuanshiGift;

    void Awake()
    {
        Master.UIMenu = this;
    }

    public void CloseXingxingGift()
    {
        XingxingGift.SetActive(false);
    }

    public void CloseZuanshiGift()
    {
        ZuanshiGift.SetActive(false);
    }
}
