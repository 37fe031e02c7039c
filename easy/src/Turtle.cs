using UnityEngine;

/// <summary>
/// Same path rules as Tachi but only walk and pause phases, and it faces its direction of travel.
/// </summary>
public class Turtle : MonoBehaviour {
	//타치 속도 및 타치 길 배열
	public TurtleState TS;
	
	//TC 스크립트
	TileController TC;
	
	GameController GC;
	
	//타치 멈추고 가는 딜레이 타임
	private float Delay;
	public float WarkingTime;
	public float HoldTime;
	
	public float WalkSpeed;
	
	private float DownSpeed;
	
	//타치 길 경로
	public GameObject[] Load;
	private Vector3[] loadpos;
	
	private int LoadIndex;
	
	private bool BackFlag;
	
	//스턴 걸렸을 경우 멈추기
	private bool StunFlag; 
	
	public GameObject StunEffect;
	public GameObject StuningEffect;
	
	//TC GC 스크립트 읽어오는 함수
	void SetScript(){
		TC = StaticGameInfor.TC;
		GC = StaticGameInfor.GC;
	}

	//타치 초기값 세팅 함수
	public void SetStart(Vector3[] load, string ts, float WT, float HT, float WS){
		SetScript();
		
		loadpos = load;
		
		SetState(ts);
		
		Delay = 0;
		DownSpeed = 1;
		
		WarkingTime = WT;
		HoldTime = HT;
		
		WalkSpeed = WS;
	}
	
	//타치 다시 설정해주는 함수
	public void ReSet(Vector3[] load, string ts, float WT, float HT, float WS){
		SetScript();
		
		SetState(ts);
		
		SetState(ts);
		
		Delay = 0;
		DownSpeed = 1;
		
		WarkingTime = WT;
		HoldTime = HT;
		
		WalkSpeed = WS;
		
		loadpos = load;
		LoadIndex = 0;
		
		Load = new GameObject[load.Length];
		
		for(int i = 0; i < load.Length; i++){
			int n = (int)(load[i].x + 6);
			int m = (int)(load[i].z + 6);
		
			//타일 여부 매핑
			Load[i] = TC.tiles[n].tile[m];
		}
	}
	
	void SetState(string ts){
		switch(ts){
		case "Forward": TS = TurtleState.Forward; break;
		case "Reverse": TS = TurtleState.Reverse; break;
		default: break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//GC가 null이 아니고 스턴 상태가 아니고 게임플레잉상태 일 경우 타치 움직이기 호출
		if(GC != null && !StunFlag && GC.GetGamePlaying()){
			WalkingTime();
		}
	}
	
	/// <summary>
	/// Moves only while Delay is within WarkingTime, then stands for HoldTime. Delay grows in both
	/// branches.
	/// </summary>
	void WalkingTime(){
		if(Delay > WarkingTime){
			if(Delay > WarkingTime + HoldTime){
				//Delay 초기화
				Delay = 0;
			}
			Delay += Time.deltaTime;
		}else{
			TurtleMove(SetDownSpeed(WalkSpeed));
			Delay += Time.deltaTime;
		}
	}
	
	//거북이 길 이동 함수
	void TurtleMove(float Speed){
		switch(TS){
		case TurtleState.Forward : //정방향 일 경우
			//마지막 까지 움직이고 나서는 처음으로
			if(transform.localPosition != loadpos[LoadIndex]){
				Move(loadpos[LoadIndex],Speed);
			}else{
				if(LoadIndex < loadpos.Length-1){
					LoadIndex++;
				}else{
					LoadIndex = 0;
				}
			}
			break;
		case TurtleState.Reverse: //역방향일 경우
			if(transform.localPosition != loadpos[LoadIndex]){
				Move(loadpos[LoadIndex],Speed);
			}else{
				if(LoadIndex == loadpos.Length-1){
					BackFlag = true;
				}else if (LoadIndex == 0){
					BackFlag = false;
				}
				
				if(BackFlag == true){
					LoadIndex--;
				}else{
					LoadIndex++;
				}
			}
			break;
		default: break;
		}
	}
	
	void Move(Vector3 load, float Speed){
		// Uses world position for facing but local position for movement, so both frames must
		// match for the facing to be right.
		transform.rotation = Quaternion.LookRotation((load - transform.position).normalized);
		transform.localPosition = Vector3.MoveTowards(transform.localPosition,load, Speed * Time.deltaTime);
	}
	
	//타치 방향 입력
	public void SetMapRotation(){
		//사다리를 오르 내릴때 방향 바꾸지 않기 위해서
		transform.rotation = Quaternion.LookRotation(Vector3.forward);
	}
	
	float SetDownSpeed(float Speed){
		// Speed is scaled by 0.01, so WalkSpeed is in hundredths: 50 at full speed moves 0.5 units
		// per second.
		Speed = (Speed * DownSpeed) * 0.01f;
		return Speed;
	}
	
	public void SetDownSpeed(bool flag){
		if(flag){
			if(DownSpeed == 1){
				DownSpeed = 0.5f;
			}else if(DownSpeed == 0.5f){
				DownSpeed = 0.3f;
			}
		}else{
			DownSpeed = 1;
		}
	}
	
	//동티 껌에 달라 붙었을 경우 스탑
	public void SetStun(bool flag){
		StunFlag = flag;
		StunEffect.SetActive(flag);
		StuningEffect.SetActive(flag);
	}
}
