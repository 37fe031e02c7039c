/*
 * Holds references to NGUI labels and sprites and writes display text into them: counters, stage
 * and chapter names, life and food counts, character and item descriptions, and popup, notice and
 * tip messages chosen by string keys. Awake publishes the instance through StaticUIInfor.LB, and
 * callers reach these setters through it. The life and food displays share the Fish and
 * RemainderFish fields, so a setter for one changes what the other shows on its next refresh.
 * Keyed setters switch on a string, write through the shared temp field, and blank their label for
 * any unknown key.
 */
using UnityEngine;

public class LablePrint : MonoBehaviour {
	//스테이지 별 별 갯수 창
	public UILabel ChapterStarLB;
	//본섬 별 갯수 창
	public UISprite ChapStarFillLB;
	//스테이지 별 챕터 스테이지 갯수 창 숫자 + 스테이지 이름
	public UILabel ChapterStageLB;
	//스테이지 별 챕터 스테이지 갯수 창 숫자
	public UILabel StageLB;
	//조각 퍼센트 창
	public UILabel PuzzlePercentLB;
	/// <summary>
	/// Running total for SetPercentLB. Only the no-argument overload resets it, so increments
	/// accumulate across calls until then.
	/// </summary>
	private float Percent;
	//본섬 본섬 창
	public UILabel ChapterNameLB;
	/// <summary>
	/// Result of splitting the SetChapterStageLB argument on commas; only the first two parts are
	/// shown.
	/// </summary>
	private string[] SplitName;
	//공지 메시지 창
	public UILabel NoticeLB;
	//본섬 이름 첫 단어 창
	public UILabel StageNameLB;

	//푸드 창
	public UILabel FoodLB;
	//라이프 창
	public UILabel LifeLB;
	//상점 라이프 창
	public UILabel ShopLifeLB;
	//선택된 캐릭터 이름창
	public UILabel CharName;
	//선택된 캐릭터 능력창
	public UILabel CharAbilityEx;
	//선택된 캐릭터 미션창
	public UILabel CharMissionEx;
	//선택된 캐릭터 가격창
	public UILabel CharValue;
	//선택된 아이템 설명창
	public UILabel ItemEx;
	//실질적 라이프 수
	private int Fish;
	/// <summary>
	/// Current count shown before the slash, while Fish holds the maximum shown after it. Both
	/// fields are shared by the life and food labels, and UpdateRemainderFish can take this below
	/// zero because it has no bounds check.
	/// </summary>
	private int RemainderFish;
	//푸드 색상
	private Color color;
	
	//플레이 버튼 갯수 창
	public UILabel ButtonCountLB;
	//경쟁자와의 점수
	public UILabel MyScoreLB;
	public UILabel AdversaryScoreLB;
	//실패 사유 창
	public UILabel FailLB;
	//왼손잡이 창
	public UILabel LeftieLB;
	//알림 창 메시지
	public UILabel OKLB;
	//선택 창 메시지
	public UILabel YesNoLB;
	//SNS 유도 창 메시지
	public UILabel ThreeLB;
	//타임
	public UILabel Timer;
	
	/// <summary>
	/// Scratch string reused by the keyed message setters and by SetTip; it keeps the last message
	/// written.
	/// </summary>
	private string temp;
	//팁창
	public UILabel TipLB;
	/// <summary>
	/// Last random index drawn by SetTip.
	/// </summary>
	private int tipindex = 0;
	
	void Awake(){
		// Registers this component as the shared instance; if several objects carry it, the last
		// Awake to run overwrites the earlier ones.
		StaticUIInfor.LB = gameObject.GetComponent<LablePrint>();
		// Saves the food label's original colour so SetFoodLBColor(true) can restore it after it
		// has been turned red. The null check lets scenes without a food label get through Awake.
		if (FoodLB != null) {
			color = FoodLB.color;	
		}
	}

	public void SetTimer(string time){
		// The timer text is left unchanged when "010" occurs after the first character. A match at
		// index 0 returns 0 and does not skip, and no match returns -1.
		if (time.IndexOf("010") >0) {
			return;	
		}
		Timer.text = time; 
	}

