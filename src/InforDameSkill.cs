using UnityEngine;

public class InforDameSkill : MonoBehaviour
{
    public float damage;
}
