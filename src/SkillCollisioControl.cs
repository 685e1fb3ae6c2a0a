using UnityEngine;

public class SkillCollisioControl : MonoBehaviour
{
    public bool isPooling;
}