	/// <summary>
	/// Sets both the count and the maximum but refreshes only LifeLB; ShopLifeLB is updated only
	/// through UpdateFish or UpdateFishMax.
	/// </summary>
	public void SetLifeLB(int fish, int max){
		Fish = max;
		RemainderFish = fish;
		LifeLB.text = RemainderFish + "/" + Fish;
	}

	/// <summary>
	/// Writes the same "current/max" text to both the in-game and shop life labels; a count of 3
	/// with a maximum of 5 gives "3/5".
	/// </summary>
	void SetLifeLB(){
		LifeLB.text = RemainderFish + "/" + Fish;
		ShopLifeLB.text = RemainderFish + "/" + Fish;
	}

	/// <summary>
	/// Changes only the count and keeps the last maximum, then redraws both life labels.
	/// </summary>
	public void UpdateFish(int fish){
		RemainderFish = fish;
		SetLifeLB();
	}
	
	/// <summary>
	/// Changes only the maximum and keeps the current count, then redraws both life labels.
	/// </summary>
	public void UpdateFishMax(int max){
		Fish = max;
		SetLifeLB();
	}
	
	public void SetChapterNameLB(string name)
	{
		ChapterNameLB.text = name;
	}
	
	public void SetChapterStarCountLB(int star)
	{
		// Thirty is the fixed chapter maximum, and dividing by 30f keeps the division in floating
		// point: 15 stars gives a fill of 0.5 and the text "15/30".
		ChapStarFillLB.fillAmount = star / 30f;
		ChapterStarLB.text = star+ "/" + 30;
	}
	
	public void SetStageLB(int i, int j)
	{
		// For i = 2 and j = 5 this shows "2 - 5 Stage".
		StageLB.text = i + " - " + j +" Stage";
	}
	
	public void SetStageLB()
	{
		StageLB.text = string.Empty;
	}

	public void SetPercentLB()
	{
		// Resets the accumulator. The label shows "00%" here, while later values are unpadded,
		// such as "5%".
		Percent = 0f;
		PuzzlePercentLB.text = "00%";
	}

	public void SetPercentLB(float percent)
	{
		// Adds to the running total rather than replacing it, and the cast truncates: 12.5
		// followed by 12.5 shows "25%", and a total of 33.9 shows "33%".
		Percent += percent;
		PuzzlePercentLB.text = (int)Percent + "%";
	}
	
	public void SetChapterStageLB(string EX)
	{
		// Non-empty input must contain at least one comma, because index 1 is read. "Forest,Stage
		// 1" shows "Forest" and "Stage 1" on two lines, and anything after a second comma is
		// dropped. An empty string is written through unchanged.
		if (EX != string.Empty) {
			SplitName = EX.Split(',');
			ChapterStageLB.text = SplitName[0] + "\n" + SplitName[1];
		} else {
			ChapterStageLB.text = EX;
		}
	}
	
	public void SetStageNameLB(int num)
	{
		// Reads back the chapter label's current text, so SetChapterNameLB must run first. With
		// the chapter text "Forest" and num 3, this shows "Forest - 3".
		StageNameLB.text = ChapterNameLB.text + " - " + num;
	}

	/// <summary>
	/// Adds val when sum is true and subtracts it otherwise. It then redraws only the food label
	/// through the private SetFoodLB, which turns the label red once the count drops below 1.
	/// </summary>
	public void UpdateRemainderFish(bool sum, int val)
	{
		if(sum)
		{
			RemainderFish += val;
		}
		else
		{
			RemainderFish -= val;
		}
		
		SetFoodLB();
	}
	
	/// <summary>
	/// Overwrites the shared count and maximum and always restores the normal colour, even when
	/// fish is 0. The label stays that colour until UpdateRemainderFish recolours it.
	/// </summary>
	public void SetFoodLB(int fish, int max){
		Fish = max;
		RemainderFish = fish;
		SetFoodLBColor(true);
		FoodLB.text = RemainderFish +"/" + Fish;
	}

