using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Tweens for the menus. A new tween on an object stops the one it had running.
/// </summary>
public class SimpleUI : MonoBehaviour
{
    public static SimpleUI Instance;

    private Dictionary<GameObject, int> tweens = new Dictionary<GameObject, int>();
    private int tweenCount;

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
        int id = ++tweenCount;
        tweens[target] = id;
        for (float t = 0; tweens[target] == id; t += Time.deltaTime)
        {
            step(t < time ? t / time : 1);
            if (t >= time)
            {
                target.SetActive(!hideAtEnd);
                yield break;
            }
            yield return null;
        }
    }

    private static Color Alpha(Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
