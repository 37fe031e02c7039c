using UnityEngine;
using System.Collections;

/// <summary>
/// Pop up on off.
/// 팝업 온 오프.
/// </summary>
public class PopUpOnOff : MonoBehaviour
{
	/// <summary>
	/// The WMC.
	/// </summary>
	private WorldMapController WMC;
	
	/// <summary>
	/// The GC.
	/// </summary>
	private GameController GC;
	
	/// <summary>
	/// The MSC.
	/// </summary>
	private MissionController MSC;

	/// <summary>
	/// The ADC.
	/// </summary>
	private AdviceController ADC;

	/// <summary>
	/// The LB.
	/// </summary>
	private LablePrint LB;

	/// <summary>
	/// The LC.
	/// </summary>
	private LadderController LC;

	/// <summary>
	/// The WCC.
	/// </summary>
	private CameraController WCC;

	/// <summary>
	/// Name of the scene.
	/// </summary>
	private string SceneName;

	/// <summary>
	/// The threemission.
	/// </summary>
	private string Threemission;
	
	/// <summary>
	/// The yesmission.
	/// </summary>
	private string Yesmission;
	
	/// <summary>
	/// The okmission.
	/// </summary>
	private string OKmission;

	/// <summary>
	/// The chapter popup.
	/// </summary>
	public GameObject ChapterPopup;

	/// <summary>
	/// The game start popup.
	/// </summary>
	public GameObject GameStartPopup;

	/// <summary>
	/// The environment popup.
	/// </summary>
	public GameObject EnvironmentPopUp;

	/// <summary>
	/// The tutorial popup.
	/// </summary>
	public GameObject TutorialPopUp;

	/// <summary>
	/// The mission popup.
	/// </summary>
	public GameObject MissionPopUp;

	/// <summary>
	/// The shop popup.
	/// </summary>
	public GameObject ShopPopUp;

	/// <summary>
	/// The al bum popup.
	/// </summary>
	public GameObject AlBumPopUp;

	/// <summary>
	/// The al bum see pup up.
	/// </summary>
	public GameObject AlBumSeePupUp;

	/// <summary>
	/// The advice popup.
	/// </summary>
	public GameObject AdvicePopUp;

	/// <summary>
	/// The credit tap.
	/// </summary>
	public GameObject CreditTap;

	/// <summary>
	/// The coupon tap.
	/// </summary>
	public GameObject CouponTap;

	/// <summary>
	/// The environment tap.
	/// </summary>
	public GameObject EnvironmentTap;

	/// <summary>
	/// The indemnification popup.
	/// </summary>
	public GameObject IndemnificationPopUp;

	/// <summary>
	/// The ladder map.
	/// </summary>
	public GameObject LadderMap;

	/// <summary>
	/// The chater icon.
	/// </summary>
	public GameObject ChaterIcon;

	/// <summary>
	/// The world map UI.
	/// </summary>
	public GameObject WorldMapUI;

	/// <summary>
	/// The clear popup.
	/// </summary>
	public GameObject ClearPopup;

	/// <summary>
	/// The fail popup.
	/// </summary>
	public GameObject FailPopup;

	/// <summary>
	/// The boss popup.
	/// </summary>
	public GameObject BossPopup;

	/// <summary>
	/// The three button popup.
	/// </summary>
	public GameObject ThreeButtonPopup;

	/// <summary>
	/// The yes no popup.
	/// </summary>
	public GameObject YesNoPopup;

	/// <summary>
	/// The O kp opup.
	/// </summary>
	public GameObject OKPopup;

	/// <summary>
	/// The notice popup.
	/// </summary>
	public GameObject NoticePopup;

	/// <summary>
	/// The loading.
	/// </summary>
	public GameObject Loading;

	/// <summary>
	/// The star texture.
	/// </summary>
	public UISprite[] StarTexture;

	/// <summary>
	/// The CC.
	/// </summary>
	public CharacterController CC;

	/// <summary>
	/// The TC.
	/// </summary>
	public CharacterController TCC;

	/// <summary>
	/// The IS.
	/// </summary>
	public ItemSlot IS;

	/// <summary>
	/// The player card.
	/// </summary>
	public UISprite PlayerCard;

	/// <summary>
	/// The boss card.
	/// </summary>
	public UISprite BossCard;

	/// <summary>
	/// The anim sprite.
	/// </summary>
	public UISprite[] AnimSprite;

	/// <summary>
	/// The win effect.
	/// </summary>
	public GameObject WinEffect;

	/// <summary>
	/// The lose effect.
	/// </summary>
	public GameObject LoseEffect;

	/// <summary>
	/// The notice.
	/// </summary>
	public UISprite Notice;

	/// <summary>
	/// Whether the multi pop up flag.
	/// </summary>
	private bool MultiPopUpFlag;

