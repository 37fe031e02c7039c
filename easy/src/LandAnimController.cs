/*
 * Registers itself in StaticGameInfor and keeps a list of land animators. Every 3 seconds it plays
 * the stored clip of 5 or 6 randomly picked entries. Without a GameController it runs in any
 * state. Otherwise it runs only while playing with a non-empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LandAnimController : MonoBehaviour {
	private float TotalTime;
	
	private GameController GC;
	
	private List<AniMatorController> list;
	
	private int Index;
	
	//애니메이션 콜 갯수
	private int CallNum;
	//애니메이션 콜 플래그
	private bool CallAnimFlag;
	
	private float tempTime;
	private float DelayTime;
	// Use this for initialization
	void Awake(){
		StaticGameInfor.LC = gameObject.GetComponent<LandAnimController>();
		list = new List<AniMatorController>();
	}
	void Start () {
		GC = StaticGameInfor.GC;
		
		
		DelayTime = 3;
		// tempTime keeps the 3-second reset value, while DelayTime counts down.
		tempTime = DelayTime;
	}
	
	//지형 애니메이션 객체 삽입
	public void SetListAdd(AniMatorController LandAnimOBJ){
		list.Add(LandAnimOBJ);
	}
	
	public void ClearListAdd(){
		list.Clear();
	}

	// Update is called once per frame
	void Update () {
		//gc가 널일 경우
		if(GC == null){
			if(CallAnimFlag && list.Count > 0){
				// The integer Range excludes its maximum, giving 5 or 6. The same entry can be
				// picked more than once.
				CallNum = Random.Range(5, 7);
					for(int i = 0; i < CallNum; i++){
						Index = Random.Range(0, list.Count);
						list[Index].AnimPlay();
					}
				CallAnimFlag = false;
			}else{
				// The countdown must drop below zero to set the flag, and the burst then plays on
				// the following frame.
				if(DelayTime < 0){
					CallAnimFlag = true;
					DelayTime = tempTime;
				}else{
					DelayTime -= Time.deltaTime;
				}
			}
		}else if(list.Count > 0 && GC.GS == GameState.GamePlaying){
			if(CallAnimFlag){
				CallNum = Random.Range(5, 7);
					for(int i = 0; i < CallNum; i++){
						Index = Random.Range(0, list.Count);
						list[Index].AnimPlay();
					}
				CallAnimFlag = false;
			}else{
				if(DelayTime < 0){
					CallAnimFlag = true;
					DelayTime = tempTime;
				}else{
					DelayTime -= Time.deltaTime;
				}
			}
		}
	}
}
