/*
 * Opens or closes a form by activating its object, keeping isOpened in step.
 */
using UnityEngine;

public class FormBase : MonoBehaviour
{
    public bool isOpened;

    public void Open()
    {
        isOpened = true;
        gameObject.SetActive(true);
    }

    public void Close()
    {
        isOpened = false;
        gameObject.SetActive(false);
    }
}