	/// <summary>
	/// The Tutorial System.
	/// </summary>
	public WMTutorial WMT;

	/// <summary>
	/// The popup count.
	/// </summary>
	private int PopupCount;

	/// <summary>
	/// Whether the secne pop up on flag.
	/// </summary>
	private bool SecnePopUpOnFlag;
	
	/// <summary>
	/// The only pop up on flag list.
	/// </summary>
	private bool[] OnlyPopUpOnFlag;

	/// <summary>
	/// The double pop up on flag list.
	/// </summary>
	private bool[] DoublePopUpOnFlag;

	/// <summary>
	/// Whether we need to show the gift pop up.
	/// </summary>
	private bool GiftPopUpFlag;

	/// <summary>
	/// The scroll.
	/// </summary>
	private UIScrollView[] scroll;

	/// <summary>
	/// Whether the game result pop up flag.
	/// </summary>
	private bool GameResultPopUpFlag;

	/// <summary>
	/// Whether the clear flag.
	/// </summary>
	private bool ClearFlag;

	/// <summary>
	/// The UI tween scale.
	/// </summary>
	public TweenScale[] UITweenScale;

	/// <summary>
	/// The TapJoy.
	/// </summary>
	public TJDisplayAd TJdiplayAD;

	/// <summary>
	/// Awakes the singleton.
	/// </summary>
	private void Awake ()
	{
		StaticUIInfor.UI = this.gameObject.GetComponent<PopUpOnOff>();
	}

	// Use this for initialization
	// 초기화 매서드.
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start ()
	{
		WMC = StaticUIInfor.WMC;
		LB = StaticUIInfor.LB;
		LC = StaticUIInfor.LC;
		WCC = StaticUIInfor.WCC;
		MSC = StaticUIInfor.MSC;
		ADC = StaticUIInfor.ADC;

		if (StaticGameInfor.GC != null)
		{
			GC = StaticGameInfor.GC;
		}

		// Slots in OnlyPopUpOnFlag: 0 settings, 1 yes/no alone, 2 OK alone, 3 chapter, 4 stage
		// start, 5 three-button alone, 6 indemnification, 7 game result, 8 missions, 9 shop, 11
		// album view, 12 advice, 13 notice, 14 coupon tab, 15 credit tab. DoublePopUpOnFlag holds
		// a dialog stacked over another popup: 0 yes/no, 1 OK, 2 three-button.
		OnlyPopUpOnFlag = new bool[16];
		DoublePopUpOnFlag = new bool[3];
	}
	
	/// <summary>
	/// Sets the popup count.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void SetPopupCount(bool flag)
	{
		if(flag)
		{
			// PopupCount is a plain counter. Every increment must be matched by exactly one
			// decrement. Most Off methods check activeInHierarchy first, so closing an already
			// hidden popup does not decrement again.
			PopupCount++;
		}
		else
		{
			PopupCount--;
		}
		
		if(WCC != null)
		{
			// The camera receives the new count after every change.
			WCC.SetWorldCameraCtrlFlag(PopupCount);
		}
	}
	
	/// <summary>
	/// Sets the secne pop up on flag.
	/// 세컨 팝업 온/오프 설정 매서드.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetSecnePopUpOnFlag(bool flag)
	{
		SecnePopUpOnFlag = flag;
	}

	/// <summary>
	/// Sets the gift pop up flag.
	/// 선물 온/오프 설정 매서드.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void SetGiftPopUpFlag (bool flag)
	{
		GiftPopUpFlag = flag;
	}
	
	/// <summary>
	/// Sets the only pop up on flag.
	/// </summary>
	/// <param name="i">The index.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void SetOnlyPopUpOnFlag(int i, bool flag)
	{
		OnlyPopUpOnFlag[i] = flag;
		// MultiPopUpFlag mirrors only the most recent slot write. After any popup closes it reads
		// false, even if another slot is still set.
		MultiPopUpFlag = flag;
	}
	
	/// <summary>
	/// Sets the double pop up on flag.
	/// </summary>
	/// <param name="i">The index.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	private void SetDoublePopUpOnFlag(int i, bool flag)
	{		
		DoublePopUpOnFlag[i] = flag;
	}
	
