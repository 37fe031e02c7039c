using UnityEngine;

public class PopUpAnimation : MonoBehaviour
{
    /// <summary>
    /// Length in seconds of the fade-in started on each enable.
    /// </summary>
    private float duration = 0.2f;

    private void Awake()
    {
        setDisable();
    }

    /// <summary>
    /// Runs every time the object becomes active, so re-showing the pop-up replays the fade.
    /// </summary>
    void OnEnable()
    {
        open();
    }

    void OnDisable()
    {
        close();
    }

    private void open()
    {
        init();
    }

    private void init()
    {
        TweenAlpha tweenAlpha = TweenAlpha.Begin(gameObject, duration, 1.0f);
        // Assigned after Begin so the fade starts at half opacity instead of the current alpha.
        tweenAlpha.from = 0.5f;
    }

    public void close()
    {
        setDisable();
    }

    private void setDisable()
    {

    }
}
