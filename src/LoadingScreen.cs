/*
 * Wraps a FadeCanvas cover so the loading panel is swapped while the screen is covered. Entering
 * and exiting each run the cover's FadeIn, toggle the panel, then run FadeOut, waiting for each
 * fade to finish before the next step. FadeIn and FadeOut run the cover's fades on their own. All
 * four are coroutines, so a caller must start them or yield on them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    [SerializeField] private FadeCanvas m_blackScreenCover;

    [SerializeField] private GameObject loadingScreen;

    void Awake()
    {
        // The panel starts hidden until EnterLoadingScreen shows it.
        loadingScreen.SetActive(false);
    }

    public IEnumerator EnterLoadingScreen()
    {
        yield return StartCoroutine(m_blackScreenCover.FadeIn());
        loadingScreen.SetActive(true);

        yield return StartCoroutine(m_blackScreenCover.FadeOut());
    }

    public IEnumerator ExitLoadingScreen()
    {
        yield return StartCoroutine(m_blackScreenCover.FadeIn());
		loadingScreen.SetActive(false);

        yield return StartCoroutine(m_blackScreenCover.FadeOut());
    }

    public IEnumerator FadeIn()
    {

        yield return StartCoroutine(m_blackScreenCover.FadeIn());
    }

    public IEnumerator FadeOut()
    {
        yield return StartCoroutine(m_blackScreenCover.FadeOut());
    }
}
