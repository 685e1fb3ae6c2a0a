using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The match's head-up display: the hero's avatar, name and bars, and the enemy's mana bar.
/// </summary>
public class FormInfor : cfxNotificationIntegratedReceiver
{
    public Image img_HealthPL;
    public Image img_ManaPL;
    public Image img_ManaEn;
    public Image avt_Chars;
    public Sprite[] sprs_Goku;
    public Sprite[] sprs_Vegeta;
    public Text txt_Name;
    public string[] lstName;

    public override void OnNotification(string name)
    {
        GameView gameView = GameView.instance;
        switch (name)
        {
            case "changemana":
                img_ManaPL.fillAmount = gameView.Mana / gameView.MaxManaPL;
                break;
            case "changehealth":
                img_HealthPL.fillAmount = gameView.Health / gameView.MaxHealth;
                break;
        }
    }
}