	/// <summary>
	/// Gets the pop up.
	/// 현재 켜져있는 팝업 반환하는 매서드.
	/// </summary>
	public void GetPopUp()
	{
		// Second Access.
		// 세컨 팝업 적용 on/off값에 적용되있는 조건문.
		if (SecnePopUpOnFlag)
		{
			// The back button closes the topmost dialog. Stacked dialogs are checked first, then
			// tabs, then single popups. If nothing is open, this branch asks to quit and the other
			// opens settings.
			if(DoublePopUpOnFlag[1])
			{
				SetOKButton();
			}
			else if(DoublePopUpOnFlag[0])
			{
				OffYesNoPopup();
			}
			else if(DoublePopUpOnFlag[2])
			{
				SetSecondButton();
			}
			else if(OnlyPopUpOnFlag[14])
			{
				OffCouponPopUp();
			}
			else if(OnlyPopUpOnFlag[15])
			{
				OffCreditPopUp();
			}
			else if (OnlyPopUpOnFlag[0])
			{
				OffEnvironmentPopUp();
			}
			else if(OnlyPopUpOnFlag[1])
			{
				OffYesNoPopup();
			}
			else if(OnlyPopUpOnFlag[2])
			{
				SetOKButton();
			}
			else if(OnlyPopUpOnFlag[3])
			{
				OffChapterPopUp(true);
			}
			else if (OnlyPopUpOnFlag[4])
			{
				OffGameStartPopUp();
			}
			else if (OnlyPopUpOnFlag[5])
			{
				SetSecondButton();
			}
			else if (OnlyPopUpOnFlag[6])
			{
				// While a gift popup is shown, the back button does nothing on the indemnification
				// screen.
				if (!GiftPopUpFlag)
				{
					OnEndIndemnification();
				}
			}
			else if(OnlyPopUpOnFlag[8])
			{
				OffMissionPopUp();
			}
			else if(OnlyPopUpOnFlag[9])
			{
				OffShopPopUp();
			}
			else if(OnlyPopUpOnFlag[10])
			{
				OffAlBumPopUp();
			}
			else if(OnlyPopUpOnFlag[11])
			{
				OffAlBumSeePopUp();
			}
			else if(OnlyPopUpOnFlag[12])
			{
				OffAdvicePopUp();
			}
			else if(OnlyPopUpOnFlag[13])
			{
				OffNoticePopup();
			}
			else
			{
				OnYesNoPopup("End");
			}

			
		}
		else
		{
			if(DoublePopUpOnFlag[1])
			{
				SetOKButton();
			}
			else if(DoublePopUpOnFlag[0])
			{
				OffYesNoPopup();
			}
			else if (OnlyPopUpOnFlag[0])
			{
				OffEnvironmentPopUp();
			}
			else if(OnlyPopUpOnFlag[1])
			{
				OffYesNoPopup();
			}
			else if(OnlyPopUpOnFlag[2])
			{
				SetOKButton();
			}
			else if(OnlyPopUpOnFlag[7])
			{
				OffGameResultPopup();
			}
			else if(OnlyPopUpOnFlag[13])
			{
				OffNoticePopup();
			}
			else
			{
				OnEnvironmentPopUp();
			}
		}
	}
	
	/// <summary>
	/// Sets the life.
	/// </summary>
	/// <param name="fish">Fish.</param>
	/// <param name="max">Max.</param>
	public void SetLife(int fish, int max)
	{
		LB.SetFoodLB(fish, max);
	}

	/// <summary>
	/// Sets the timer.
	/// </summary>
	/// <param name="time">Time.</param>
	public void SetTimer(string time)
	{
		LB.SetTimer(time);
	}

	/// <summary>
	/// Sets the timer.
	/// </summary>
	/// <param name="time">Time.</param>
	/// <param name="sec">Sec.</param>
	public void SetTimer(string time, float sec)
	{
		// Whole seconds, padded to two digits. Example: time "4:" and sec 7.6 give "04:07".
		LB.SetTimer("0" + time + ((int)sec).ToString("00"));
	}

	/// <summary>
	/// Ons the chapter pop up.
	/// </summary>
	private void OnChapterPopUp()
	{
		ChapterPopup.SetActive(true);
		SetPopupCount(true);
		SetOnlyPopUpOnFlag(3, true);
	}

	/// <summary>
	/// Ons the chapter pop up.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="star">Star.</param>
	public void OnChapterPopUp(string name, int star)
	{
		if(!MultiPopUpFlag)
		{
			ChapterPopup.SetActive(true);
			WMC.PuzzleChoiceErr();
			LB.SetChapterNameLB(name);
			LB.SetChapterStarCountLB(star);
			LB.SetChapterStageLB(string.Empty);
			LB.SetPercentLB();
			SetPopupCount(true);
			SetOnlyPopUpOnFlag(3, true);
		}
	}

	/// <summary>
	/// Offs the chapter pop up.
	/// </summary>
	public void OffChapterPopUp(bool flag)
	{
		// The chapter popup cannot close while a boss-clear or stage-clear sequence is running on
		// the world map.
		if (ChapterPopup.activeInHierarchy && !WMC.GetBossClaer() && !WMC.GetStageClear())
		{
			// Static info is only written back when the chapter popup is the only popup open.
			if (PopupCount < 2)
			{
				if(flag)
				{
					WMC.SetStaticInfor();
				}
			}
		
			ChapterPopup.SetActive(false);
			SetPopupCount(false);
			SetOnlyPopUpOnFlag(3, false);
		}
	}

