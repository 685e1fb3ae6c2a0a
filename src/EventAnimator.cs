/*
 * Toggles a SpriteRenderer on the same object. OnStartEff shows it for a 0.1 second flash. The
 * loop and stay methods leave it shown until OnCompleteEff hides it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The white screen effect: a flash, or shown until OnCompleteEff.
/// </summary>
public class EventAnimator : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void OnStartEff()
    {
        spriteRenderer.enabled = true;
        StartCoroutine(IEDelayComplete(0.1f));
    }

    private IEnumerator IEDelayComplete(float t)
    {
        yield return new WaitForSeconds(t);
        OnCompleteEff();
    }

    public void OnStartEffLoop()
    {
        spriteRenderer.enabled = true;
    }

    public void OnStayWhite()
    {
        spriteRenderer.enabled = true;
    }

    public void OnCompleteEff()
    {
        spriteRenderer.enabled = false;
    }
}