	void SetFoodLB()
	{
		// Any count of 0 or less is shown in red; for example, 1 minus 1 gives a red "0/5".
		if(RemainderFish < 1)
			SetFoodLBColor(false);
		else
			SetFoodLBColor(true);
		
		FoodLB.text = RemainderFish + "/" + Fish;
	}
	
	/// <summary>
	/// True restores the colour saved in Awake and false uses red. If FoodLB was null during Awake,
	/// the saved colour is the default Color value.
	/// </summary>
	void SetFoodLBColor(bool flag)
	{
		if(flag){
			FoodLB.color = color;
		}
		else{
			FoodLB.color = Color.red;
		}
	}
	
	/// <summary>
	/// Returns the shared count, which reflects whichever life or food setter last changed it.
	/// </summary>
	public int GetRemainderFish(){
		return RemainderFish;
	}
	
	public void SetCharValue(string value)
	{
		CharValue.text = value;
	}

	public void SetCharName(string name)
	{
		// Maps an internal character key to its display name and to its ability and mission texts.
		// The default case clears only the name, so the ability and mission labels keep the
		// previous character's text.
		switch(name)
		{
			case "Sessagi":
				CharName.text = "Flip";
				CharAbilityEx.text = "Available";
				CharMissionEx.text = "Available";
				break;
			case "Blackbean":
				CharName.text = "Kobe";
				CharAbilityEx.text = "Slight increase on speed";
				CharMissionEx.text = "All clear in Forest world";
				break;
			case "ConeCone":
				CharName.text = "Concon";
				CharAbilityEx.text = "Activating instant shield";
				CharMissionEx.text = "All clear in Sand Hill";
				break;
			case "Coffee":
				CharName.text = "Kano";
				CharAbilityEx.text = "Auto Item Activate";
				CharMissionEx.text = "All clear in Valley of Fire";
				break;   
			default:
				CharName.text = string.Empty;
				break;
		}
	}

	public void SetItemEx(string name)
	{
		// Maps an item key to its description; an unknown key clears the label.
		switch(name)
		{
			case "item_shoes_gold":
				ItemEx.text = "Golden Shoes";
				break;
			case "item_power":
				ItemEx.text = "Invincibility";
				break;
			case "item_wing":
				ItemEx.text = "Move to any tile";
				break;
			case "item_time":
				ItemEx.text = "Time limit extend for 10 seconds";
				break;
			case "item_stun":
				ItemEx.text = "Stop the enemies for 3 seconds";
				break;
			case "item_auto":
				ItemEx.text = "Flip the tile automatically";
				break;							
			default:
				ItemEx.text = string.Empty;
				break;
		}
	}
		public void SetLeftieLB(bool flag){
		// Unlike the other setters, this one tolerates an unassigned label and then does nothing.
		if (LeftieLB != null)
		{
			if (flag) {
				LeftieLB.text ="왼손잡이";
			}else {
				LeftieLB.text ="오른손잡이";
			}
		}
	}
	public void SetButtonCountLB(int count)
	{
		// Negative counts blank the label, 0 to 9 are zero-padded (7 gives "07"), and 10 or more
		// are printed as they are.
		if(count < 0) {
			ButtonCountLB.text = string.Empty;	
		}
		else if(count < 10) {
			ButtonCountLB.text = "0" + count.ToString();
		}
		else {
			ButtonCountLB.text = count.ToString();
		}
	}

	public void SetMyScoreLB(int score)
	{
		MyScoreLB.text = score.ToString();
	}
	
	public void SetAdversaryScoreLB(int score)
	{
		AdversaryScoreLB.text = score.ToString();
	}
	
	public void SetFailText(string text)
	{
		// Maps a failure reason key to its message; an unknown key clears FailLB.
		switch(text)
		{
		case "Trap":
			temp = "You’ve been hit by any trap.";
			break;
		case "Enemy":
			temp = "You’ve hit the Enemy.";
			break;
			case "Button":
			temp = "No flip count left!";
			break;
		case "TileEnemy":
			temp = "Selected tiles has been stepped!";
			break;
		case "LimitTime":
			temp = "Remaining time is already consumed!";
			break;
		default:
			temp = string.Empty;
			break;
		}
		FailLB.text = temp;
	}