	/// <summary>
	/// Ons the game start pop up.
	/// </summary>
	public void OnGameStartPopUp(int charindex, int star, int num, int fish, int max)
	{
		GameStartPopup.SetActive(true);
		CC.SetCharCenter(charindex, true);
		SetStageStar(star);
		LB.SetStageNameLB(num);
		LB.SetFoodLB(fish, max);
		SetPopupCount(true);
		SetOnlyPopUpOnFlag(4, true);

		// The start popup has already raised PopupCount, so this close sees a count of at least 2
		// and skips WMC.SetStaticInfor.
		OffChapterPopUp(true);
	}

	/// <summary>
	/// Offs the game start pop up.
	/// </summary>
	public void OffGameStartPopUp()
	{
		if (GameStartPopup.activeInHierarchy)
		{
			IS.ReSet();
			LB.UpdateFish(WMC.GetLifeCount());
			GameStartPopup.SetActive(false);
			SetPopupCount(false);
			
			// Closing the stage start popup returns to the chapter popup.
			OnChapterPopUp();
			SetOnlyPopUpOnFlag(4, false);
		}
	}

	/// <summary>
	/// Sets the stage star.
	/// </summary>
	/// <param name="star">Star.</param>
	private void SetStageStar(int star)
	{
		for (int i = 0; i < 3; i++)
		{
			// There are always three star slots. A star value of 3 or more lights all of them, and
			// 0 or less lights none.
			if (i < star)
			{
				StarTexture[i].spriteName = "ReadyStar";
			}
			else
			{
				StarTexture[i].spriteName = "Alpha";
			}
		}
	}

	/// <summary>
	/// Updates the food LB.
	/// </summary>
	public void UpdateFoodLB()
	{
		
	}

	/// <summary>
	/// Updates the life LB.
	/// </summary>
	/// <param name="fish">Fish.</param>
	public void UpdateLifeLB(int fish)
	{
		LB.UpdateFish(fish);
	}

	/// <summary>
	/// Gets the fish.
	/// </summary>
	/// <returns>The fish.</returns>
	public int GetFish()
	{
		return LB.GetRemainderFish();
	}

	/// <summary>
	/// Ons the environment pop up.
	/// </summary>
	public void OnEnvironmentPopUp()
	{
		if(!MultiPopUpFlag)
		{
			EnvironmentPopUp.SetActive(true);
			// Settings always open on the settings tab, with the credit tab closed.
			OffCreditPopUp();
			LB.SetLeftieLB(WMC.GetLeftieflag());
			SetPopupCount(true);
			SetOnlyPopUpOnFlag(0, true);
		}
	}
	
	/// <summary>
	/// Offs the environment pop up.
	/// </summary>
	public void OffEnvironmentPopUp()
	{
		if (EnvironmentPopUp.activeInHierarchy)
		{
			EnvironmentPopUp.SetActive(false);
			SetPopupCount(false);
			SetOnlyPopUpOnFlag(0, false);
		}
	}

	/// <summary>
	/// Ons the credit pop up.
	/// </summary>
	public void OnCreditPopUp()
	{
		EnvironmentTap.SetActive(false);
		CreditTap.SetActive(true);
		SetOnlyPopUpOnFlag(15, true);
	}

	/// <summary>
	/// Offs the credit pop up.
	/// </summary>
	public void OffCreditPopUp()
	{
		// Tab switches do not touch PopupCount, because the tabs live inside the settings popup.
		if (CreditTap != null)
		{
			CreditTap.SetActive(false);
			EnvironmentTap.SetActive(true);
			SetOnlyPopUpOnFlag(15, false);
		}
	}

	/// <summary>
	/// Ons the coupon pop up.
	/// </summary>
	public void OnCouponPopUp()
	{
		EnvironmentTap.SetActive(false);
		CouponTap.SetActive(true);
		SetOnlyPopUpOnFlag(14, true);
	}

	/// <summary>
	/// Offs the coupon pop up.
	/// </summary>
	public void OffCouponPopUp()
	{
		if (CouponTap != null)
		{
			CouponTap.SetActive(false);
			EnvironmentTap.SetActive(true);
			SetOnlyPopUpOnFlag(14, false);
		}
	}

	/// <summary>
	/// Ons the tutorial.
	/// </summary>
	public void OnTutorial()
	{
		OnYesNoPopup("Tutorial");
	}

