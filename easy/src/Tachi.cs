using UnityEngine;

/// <summary>
/// Enemy that follows a fixed list of path points, cycling walk, pause and run phases measured by
/// one timer.
/// </summary>
public class Tachi : MonoBehaviour {
	//타치 속도 및 타치 길 배열
	public TachiState TS;
	
	//TC 스크립트
	TileController TC;
	
	GameController GC;
	
	//타치 애니메이션 상태컨트롤
	private TachiAnimState TAS;
	private string TASFlag;
	
	//타치 멈추고 가는 딜레이 타임
	private float Delay;
	public float WarkingTime;
	public float HoldTime;
	public float RunTime;
	public float WalkSpeed;
	public float RunSpeed;
	
	private float DownSpeed;
	
	//타치 길 경로
	public GameObject[] Load;
	private Vector3[] loadpos;
	
	private int LoadIndex;
	
	private bool BackFlag;
	
	//스턴 걸렸을 경우 멈추기
	private bool StunFlag; 
	
	public GameObject RunEffect;
	
	public GameObject StunEffect;
	public GameObject StuningEffect;
	//타치 이미지 교체
	public tk2dSpriteAnimator TileAnim;
	public tk2dSprite Child;
	
	string texture;
	
	//TC GC 스크립트 읽어오는 함수
	void SetScript(){
		TC = StaticGameInfor.TC;
		GC = StaticGameInfor.GC;
	}
	
	//타치 초기값 세팅 함수
	public void SetStart(bool flag, Vector3[] load, string ts, float WT, float HT, float RT, float WS, float RS){
		SetScript();
		
		SetState(ts);
		
		if(flag){
			texture = "Dotori";
		}else{
			texture = "Todori";
		}
		
		Child.SetSprite(texture + "_Front_0");
		
		SetStartTime(WT, HT, RT);
		SetStartSpeed(WS, RS);
		
		loadpos = load;
	}
	
	void SetStartTime(float WT, float HT, float RT){
		WarkingTime = WT;
		HoldTime = HT;
		RunTime = RT;
	}
	
	void SetStartSpeed(float WS, float RS){
		WalkSpeed = WS;
		RunSpeed = RS;
		
		SetStartDefolt();
	}
	
	void SetStartDefolt(){
		Delay = 0;
		DownSpeed = 1;
	}
	
	void SetState(string ts){
		switch(ts){
		case "Forward": TS = TachiState.Forward; break;
		case "Reverse": TS = TachiState.Reverse; break;
		default: break;
		}
	}
	
	//타치 다시 설정해주는 함수
	public void ReSet(Vector3[] load, string ts, float WT, float HT, float RT, float WS, float RS){
		SetScript();
		
		SetState(ts);

		SetStartTime(WT, HT, RT);
		SetStartSpeed(WS, RS);
		
		loadpos = load;
		LoadIndex = 0;
		
		Load = new GameObject[load.Length];
		
		for(int i = 0; i < load.Length; i++){
			int n = (int)(load[i].x + 6);
			int m = (int)(load[i].z + 6);
		
			//타일 여부 매핑
			Load[i] = TC.GetTile(n,m);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//GC가 null이 아니고 스턴 상태가 아니고 게임플레잉상태 일 경우 타치 움직이기 호출
		if(GC != null && GC.GS == GameState.GamePlaying && !StunFlag){
			WalkingTime();
		}
		
		SetAnim();
		
	}
	
	void LateUpdate() {
		
	}
	
	/// <summary>
	/// Phases by Delay: up to WarkingTime walk, then HoldTime standing, then RunTime running, then
	/// reset to 0. With 2, 1 and 3 the cycle is 6 seconds long.
	/// </summary>
	void WalkingTime(){
		float Speed;
		if(Delay > WarkingTime){
			if(Delay > WarkingTime + HoldTime){
				//타치 스피드 바꾸고 
				Speed = RunSpeed;

				if(Delay > WarkingTime + HoldTime + RunTime){
					//Delay 초기화
					Delay = 0;
					SetRunEffect(false);
				}
			}else {
				// The run effect is switched on in the last half second of the pause, so it shows
				// before running starts; it goes off when the cycle starts again.
				if(Delay > WarkingTime + HoldTime - 0.5f){
					SetRunEffect(true);
				}
				Speed = 0;
			}
		}else{
			Speed = WalkSpeed;
		}
		//타치 딜레이 타임 증가
		Delay += Time.smoothDeltaTime;
		// Movement runs even at speed 0 so Move can set the wait animation.
		TachiMove(SetDownSpeed(Speed));
	}
	
	//타치 길 이동 함수
	void TachiMove(float Speed){
		switch(TS){
		case TachiState.Forward : //정방향 일 경우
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
		case TachiState.Reverse: //역방향일 경우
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
		transform.localPosition = Vector3.MoveTowards(transform.localPosition,load, Speed * Time.deltaTime);
		
		if(transform.localPosition.x > load.x){
			TAS = TachiAnimState.Left;
		}else if(transform.localPosition.x < load.x){
			TAS = TachiAnimState.Right;
		}else if(transform.localPosition.x == load.x){
			if(transform.localPosition.z < load.z){
				TAS = TachiAnimState.Up;
			}else if(transform.localPosition.z > load.z){
				TAS = TachiAnimState.Down;
			}
		}
		
		// Zero speed overrides any direction, so a slowed step during walking still animates as
		// walking.
		if(Speed == 0){
			TAS = TachiAnimState.Wiat;
		}
	}
	
	//타치 애니메이션 상태 컨트롤 함수
	void SetAnim(){
		switch(TAS){
		case TachiAnimState.Wiat:
			if(TASFlag != "Wiat"){
				SetAnim(texture + "_Wait");
			}
			break;
		case TachiAnimState.Right:
			if(TASFlag != "Right"){
				SetAnim(texture + "_Right");
			}
			break;
		case TachiAnimState.Left:
			if(TASFlag != "Left"){
				SetAnim(texture + "_Left");
			}
			break;
		case TachiAnimState.Up:
			if(TASFlag != "Up"){
				SetAnim(texture + "_Back");
			}
			break;
		case TachiAnimState.Down:
			if(TASFlag != "Down"){
				SetAnim(texture + "_Front");
			}
			break;
		default: break;
		}
		
		TASFlag = TAS.ToString();
		TAS = TachiAnimState.None;
	}
	
	//타치 애니메이션 교체 함수
	void SetAnim(string tag){
		TileAnim.Play(tag);
	}
	
	void SetRunEffect(bool flag){
		RunEffect.SetActive(flag);
	}
	
	//타치 방향 입력
	public void SetMapRotation(){
		//사다리를 오르 내릴때 방향 바꾸지 않기 위해서
		transform.rotation = Quaternion.LookRotation(Vector3.forward);
	}
	
	float SetDownSpeed(float Speed){
		Speed *= DownSpeed;
		return Speed;
	}
	
	/// <summary>
	/// Each slow call steps 1, 0.5, 0.3 and stops at 0.3; false restores full speed.
	/// </summary>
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
		if(StunFlag){
			TAS = TachiAnimState.Wiat;
		}
	}
}
