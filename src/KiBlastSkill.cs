using UnityEngine;
using DG.Tweening;

public class KiBlastSkill : MonoBehaviour
{
    public float timeMove = 1f;
    public float scaleRate = 2f;

    public void StartMove(Vector3 target)
    {
        transform.DOMove(target, timeMove).SetEase(Ease.Linear);
    }

    public void ScaleObject()
    {
        transform.localScale = transform.localScale * scaleRate;
    }
}