	/// <summary>
	/// Ons the mission pop up.
	/// </summary>
	public void OnMissionPopUp()
	{
		if(!MultiPopUpFlag)
		{
			MSC.SetStart();
			MissionPopUp.SetActive(true);
			SetPopupCount(true);
			SetOnlyPopUpOnFlag(8, true);
		}
	}

	/// <summary>
	/// Offs the mission pop up.
	/// </summary>
	public void OffMissionPopUp()
	{
		if (MissionPopUp.activeInHierarchy)
		{
			MissionPopUp.SetActive(false);
			SetPopupCount(false);
			SetOnlyPopUpOnFlag(8, false);
		}
	}

	/// <summary>
	/// Ons the shop pop up.
	/// </summary>
	public void OnShopPopUp()
	{
		if(!MultiPopUpFlag)
		{
			ShopPopUp.SetActive(true);
			SetPopupCount(true);
			SetOnlyPopUpOnFlag(9, true);
		}
	}

	/// <summary>
	/// Offs the shop pop up.
	/// </summary>
	public void OffShopPopUp()
	{
		if (ShopPopUp.activeInHierarchy)
		{
			ShopPopUp.SetActive(false);
			SetPopupCount(false);
			SetOnlyPopUpOnFlag(9, false);
		}
	}

	/// <summary>
	/// Ons the al bum pop up.
	/// </summary>
	public void OnAlBumPopUp()
	{
	}

	/// <summary>
	/// Offs the al bum pop up.
	/// </summary>
	public void OffAlBumPopUp()
	{
	}

	/// <summary>
	/// Offs the al bum one pop up.
	/// </summary>
	public void OffAlBumOnePopUp()
	{
	}

	/// <summary>
	/// Ons the al bum see pop up.
	/// </summary>
	public void OnAlBumSeePopUp()
	{
		OffAlBumOnePopUp();
		AlBumSeePupUp.SetActive(true);
		SetPopupCount(true);
		SetOnlyPopUpOnFlag(11, true);
	}

	/// <summary>
	/// Offs the al bum see pop up.
	/// </summary>
	public void OffAlBumSeePopUp()
	{
		AlBumSeePupUp.SetActive(false);
		OnAlBumPopUp();
		SetPopupCount(false);
		SetOnlyPopUpOnFlag(11, false);
	}

	/// <summary>
	/// Ons the advice pop up.
	/// </summary>
	public void OnAdvicePopUp()
	{
		OffEnvironmentPopUp();
		AdvicePopUp.SetActive(true);
		ADC.SetStart();
		SetPopupCount(true);
		SetOnlyPopUpOnFlag(12, true);
	}

	/// <summary>
	/// Offs the advice pop up.
	/// </summary>
	public void OffAdvicePopUp()
	{
		AdvicePopUp.SetActive(false);
		SetPopupCount(false);
		SetOnlyPopUpOnFlag(12, false);
		OnEnvironmentPopUp();
	}

	/// <summary>
	/// Ons the game result popup.
	/// </summary>
	public void OnGameResultPopup(bool flag, string character, string text)
	{
		if (flag)
		{
			ClearPopup.SetActive(true);
			// AnimSprite 0 is the fail animation and 1 the clear animation. The sprite name is the
			// character prefix plus the suffix.
			AnimSprite[1].spriteName = character + "_Clear";
		}
		else
		{
			FailPopup.SetActive(true);
			LB.SetFailText(text);
			AnimSprite[0].spriteName = character + "_Fail";
		}

		GameResultPopUpFlag = true;
		ClearFlag = flag;
		SetPopupCount(true);
		SetOnlyPopUpOnFlag(7, true);

	}

	/// <summary>
	/// Ons the game result popup.
	/// </summary>
	/// <param name="my">My.</param>
	/// <param name="about">About.</param>
	public void OnGameResultPopup(string player, int my, string boss, int ad)
	{
		BossPopup.SetActive(true);

		LB.SetMyScoreLB(my);
		LB.SetAdversaryScoreLB(ad);

		GameResultPopUpFlag = true;

		// A tie counts as a loss, because only a strictly higher score sets ClearFlag.
		if (my > ad)
		{
			ClearFlag = true;

			PlayerCard.spriteName = "BossWinCard";
			BossCard.spriteName = "BossLoseCard";
			WinEffect.SetActive(true);
			AnimSprite[2].spriteName = player + "_Clear";
			AnimSprite[3].spriteName = boss + "_Fail";

			BGMManager.Instance.PlayOnShotBGM("UI_Clear");
			BGMManager.Instance.Stop();
		}
		else
		{
			ClearFlag = false;

			PlayerCard.spriteName = "BossLoseCard";
			BossCard.spriteName = "BossWinCard";
			LoseEffect.SetActive(true);
			AnimSprite[2].spriteName = player + "_Fail";
			AnimSprite[3].spriteName = boss + "_Clear";

			BGMManager.Instance.PlayOnShotBGM("UI_Fail");
			BGMManager.Instance.Stop();
		}

		SetPopupCount(true);
		SetOnlyPopUpOnFlag(7, true);
	}

