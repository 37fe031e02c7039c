/*
 * Drives a tk2dSpriteAnimator on a tile. It picks the clip library for a theme, plays a stored or
 * named clip, and reacts to animation events and clip completion by clip name. Event frames take,
 * show or hide an effect object held in temp. Completion of certain clips lowers the tile by
 * Addpos, retags the parent or deactivates it. SetAnimator or SetAnimator2 must run before any
 * play, stop or library call, since TileAnim is only assigned there.
 */
using UnityEngine;

public class AniMatorController : MonoBehaviour {
	//이펙트용 임시 게임오브젝
	private GameObject temp;
	
	//이팩트 초기화 필요한 이펙트 구분 및 타일맥니저 레퍼
	private TileController TC;
	
	public GameObject parent;
	//타일 애니메이션 적용
	tk2dSpriteAnimator TileAnim;
	//애니메이션 배열
	public tk2dSpriteAnimation[] AnimArr;
	
	private string ClipName;
	
	private Vector3 Addpos;
	
	// Use this for initialization
	void Start () {
		TC = StaticGameInfor.TC;
		// Addpos is a 0.001 rise on y, applied or removed by AddPos.
		Addpos = new Vector3(0,0.001f,0);
	}
	
	/// <summary>
	/// Animation-event callback, where i is the frame of the event. Rotation and RMW clips go to
	/// TileEffect, Spray and Charge clips go to TrapEffect with their name, and GetItem retags the
	/// parent. Any other clip name is ignored.
	/// </summary>
	void SetEffect(tk2dSpriteAnimator sprite,  tk2dSpriteAnimationClip clip, int i){
		switch(clip.name){
		case "GreenRotation" : TileEffect(i); break;
		case "GreenRRotation" : TileEffect(i); break;
		case "GetItem" : parent.tag = "GetItem"; break;
		case "RMWRU": TileEffect(i); break;
		case "RMWRL": TileEffect(i); break;
		case "RMWRD": TileEffect(i); break;
		case "RMWLU": TileEffect(i); break;
		case "RMWLR": TileEffect(i); break;
		case "RMWLD": TileEffect(i); break;
		case "RMWUR": TileEffect(i); break;
		case "RMWUL": TileEffect(i); break;
		case "RMWUD": TileEffect(i); break;
		case "RMWDU": TileEffect(i); break;
		case "RMWDR": TileEffect(i); break;
		case "RMWDL": TileEffect(i); break;
		case "SprayR": TrapEffect(clip.name, i); break;
		case "SprayL": TrapEffect(clip.name, i); break;
		case "SprayD": TrapEffect(clip.name, i); break;
		case "SprayU": TrapEffect(clip.name, i); break;
		case "ChargeR": TrapEffect(clip.name, i); break;
		case "ChargeL": TrapEffect(clip.name, i); break;
		case "ChargeD": TrapEffect(clip.name, i); break;
		case "ChargeU": TrapEffect(clip.name, i); break;
		default: break;
		}
	}
	//공용 타일 이펙트
	void TileEffect(int i){
		switch(i){
		case 0://처음 이벤트
			// Frame 3 overwrites temp with a second effect, so the end event at frame 9 hides only
			// the object taken last.
			temp = TC.SetMWREffectPos(gameObject.transform.position);
			temp.SetActive(true);
			break;
		case 3://두번째 이벤트
			temp = TC.SetTREffectPos(gameObject.transform.position);
			temp.SetActive(true);
			break;
		case 9://끝나는 이벤트
			if(temp != null){
				temp.SetActive(false);
			}
			break;
		default: break;
		}
	}
	
	/// <summary>
	/// Trap clips use the object given through SetOBJ: it is hidden at frame 0 and shown at frame
	/// 8. temp must be non-null by then.
	/// </summary>
	void TrapEffect(string clip, int i){
		switch(i){
		case 0://처음 이벤트
			temp.SetActive(false);
			break;
		case 8://두번째 이벤트
			temp.SetActive(true);
			break;
		case 11://끝나는 이벤트
			// Restarting at frame 8 when frame 11 fires makes frames 8 to 11 repeat until the clip
			// is stopped.
			TileAnim.PlayFromFrame(clip, 8);
			break;
		default: break;
		}
	}
	
	public void SetTheme1Anim(int theme){
		// theme indexes AnimArr directly, so it must be below the array length.
		TileAnim.Library = AnimArr[theme];
	}
	
	//타일 애니메이터 컴포넌트 추가
	public void SetAnimator(){
		// Adds the component by name and then fetches it; SetAnimator2 only fetches an animator
		// already on the object.
		gameObject.AddComponent("tk2dSpriteAnimator");
		TileAnim = gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	public void SetAnimator2(){
		TileAnim = gameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	public void SetClipName(string _ClipName){
		ClipName = _ClipName;
	}
	
	public string GetClipName(){
		return ClipName;
	}
	//미리 정해겨 있는 애니메이션 플레이
	public void AnimPlay(){
		// The callbacks are assigned rather than added, so each play leaves exactly SetEffect and
		// SetStateCheck attached.
		TileAnim.Play(ClipName);
		TileAnim.AnimationEventTriggered = SetEffect;
		TileAnim.AnimationCompleted = SetStateCheck;
	}
	//정해진 애니메이션 플레이
	public void AnimPlay(string _ClipName){
		TileAnim.Play(_ClipName);
		TileAnim.AnimationEventTriggered = SetEffect;
		TileAnim.AnimationCompleted = SetStateCheck;
	}
	//애니메이션 끊기
	public void AnimFilpStop(){
		TileAnim.Stop();
		// Stopping also runs the end-event branch, which hides the current tile effect.
		TileEffect(9);
	}
	
	public void AnimStop(){
		TileAnim.Stop();
	}
	
	//이펙트 표시를 위해서 임시 게임오브젝에 객체 삽입
	public void SetOBJ(GameObject obj){
		temp = obj;
	}
	
	/// <summary>
	/// Completion callback: rotation and boss clips undo an earlier AddPos(true), and BrokenAnim
	/// deactivates the whole parent.
	/// </summary>
	void SetStateCheck(tk2dSpriteAnimator sprite,  tk2dSpriteAnimationClip clip){
		switch(clip.name){
		case "GreenRotation" : AddPos(false); break;
		case "GreenRRotation" : AddPos(false); break;
		case "BossTileAnim" : AddPos(false); break;
		case "GetItem" : parent.tag = "GetItem"; break;
		case "BrokenAnim" : parent.SetActive(false); break;
		default: break;
		}
	}
	
	/// <summary>
	/// true raises the tile by 0.001 on y and false lowers it by the same amount, so calls must
	/// pair up for the tile to return to its starting height.
	/// </summary>
	public void AddPos(bool flag){
		if(flag){
			gameObject.transform.localPosition += Addpos;
		}else{
			gameObject.transform.localPosition -= Addpos;
		}
	}
}
