/*
 * Toggles its Button's interactable state or swaps its image for spr_Change, using components on
 * the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSkill : MonoBehaviour
{
    public bool isActived;
    public Sprite spr_Change;

    public void SetEnableBtn(bool isEnable)
    {
        GetComponent<Button>().interactable = isEnable;
    }

    public void ChangeImgButton()
    {
        GetComponent<Image>().overrideSprite = spr_Change;
    }
}