	/// <summary>
	/// Offs the game result popup.
	/// </summary>
	public void OffGameResultPopup()
	{
		// From a result popup, the back button goes to the world map after a clear and replays
		// after a fail, without a confirmation.
		if(ClearFlag)
		{
			SetGoMain();
		}
		else
		{
			SetRePlay();
		}
	}

	/// <summary>
	/// Ons the threetate popup.
	/// </summary>
	public void OnThreeButtonPopup(string mss)
	{
		ThreeButtonPopup.SetActive(true);
		Threemission = LB.SetThreeLB(mss);
		SetPopupCount(true);

		// After the increment, a count of 1 means this dialog is the only popup, so it takes a
		// single slot. Otherwise it is stacked and takes a double slot.
		if(PopupCount == 1)
		{
			SetOnlyPopUpOnFlag(5, true);
		}
		else
		{
			SetDoublePopUpOnFlag(2, true);
		}
	}

	/// <summary>
	/// Offs the threetate popup.
	/// </summary>
	public void OffThreeButtonPopup()
	{
		if (ThreeButtonPopup.activeInHierarchy)
		{
			ThreeButtonPopup.SetActive(false);
			SetPopupCount(false);
			
			// The slot is picked from the count at close time. It matches the slot set on open
			// only if no other popup opened or closed in the meantime.
			if(PopupCount == 0)
			{
				SetOnlyPopUpOnFlag(5, false);
			}
			else
			{
				SetDoublePopUpOnFlag(2, false);
			}
		}
	}