	/// <summary>
	/// Returns the key it was given unchanged, so a caller can set the text and keep the key in one
	/// expression. SetYesNoLB and SetOKLB follow the same pattern.
	/// </summary>
	public string SetThreeLB(string mss)
	{
		switch(mss)
		{
		case "GoogleReview":
			temp = "Review in GooglePlay,\nFree 10 Seeds.";
			break;
		default:
			temp = string.Empty;
			break;
		}
		ThreeLB.text = temp;
		return mss;
	}

	public string SetYesNoLB(string mss)
	{
		switch(mss)
		{
		// These four keys fall through to the same quit confirmation text.
		case "Main":
		case "RePlay":
		case "End":
		case "IndemnificationEnd":
			temp = "Are you sure you want to quit?";
			break;
		case "LifeZero":
			temp = "Insufficient Seed. Would you like to buy?";
			break;
		case "CharBuy":
			temp = "Are you sure you want to purchase the character?";
			break;
		case "UnityAds":
			temp = "Do you want to watch ads and get 4 Seeds?";
			break;
		case "IncentiveAd":
			temp = "Do you want to watch ads and\nget free seeds?";
			break;
		case "Tutorial":
			temp = "Do you want to continue the tutorial?";
			break;
		default:
			temp = string.Empty;
			break;
		}
		YesNoLB.text = temp;
		return mss;
	}

	/// <summary>
	/// Any key not listed clears OKLB rather than keeping the previous message.
	/// </summary>
	public string SetOKLB(string mss)
	{
		switch(mss)
		{
		case "StageChakeErr":
			temp = "Sellect a Puzzle.";
			break;
		case "StageClear":
			temp = "Stars Obtained.";
			break;
		case "FacebookShareAds":
			temp = "Stars Obtained.\nIf you will Facebook share seeds.";
			break;
		case "BossErr":
			temp = "Please collect 25 or more stars.";
			break;
		case "BossClear":
			temp = "You defeated the stage boss.";
			break;
		case "BossClearAnim":
			temp = "Next island is now open.";
			break;
		case "BossRockOn":
			temp = "Stage boss is now open.";
			break;
		case "Empty":
			temp = "No seed obtain.";
			break;
		case "Life10":
			temp = "You obtained\n2 seeds.";
			break;
		case "Life20":
			temp = "You obtained\n5 seeds.";
			break;
		case "Life30":
			temp = "You obtained\n10 seeds.";
			break;
		case "Coupon5":
			temp = "You obtained\n5 seeds.";
			break;
		case "Coupon10":
			temp = "You obtained\n10 seeds.";
			break;
		case "Coupon20":
			temp = "You obtained\n20 seeds.";
			break;
		case "Coupon30":
			temp = "You obtained\n30 seeds.";
			break;
		case "Coupon40":
			temp = "You obtained\n40 seeds.";
			break;
		case "IncentiveAd5":
			temp = "You obtained\n5 seeds.";
			break;
		case "IncentiveAd10":
			temp = "You obtained\n10 seeds.";
			break;
			case "IncentiveAd15":
			temp = "You obtained\n15 seeds.";
			break;
		case "IncentiveAdLadder":
			temp = "Another chance to do daily reward.";
			break;
		case "IncentiveAdErr":
			temp = "Completed all free coins for today.";
			break;
		case "OffLadderGame":
			temp = "Better luck next time.";
			break;
		case "CouponGetErr":
			temp = "Coupon code was aleady used.";
			break;
		case "CouponNumErr":
			temp = "Please enter coupon code.";
			break;
		case "CouponEnd":
			temp = "Only one coupon code can be redeemed per day.";
			break;
		case "ItemErr":
			temp = "You can select up to 4 items only.";
			break;
		case "CharChoErr":
			temp = "Please choose a character.";
			break;
		case "CharBuyTrue":
			temp = "Congratulations! You've got a new character.";
			break;
		case "DontInApp":
			temp = "Single purchase only.";
			break;
		case "InAppVIP":
			temp = "Please purchase the VIP first.";
			break;
		case "Offewall":
			temp = "Sending of free seed as a reward might be delayed.\nPlease wait for it.";
			break;
		case "ADError":
			temp = "Network Error";
			break;
		case "FacebookShare":
			temp = "Thank you for sharing\nwith Facebook.\nYou obtained 4 seeds.";
			break;
		default:
			temp = string.Empty;
			break;
		}
		OKLB.text = temp;
		return mss;
	}

