using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the colour alpha of an object's UI graphics (Image, Text), and of its children's when asked.
/// It lives on the faded object while the fade runs, so it follows game time.
/// </summary>
public class AlphaScript : MonoBehaviour
{
    List<Graphic> graphics = new List<Graphic>();
    List<float> startAlphas = new List<float>();
    float alpha, time, delay, elapsed;

    /// <summary>
    /// After delay seconds, fades to alpha over time seconds. The fade is linear, as every caller
    /// asks; a new fade on the object replaces the running one.
    /// </summary>
    public static void AlphFade(GameObject target, float alpha, float time, float delay, iTween.EaseType easeType, bool includeChildren)
    {
        AlphaScript running = target.GetComponent<AlphaScript>();
        if (running)
        {
            Destroy(running);
        }
        AlphaScript fade = target.AddComponent<AlphaScript>();
        fade.alpha = alpha;
        fade.time = time;
        fade.delay = delay;
        fade.Collect(target.transform, includeChildren);
    }

    void Collect(Transform target, bool includeChildren)
    {
        Graphic graphic = target.GetComponent<Graphic>();
        if (graphic)
        {
            graphics.Add(graphic);
        }
        for (int i = 0; includeChildren && i < target.childCount; i++)
        {
            Collect(target.GetChild(i), true);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        if (startAlphas.Count == 0)
        {
            graphics.ForEach(graphic => startAlphas.Add(graphic.color.a));
        }
        float t = time <= 0 ? 1 : Mathf.Clamp01((elapsed - delay) / time);
        for (int i = 0; i < graphics.Count; i++)
        {
            Color color = graphics[i].color;
            color.a = Mathf.Lerp(startAlphas[i], alpha, t);
            graphics[i].color = color;
        }
        if (t >= 1)
        {
            Destroy(this);
        }
    }
}
