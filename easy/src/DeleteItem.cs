/*
 * Counts down a dropped item's lifetime set by SetTime, plays ClipName as a warning once two
 * seconds or less remain, then destroys the object when the time reaches zero.
 */
using UnityEngine;


public class DeleteItem : MonoBehaviour {

    private float time;

    public string ClipName;

    public AniMatorController AC;

    private bool AnimFlag;

    public void SetTime(float t)
    {
        time = t;
    }

	public void AnimPlay() {
		gameObject.SetActive(false);
	}

    void Start()
    {
		AC.SetAnimator2();
    }
    void Update()
    {
        if (time <= 0.0f)
        {
            Destroy(gameObject);
        }
        else if (time <= 2.0f && !AnimFlag)
        {
            AnimFlag = true;
            AC.AnimPlay(ClipName);
        }
        time -= Time.deltaTime;
    }
}