	/// <summary>
	/// This overload puts a time value into the message. Only "IncentiveAdErr" is handled, so every
	/// other key clears the label, and its text differs from the one-argument version for the same
	/// key.
	/// </summary>
	public string SetOKLB(string mss,int value)
	{
		switch(mss)
		{
		case "IncentiveAdErr":
			temp = IntChangeTime(value) + "\nPlease try it in a few minutes.";
			break;
		default:
			temp = string.Empty;
			break;
		}
		
		OKLB.text = temp;
		return mss;
	}

	string IntChangeTime(int time)
	{
		// Splits a count of seconds into whole minutes and the remainder: 125 gives "2 : 5" and
		// 3725 gives "62 : 5". Seconds are not zero-padded, and "N0" adds group separators to
		// large minute counts.
		return string.Format("{0:N0}", (time / 60)) + " : " + string.Format("{0:N0}", (time % 60));
	}

	public void SetNoticeLB(string sprite)
	{
		// Maps a notice key to its help text; an unknown key clears NoticeLB.
		switch(sprite)
		{
		case "Fail1":
			temp = "- Mission failed when enemy step on selected tile!";
			break;
		case "Fail2":
			temp = "- Mission failed if enemy hits you.";
			break;
		case "Count":
			temp = "- Mission is failed if you will consumed all the given time limit.\n- Spend 1 action to flip the tile.";
			break;
		case "LimitTime":
			temp = "- You need to flip all the times before the time limit ends.";
			break;
		case "Score":
			temp = "- Score Point system you need to flip all the tiles\n- The more tiles to flip the higher score you will obtain!";
			break;
		case "Pooling1":
			temp = "- If Piyo picture is filled, one Piyo is generated.\n- Up to 6 Piyo can appear in game.";
			break;
		case "Pooling2":
			temp = "- Piyo flip back the tiles.";
			break;
		case "Cannon":
			temp = "- Cannon fires cannon ball\n- Gun cannon is touches the tile selection lines right!\n- Game Failed if cannot ball hits you.";
			break;
		case "Broken":
			temp = "- You can pass only once on an ice tiles!\n- You have to be careful not to be left alone!";
			break;
		case "Triple":
			temp = "- Rock tile need to flip 3 times.";
			break;
		case "Teleport":
			temp = "- Teleport from red tile to blue tile.";
			break;
		case "ItemTile":
			temp = "- Tile item appears in a certain amount of time.";
			break;
		case "Boss":
			temp = "- Flip more tiles to clear the Boss stage.";
			break;
		case "Trap":
			temp = "- Don’t touch the Throne or Fire.";
			break;
		case "Sticky":
			temp = "- Slow down on the swamp tile.";
			break;
		case "Mole":
			temp = "- Wait to be hidden Tucong.";
			break;
		case "Die":
			temp = "Mission failed when enemy step on selected tile line.";
			break;
		case "ToBeC":
			temp = "Congratulations. Cleared all Theme.\nComing soon new theme.";
			break;
		default:
			temp = string.Empty;
			break;
		}
		NoticeLB.text = temp;
	}
	
