using System.Collections;
using UnityEngine;

/// <summary>
/// Black cover of the loading screen: fades the CanvasGroup on this object in and out.
/// </summary>
public class FadeCanvas : MonoBehaviour
{
    public float fadeTime = 0.5f;

    /// <summary>
    /// Raises the alpha to 1, one step per frame, and ends once the screen is covered.
    /// </summary>
    public IEnumerator FadeIn()
    {
        return Fade(1f);
    }

    /// <summary>
    /// Lowers the alpha to 0, one step per frame, and ends once the screen is uncovered.
    /// </summary>
    public IEnumerator FadeOut()
    {
        return Fade(0f);
    }

    private IEnumerator Fade(float target)
    {
        CanvasGroup group = GetComponent<CanvasGroup>();
        while (group.alpha != target)
        {
            float step = Time.deltaTime / fadeTime;
            if (Mathf.Abs(target - group.alpha) <= step)
            {
                group.alpha = target;
                yield break;
            }
            group.alpha += group.alpha < target ? step : -step;
            yield return null;
        }
    }
}
