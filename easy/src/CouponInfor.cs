/*
 * Holds one coupon's number, start day, end day and life limit as plain strings, read and written
 * only through its getters and setters.
 */
using UnityEngine;

/// <summary>
/// Being a struct, it is changed in place through array elements such as CPI[i].
/// </summary>
public struct CouponInfor{
	
	// 쿠폰번호
	private string CouponNum;

	//시작날짜
	private string StartDay;

	//쿠폰 사용 마감날
	private string EndDay;

	//쿠폰사용승리제한
	private string Life;

	public string GetCouponNum() {
		return CouponNum;
	}
	
	public void SetCouponNum(string str) {
		this.CouponNum = str;
	}

	public string GetStartDay() {
		return StartDay;
	}
	
	public void SetStartDay(string str) {
		this.StartDay = str;
	}

	public string GetEndDay() {
		return EndDay;
	}
	
	public void SetEndDay(string str) {
		this.EndDay = str;
	}

	public string GetLife() {
		return Life;
	}
	
	public void SetLife(string str) {
		this.Life = str;
	}
}
