/*
 * Scales the object to zero on Awake and on disable, and on each enable tweens it to full size
 * over 0.2s with BounceIn after a 0.2s delay.
 */
using UnityEngine;

public class OkPopUpAnimation : MonoBehaviour {
	float duration = 0.2f;
	float startDelay = 0.2f;

	Vector3 scaleTo = new Vector3(1f,1f,1f);
	
	void Awake(){
		setDisable();
	}
	
	void OnEnable(){
		open();
	}

	void OnDisable(){
		close();
	}

	void open(){
		init();
	}

	void init(){
		TweenScale Item = TweenScale.Begin(gameObject, duration, scaleTo);
		Item.duration = duration;
		Item.delay = startDelay;
		Item.method = UITweener.Method.BounceIn;
	}

	public void close(){
		setDisable();
	}

	void setDisable(){
		gameObject.transform.localScale = new Vector3(0,0,0);
	}
}
