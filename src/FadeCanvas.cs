using System.Collections;
using UnityEngine;

/// <summary>
/// Black cover of the loading screen: fades the CanvasGroup on this object in and out.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public float fadeTime = 0.5f;

    /// <summary>
    /// Raises the alpha to 1 over fadeTime, a step each frame, and ends once the screen is covered.
    /// </summary>
    public IEnumerator FadeIn()
    {
        return Fade(1f);
    }

    /// <summary>
    /// Lowers the alpha to 0 over fadeTime, a step each frame, and ends once the screen is uncovered.
    /// </summary>
    public IEnumerator FadeOut()
    {
        return Fade(0f);
    }

    private IEnumerator Fade(float target)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        float start = group.alpha;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            group.alpha = Mathf.Lerp(start, target, t / fadeTime);
            yield return null;
        }
        group.alpha = target;
    }
}
