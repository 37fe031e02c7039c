using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Ladder tile that turns the character left, right or down and, at the arrival tile, pays the
/// reward and resets the run.
/// </summary>
public class LadderType : MonoBehaviour
{
    public LDType LD;
    public Transform Right;
    public Transform Left;
    public Transform Arrival;
    private CharacterMove CRM;
    private Vector3 DP = Vector3.zero;
	private PopUpOnOff Popup;
	private LadderController LC;
	private CameraMove CameraM;
	private WorldMapController WMC;
	private UpDateUser UC;
	int NumBer;
    private static Dictionary<string, int> ka;

	void Awake()
	{
		// Set in Awake so a tile starts empty before SetStart assigns a mode.
		LD = LDType.EMPTY;
	}
    // Use this for initialization
    void Start()
    {
       
		DP = Vector3.zero;
        // The shared references come from StaticUIInfor and must be filled before this Start runs.
        CRM = StaticUIInfor.CRM;
        Popup = StaticUIInfor.UI;
        LC = StaticUIInfor.LC;
        WMC = StaticUIInfor.WMC;
        CameraM = StaticUIInfor.CM;
		UC=StaticUIInfor.UC;
    }

    /// <summary>
    /// The child colliders must exist by these names, or the SetActive calls that follow throw.
    /// </summary>
    public void SetStart(string mode)
    {
        ///여기에서 오른쪽에 오른쪽 왼쪽 왼쪽을 셋해준다.
        Right = transform.FindChild("RightCollider");
        Left = transform.FindChild("LeftCollider");
        Arrival = transform.FindChild("ArrivalCollider");
        Arrival.gameObject.SetActive(false);

        SetMode(mode);
        //위에서 이동해준것을 한번 체크해준다 
        LadderTypeCheck();
    }
   /// <summary>
   /// //여기에서 이제 스프라이드 모드를 세팅해준다
   /// </summary>
   /// <param name="mode"></param>
    private void SetMode(string mode)
    {
        switch (mode) 
	    {
		    case "NONE":
            LD = LDType.NONE;
			    break;
		    case "LEFT":
            LD = LDType.LEFT;
			    break;
		    // "RIGTH" is spelled the same as the enum member; mode strings from the stage file
		    // have to match it exactly.
		    case "RIGTH":
            LD = LDType.RIGTH;
			    break;
	        case "DOWN":
            LD = LDType.DOWN; 
			    break;
            case "EMPTY":
                LD = LDType.EMPTY; 
                break;
            case "ARRIVAL":
                LD = LDType.ARRIVAL;
                break;
            // An unknown mode leaves the current type unchanged.
            default:
			    break;
	    }
    }
    /// <summary>
    /// 이렇게 하는 이유는  모드를 변경해주는 이유는 보상이나 이런 내가 원하는 이미지로 변경해주기 위해 넣어준다.
    /// </summary>
    public void LadderTypeCheck()
    {
        switch (LD) 
	    {
            case LDType.NONE:
                break;
            case LDType.LEFT:
                Right.gameObject.SetActive(false);
                Left.gameObject.SetActive(true);
                break;
            case LDType.RIGTH:
                Right.gameObject.SetActive(true);
                Left.gameObject.SetActive(false);
                break;
	        case LDType.DOWN:
                SetObjectFalse();
                break;
            case LDType.EMPTY:
                SetObjectFalse();
                break;
            case LDType.ARRIVAL://ARRIVAL는 도착지점이다.
                SetObjectFalse();
                // The tag changes so this tile can be found as the arrival; the Arrival collider
                // is only turned on here.
                this.gameObject.tag = "ArrivalLadderTIle";
                Arrival.gameObject.SetActive(true);
                break;
	        default:
                break;
	    }
    }
    /// <summary>
    /// 타일의 모양을 벗길해준다.
    /// </summary>
	public void SetObjectFalse()//빈 타일만들어줄때 쓰는 내용이다
    {
        Right.gameObject.SetActive(false);
        Left.gameObject.SetActive(false);
    }
    /// <summary>
    /// 오른쪽으로 이동한다.
    /// </summary>
    public void RightMove()
    {
        DP = Vector3.right;
        CRM.Move(DP);
    }
    /// <summary>
    /// 왼쪽으로 이동한다.
    /// </summary>
    public void LeftMove()
    {
        DP = Vector3.left;
        CRM.Move(DP);
    }
    /// <summary>
    /// 아래쪽으로 이동한다
    /// </summary>
    public void DownMove()
    {
        // Vector3.back is negative z, which is the downward direction on this board.
        DP = Vector3.back;
        CRM.Move(DP);
    }
    /// <summary>
    /// 도착했을때 쿠틴을 실행해준다.
    /// </summary>
    private void EndMove()
    {
        StartCoroutine(ArrivalCorutine());
    }

    /// <summary>
    /// 보상을 지급한다.
    /// </summary>
    /// <param name="num">보상의 값을 수치값으로 바꾼다</param>
    public void SetIndemnification(int num)
    {
        int NUM = 0;
        // Values 0 to 3 map to a popup key and a life amount; any other value shows no popup and
        // passes 0.
        switch (num)
        {
            case 0:
				Popup.OnOKPopup("Life10");
                NUM = 2;//10분증가
                break;
            case 1:
				Popup.OnOKPopup("Life20");
                NUM = 5;//20분 증가 
                break;
            case 2:
				Popup.OnOKPopup("Life30");
                NUM = 10;//30분증가
                break;
            case 3:
				Popup.OnOKPopup("Empty");
                NUM = 0;//보상이없다. 
                break;
        }
        LC.SetIndemnificationLife(NUM);
    }
    /// <summary>
    /// 보상 번호를 변경해준다
    /// </summary>
    /// <param name="num"></param>
    public void SetIndemnificationNum(int num)
    {
        NumBer = num;
    }
    /// <summary>
    /// 이 번호를 클릭하는 순간 넘버를 출력하게 된다.
    /// </summary>
    /// <returns></returns>
    public int GetNumBer()
    {
        return NumBer;
    }

    /// <summary>
    /// 도착했을때 보상을 넘겨주는기능을 넣는다.
    /// </summary>
	IEnumerator ArrivalCorutine()//도착을 했을경우 실행해줄 기능
    {
        DP = Vector3.zero;
        CRM.Move(DP);
       // Waits 1.5 seconds after stopping the character before the reward popup shows.
       yield return new WaitForSeconds(1.5f);
       SetIndemnification(GetNumBer());
	  // The ladder flag is cleared before saving so the saved user no longer counts as in the
	  // ladder game.
	  UC.SetLadderflag(false);
	  WMC.SaveUser();
	   ///캐릭터의 위치를 처음으로 돌려준다---------------------
	   CRM.transform.position=new Vector3(-20,0,0);
      
      CameraM.SetCamera(false);
    }
}
