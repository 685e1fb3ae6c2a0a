using UnityEngine.UI;

public class PopupGift : FormBase
{
    // Gold, beans and gems given.
    public Text[] lstTextGift;
    public bool isGiftDaily;
}
