using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a damage number at a point for a second.
/// </summary>
public class TextRenderUGUI : MonoBehaviour
{
    public GameObject obj_TextDame;

    public void InstanceObject(int value, Transform point)
    {
        GameObject obj = Instantiate(obj_TextDame, point.position, Quaternion.identity);
        obj.GetComponent<Text>().text = value.ToString();
        Destroy(obj, 1f);
    }
}
