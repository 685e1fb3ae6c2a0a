using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static CameraShake instance;
    public const float CAMERA_WIDTH = 16f;
    private Vector3 posOrigin;

    void Awake()
    {
        instance = this;
        posOrigin = transform.position;
    }

    /// <summary>
    /// Jiggles the camera by up to amount hundredths of a unit for time seconds, then puts it back.
    /// </summary>
    public void ShakeCamera(float amount, float time)
    {
        StartCoroutine(IEShake(amount * 0.01f, Time.time + time));
    }

    private IEnumerator IEShake(float amount, float timeEnd)
    {
        while (Time.time < timeEnd)
        {
            transform.position = posOrigin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount));
            yield return null;
        }
        transform.position = posOrigin;
    }
}
