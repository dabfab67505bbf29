/*
 * Runs UI tweens and delayed scene loads as coroutines on the one instance that Awake stores. Each
 * tween activates its target and calls its step every frame with progress t/time. It then finishes
 * with step(1) and leaves the target shown or hidden. A fade-in ends transparent and hidden, a
 * fade-out ends opaque and shown, and a scale to zero width ends hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SimpleUI : MonoBehaviour
{
    public static SimpleUI Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Vector3 from = target.transform.localScale;
        target.SetActive(true);
        StartCoroutine(Tween(target, time, k => target.transform.localScale = from + (scale - from) * k, scale.x == 0));
    }

    public void FadeIn(Image image, float time)
    {
        image.gameObject.SetActive(true);
        StartCoroutine(Tween(image.gameObject, time, k => image.color = Alpha(image.color, 1 - k), true));
    }

    public void FadeOut(Image image, float time)
    {
        image.gameObject.SetActive(true);
        StartCoroutine(Tween(image.gameObject, time, k => image.color = Alpha(image.color, k), false));
    }

    public void LoadLevelDelay(string name, float delay)
    {
        StartCoroutine(LoadLevel(name, delay));
    }

    private IEnumerator LoadLevel(string name, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(name);
    }

    private IEnumerator Tween(GameObject target, float time, System.Action<float> step, bool hideAtEnd)
    {
        // With deltaTime at 1/60 and a time of 0.5, the loop runs about 30 frames. A time of 0 or
        // less skips the loop and finishes at once.
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            step(t / time);
            yield return null;
        }
        step(1);
        target.SetActive(!hideAtEnd);
    }

    private static Color Alpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