	public void SetTip()
	{
		// The integer overload of Random.Range excludes its upper bound, so the index runs from 0
		// to 47. Every value in that range has a case below, and 37 and 38 share one text.
		tipindex = Random.Range(0,48);
		switch(tipindex){
		case 0:
			temp = "Clear the game and obtain high score by flipping more tiles at the same time.";
			break;
		case 1:
			temp = "Time Attack Mode: Clear the mission within the time limit.";
			break;
		case 2:
			temp = "Up to 6 Piyo can appear in game.";
			break;
		case 46:
			temp = "Clear the game before more piyo appears!";
			break;
		case 3:
			temp = "Use Toy Hammer item to stop the enemies for 3 seconds.";
			break;
		case 4:
			temp = "Hourglass item provides extra 10 seconds time on Time Attack Mode.";
			break;
		case 5:
			temp = "Golden Shoe item provides maximum movement speed.";
			break;
		case 6:
			temp = "Invincibility item makes you invincible for a short period of time, eliminates the enemy when hit.";
			break;
		case 7:
			temp = "You can move to any location using the Wing item.";
			break;
		case 45:
			temp = "Please press the flip button to select location.";
			break;
		case 8:
			temp = "Flip the tiles automatically .";
			break;
		case 9:
			temp = "Red Shoes will slightly speed up.";
			break;
		case 10:
			temp = "Black shoe item will slightly decrease your speed.";
			break;
		case 11:
			temp = "Slow the Enemy item will decrease the enemy speed up.";
			break;
		case 12:
			temp = "Slow the  Enemy item will slow your enemy up to 2x.";
			break;
		case 13:
			temp = "Invisibility Cloak item will make you invisible for 3 sec.";
			break;
		case 14:
			temp = "Joystick reversal item will reverse your joystick's control.";
			break;
		case 15:
			temp = "Rotate Map item rotates the map for 90 degrees.";
			break;
		case 16:
			temp = "Reverse tile will reverse all the tiles position.";
			break;     
		case 17:
			temp = "Mix tile will randomly flip the tiles.";
			break;
		case 18:
			temp = "Banana and Spider web is allowed to install on the same tile.";
			break;
		case 19:
			temp = "Spider Webs will make you immovable for 3 seconds.";
			break;
		case 20:
			temp = "Take the item banana to install and eliminate enemies.";
			break;
		case 21:
			temp = "Kobe has the effect of Redshoe.";
			break;
		case 22:
			temp = "Concon shield will activate once the enemy hits you.";
			break;
		case 23:
			temp = "You may able to save your friends by flipping the tiles.";
			break;
		case 47:
			temp = "Unlock the characters and collect all puzzle pictures of the islands.";
			break;
		case 24:
			temp = "Escalator tiles will automatically move you to the direction of arrow.";
			break;
		case 25:
			temp = "Use the Red teleport tile to move to Blue teleport tile.";
			break;
		case 28:
			temp = "You can pass only once on an Ice Tile.";
			break;

		case 42:
			temp = "Rock Tiles needs to flip three times!";
			break;
		case 43:
			temp = "Tile item appears in a certain amount of time.";
			break;
		case 33:
			temp = "Tori /Tory walks and jump only on specific path.";
			break;
		case 34:
			temp = "Tuber will continuously chase you.";
			break;
		case 35:
			temp = "Piyo will constantly flip back the tiles.";
			break;
		case 36:
			temp = "Baron Vefres Barack only works in boss stage.";
			break;
		case 44:
			temp = "It is allowed to touch Baron Vefres Barack.";
			break;
		case 26:
			temp = "Mission failed if Cannonball hits you.";
			break;
		case 27:
			temp = "Cannon fires with constant intervals.";
			break;
		case 29:
			temp = "You can upgrade seed limit up to 80.";
			break;
		case 30:
			temp = "Please clear the mission to obtain the seed reward.";
			break;		
		case 31:
			temp = "You can check the mission list by clicking the Mission icon.";
			break;
		case 32:
			temp = "You can get gifts from Daily Reward once per day.";
			break;		
		case 37: case 38:
			temp = "Collect more star on the puzzle.";
			break;
		case 39:
			temp = "You can get more stars on hard stages";
			break;
		case 40:
			temp = "Collect 25 stars or more to unlock the boss stage.";
			break;
		case 41:
			temp = "For more information please see the HELP.";
			break;
		default:
			temp = "For more information please see the HELP.";
			break;
		}
		
		TipLB.text = temp;
	}
}
