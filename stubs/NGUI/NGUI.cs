// Stand-in for NGUI (the UI library): widgets hold their values, tweens run over simulated time.
// Nothing is drawn; the host's `show` lists the active labels.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public float alpha = 1f;
}

public class UIWidget : UIRect
{
    public int depth;
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>
/// Empty here; NGUI's atlas holds sprite data and the material they are drawn with.
/// </summary>
public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string value
    {
        get { return label == null ? "" : label.text; }
        set { if (label != null) label.text = value; }
    }
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

/// <summary>
/// Empty in this stub; NGUI's scroll view moves its panel's contents as it is dragged.
/// </summary>
public class UIScrollView : MonoBehaviour { }

/// <summary>Counts the plays; the banner's tween has nothing to move here.</summary>
public class UIPlayTween : MonoBehaviour
{
    public int plays;
    public void Play(bool forward) { plays++; }
}

/// <summary>
/// Only holds the rate here; NGUI's component also changes the sprite name frame by frame.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public Method method;
    public float duration = 1f;
    public float delay;
    float elapsed;

    protected abstract void Sample(float factor);

    void OnEnable() { elapsed = 0f; }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
        if (elapsed < delay) return;
        Sample(t);
        if (t >= 1f) enabled = false;
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.delay = 0f;
        tween.elapsed = 0f;
        tween.enabled = true;
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        if (duration <= 0f) { t.Sample(1f); t.enabled = false; }
        return t;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void Sample(float f)
    {
        UIRect r = GetComponent<UIRect>();
        if (r != null) r.alpha = Mathf.Lerp(from, to, f);
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        UIRect r = go.GetComponent<UIRect>();
        t.from = r != null ? r.alpha : 1f;
        t.to = alpha;
        if (duration <= 0f) { t.Sample(1f); t.enabled = false; }
        return t;
    }
}

public static class NGUITools
{
    /// <summary>The camera whose culling mask holds the layer.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        foreach (Camera c in Object.FindObjectsOfType<Camera>())
            if ((c.cullingMask & (1 << layer)) != 0) return c;
        return null;
    }
}