	/// <summary>
	/// Sets the first button.
	/// </summary>
	private void SetFirstButton()
	{
		OffThreeButtonPopup();
		switch (Threemission)
		{
		case "GoogleReview":
			WMC.SetGoogleReview(true, false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets the second button.
	/// </summary>
	private void SetSecondButton()
	{
		// The back button routes here, so it answers the three-button dialog the same way as the
		// second button.
		OffThreeButtonPopup();
		switch (Threemission)
		{
		case "GoogleReview":
			WMC.SetGoogleReview(false, true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Sets the third button.
	/// </summary>
	private void SetThirdButton()
	{
		OffThreeButtonPopup();
		switch (Threemission)
		{
		case "GoogleReview":
			WMC.SetGoogleReview(false, false);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ons the yes no popup.
	/// </summary>
	public void OnYesNoPopup(string mss)
	{
		YesNoPopup.SetActive(true);
		Yesmission = LB.SetYesNoLB(mss);
		SetPopupCount(true);
		
		if (PopupCount == 1)
		{
			SetOnlyPopUpOnFlag(1, true);
		}
		else
		{
			SetDoublePopUpOnFlag(0, true);
		}
	}

	/// <summary>
	/// Offs the yes no popup.
	/// </summary>
	public void OffYesNoPopup()
	{
		if (YesNoPopup.activeInHierarchy)
		{
			YesNoPopup.SetActive(false);
			SetPopupCount(false);
			
			if(PopupCount == 0)
			{
				SetOnlyPopUpOnFlag(1, false);
			}
			else
			{
				SetDoublePopUpOnFlag(0, false);
			}
		}
	}

	/// <summary>
	/// Sets the yes button.
	/// </summary>
	private void SetYesButton()
	{
		// The dialog is closed before acting, so any popup opened by a case below counts from the
		// reduced PopupCount.
		OffYesNoPopup();
		switch (Yesmission)
		{
		case "Main":
			StaticChapterInfor.WMView = "WorldMap";
			SetWorldMap();
			StaticChapterInfor.Clear = false;
			break;
		case "RePlay":
			StaticChapterInfor.WMView = "ReadyPopUp";
			SetWorldMap();
			StaticChapterInfor.Clear = false;
			break;
		case "End":
			// The user is saved before the application quits.
			WMC.SaveUser();
			Application.Quit();
			break;
		case "IndemnificationEnd":
			SetEndIndemnification();
			break;
		case "LifeZero":
			if (GameStartPopup.activeInHierarchy)
			{
				// Each GetPopUp call closes the top popup. With the start popup open, the first
				// call turns it back into the chapter popup, and the next call closes that popup
				// before the shop opens.
				GetPopUp();
			}

			GetPopUp();
			OnShopPopUp();
			break;
		case "CharBuy":
			if(CC.SetCharBuy())
			{
				OnOKPopup("CharBuyTrue");
			}
			else
			{
				OnYesNoPopup("LifeZero");
			}
			break;
		case "UnityAds":
			if (AdPlay())
			{
				// A watched ad grants 4 lives.
				WMC.LifeAdd(4);
			}
			else
			{
				OnOKPopup("ADError");
			}
			break;
		case "IncentiveAd":
			if(AdPlay())
			{
				WMC.AdClick();
			}
			else
			{
				OnOKPopup("ADError");
			}
			break;
		case "Tutorial":
			WMC.StartGame();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ads the play.
	/// </summary>
	/// <returns><c>true</c>, if play was ad, <c>false</c> otherwise.</returns>
	private bool AdPlay()
	{
		WMC.UAH.ShowTestAds();
		// The ad result is read right after the show call. UAHFlag is reset here, so one
		// successful result grants one reward.
		if (StaticUIInfor.UAHFlag)
		{
			StaticUIInfor.UAHFlag = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Ons the ok popup.
	/// </summary>
	public void OnOKPopup(string mss)
	{
		OKPopup.SetActive(true);
		OKmission = LB.SetOKLB(mss);
		SetPopupCount(true);
		
		// Same single/double slot rule as the yes/no dialog.
		if (PopupCount == 1)
		{
			SetOnlyPopUpOnFlag(2, true);
		}
		else
		{
			SetDoublePopUpOnFlag(1, true);
		}
	}

	public void OnOKPopup(string mss, int value)
	{
		OKPopup.SetActive(true);
		OKmission = LB.SetOKLB(mss, value);
		SetPopupCount(true);
		
		if (PopupCount == 1)
		{
			SetOnlyPopUpOnFlag(2, true);
		}
		else
		{
			SetDoublePopUpOnFlag(1, true);
		}
	}

	/// <summary>
	/// Offs the ok popup.
	/// </summary>
	public void OffOKPopup()
	{
		if (OKPopup.activeInHierarchy)
		{
			OKPopup.SetActive(false);
			SetPopupCount(false);
			
			if(PopupCount == 0)
			{
				SetOnlyPopUpOnFlag(2, false);
			}
			else
			{
				SetDoublePopUpOnFlag(1, false);
			}
		}
	}

	/// <summary>
	/// Sets the O K button.
	/// </summary>
	public void SetOKButton()
	{
		OffOKPopup();
		switch (OKmission)
		{
		case "BossErr":
			WMC.PuzzleChoiceErr();
			break;
		case "BossClear":
			WMC.BossClaerAnim();
			break;
		case "BossClearAnim":
			WMC.NextPopUp();
			break;
		case "Life10":
			SetEndIndemnification();
			break;
		case "Life20":
			SetEndIndemnification();
			break;
		case "Life30":
			SetEndIndemnification();
			break;
		case "Empty":
			SetEndIndemnification();
			break;
		case "StageClear":
		// A stage clear and a share-ad result both lead to WMC.BossRockOn.
		case "FacebookShareAds":
			WMC.BossRockOn();
			break;
		case "Offewall":
			WMC.TapJoySpend();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Ons the notice popup.
	/// </summary>
	public void OnNoticePopup(string sprite)
	{
		NoticePopup.SetActive(true);
		Notice.spriteName = sprite;
		LB.SetNoticeLB(sprite);

		SetPopupCount(true);
		SetOnlyPopUpOnFlag(13, true);
	}

	/// <summary>
	/// Offs the notice popup.
	/// </summary>
	public void OffNoticePopup()
	{
		if (NoticePopup.activeInHierarchy)
		{
			// GC is only set in a scene where StaticGameInfor.GC existed at Start, so it may be
			// null.
			if(GC != null)
			{
				GC.SetNoticeFlag(true);
			}

			NoticePopup.SetActive(false);
			SetPopupCount(false);
			SetOnlyPopUpOnFlag(13, false);
		}
	}

	/// <summary>
	/// Sets the scroll lock.
	/// </summary>
	public void SetScrollLock()
	{
		// With two or more popups open, every UIScrollView in the scene is disabled. Otherwise all
		// of them are enabled, including any disabled elsewhere.
		if(PopupCount >= 2)
		{
			scroll = GameObject.FindObjectsOfType<UIScrollView>();
			
			for (int i = 0; i < scroll.Length; i++)
			{
				scroll[i].enabled = false;
			}
		}
		else
		{
			scroll = GameObject.FindObjectsOfType<UIScrollView>();
			
			for (int i = 0; i < scroll.Length; i++)
			{
				scroll[i].enabled = true;
			}
		}
	}

	/// <summary>
	/// Ons the indemnification pop up.
	/// </summary>
	public void OnIndemnificationPopUp()
	{
		if(!MultiPopUpFlag)
		{
			// The popup is activated before the loading coroutine. After the wait, the coroutine
			// therefore sees it active and plays the in-game BGM.
			IndemnificationPopUp.SetActive(true);
			StartCoroutine(SetLoading(string.Empty));
			LC.NumberOn();
			WorldUIOff();
			SetPopupCount(true);
			SetOnlyPopUpOnFlag(6, true);
		}
	}

	/// <summary>
	/// Offs the indemnification pop up.
	/// </summary>
	public void OffIndemnificationPopUp()
	{
		// Deactivated before the loading coroutine, so the world map BGM is chosen afterwards.
		IndemnificationPopUp.SetActive(false);
		StartCoroutine(SetLoading(string.Empty));
		SetPopupCount(false);
		SetOnlyPopUpOnFlag(6, false);
	}

	/// <summary>
	/// Ons the end indemnification.
	/// </summary>
	public void OnEndIndemnification()
	{
		OnYesNoPopup("IndemnificationEnd");
	}

	/// <summary>
	/// Sets the end indemnification.
	/// </summary>
	private void SetEndIndemnification()
	{
		LC.Reset();
		WorldUIOn();
	}

	/// <summary>
	/// Worlds the UI on.
	/// </summary>
	public void WorldUIOn()
	{
		ChaterIcon.SetActive(true);
		WorldMapUI.SetActive(true);
	}

	/// <summary>
	/// Worlds the UI off.
	/// </summary>
	public void WorldUIOff()
	{
		ChaterIcon.SetActive(false);
		WorldMapUI.SetActive(false);
	}

	/// <summary>
	/// Sets the load game.
	/// </summary>
	public void SetLoadGame()
	{
		SceneName = "3_LoadGame";
		StartCoroutine(SetLoading(SceneName));
	}

	/// <summary>
	/// Sets the world map.
	/// </summary>
	public void SetWorldMap()
	{
		SceneName = "2_WorldMap";
		StartCoroutine(SetLoading(SceneName));
	}
	
	/// <summary>
	/// Sets the tutorial.
	/// </summary>
	public void SetTutorial()
	{
		SceneName = "4_Tutorial";
		StartCoroutine(SetLoading(SceneName));
	}

	/// <summary>
	/// Sets the re play.
	/// </summary>
	public void SetRePlay()
	{
		if(GameResultPopUpFlag)
		{
			// From a result popup, Tapjoy content is shown and the scene changes at once. From
			// anywhere else, the player is asked to confirm first.
			TJdiplayAD.ShowContents();
			StaticChapterInfor.WMView = "ReadyPopUp";
			StaticChapterInfor.Clear = false;
			SetWorldMap();
		}
		else
		{
			OnYesNoPopup("RePlay");
		}
	}

	/// <summary>
	/// Sets the go main.
	/// </summary>
	public void SetGoMain()
	{
		if (GameResultPopUpFlag)
		{
			TJdiplayAD.ShowContents();
			if(ClearFlag)
			{
				// WMView tells the world map which view to open after loading. Only a clear opens
				// the puzzle popup, and Clear carries the same result.
				StaticChapterInfor.WMView = "PuzzlePopUp";
			}
			else
			{
				StaticChapterInfor.WMView = "WorldMap";
			}

			StaticChapterInfor.Clear = ClearFlag;
			SetWorldMap();
		}
		else
		{
			OnYesNoPopup("Main");
		}
	}

	/// <summary>
	/// Scenes the move.
	/// </summary>
	/// <param name="SceneName">Scene name.</param>
	private void SceneMove (string SceneName)
	{
		Application.LoadLevel(SceneName);
	}
	
	/// <summary>
	/// Sets the loading.
	/// </summary>
	public void SetLoading()
	{
		StartCoroutine(SetLoading(string.Empty));
	}
	
	/// <summary>
	/// Sets the loading.
	/// 씬전환 시에 로딩바를 보여줌.
	/// </summary>
	/// <returns>The loading.</returns>
	/// <param name="SceneName">Scene name.</param>
	private IEnumerator SetLoading (string SceneName)
	{
		// The world map scene loads without the loading screen, the tip and the 1.5 second wait.
		if (SceneName != "2_WorldMap")
		{
			Loading.SetActive(true);
			LB.SetTip();
		
			BGMManager.Instance.Stop();
			yield return new WaitForSeconds(1.5f);
		}

		// An empty name changes no scene. It only shows the loading screen for 1.5 seconds, then
		// hides it and restarts the BGM.
		if (SceneName != string.Empty)
		{
			SceneMove(SceneName);
		}
		else
		{
			Loading.SetActive(false);

			if(IndemnificationPopUp.activeInHierarchy)
			{
				BGMManager.Instance.PlayBGM("FLIPFLIP_INGAME");
			}
			else
			{
				BGMManager.Instance.PlayBGM("FLIPFLIP_WORLDMAP");
			}
		}
	}
}
