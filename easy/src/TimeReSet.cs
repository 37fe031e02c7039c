using UnityEngine;

/// <summary>
/// Time  set.
/// </summary>
public class TimeReSet : MonoBehaviour
{
	/// <summary>
	/// The Year.
	/// </summary>
	private int Year;

	/// <summary>
	/// The Month.
	/// </summary>
	private int Month;

	/// <summary>
	/// The Day.
	/// </summary>
	private int Day;

	/// <summary>
	/// The Hour.
	/// </summary>
	private int Hour;

	/// <summary>
	/// The Minute.
	/// </summary>
	private int Minute;

	/// <summary>
	/// The Second.
	/// </summary>
	private int Second;

	/// <summary>
	/// The temporary year.
	/// </summary>
	private int tempYear;

	/// <summary>
	/// The temporary month.
	/// </summary>
	private int tempMonth;

	/// <summary>
	/// The gap.
	/// </summary>
	private int gap;

	/// <summary>
	/// Whether the error flag.
	/// </summary>
	private bool ErrorFlag;

	/// <summary>
	/// Awakes this instance.
	/// </summary>
	private void Awake()
	{
		StaticUIInfor.TRS = this.gameObject.GetComponent<TimeReSet>();
	}

	/// <summary>
	/// Sets the time.
	/// 년월일시분초로 구분지어서 할수있게 하는 매서드.
	/// </summary>
	public void SetTime()
	{
		// Snapshot of the current time. Callers then pass the stored year, month, day, hour and
		// minute to SetMonth, SetDay, SetHour, SetMinute and SetSecond in that order. Each step
		// folds its difference into the next smaller unit.
		Year = System.DateTime.Now.Year;
		tempYear = Year;
		Month = System.DateTime.Now.Month;
		tempMonth = Month;
		Day = System.DateTime.Now.Day;
		Hour = System.DateTime.Now.Hour;
		Minute = System.DateTime.Now.Minute;
		Second = System.DateTime.Now.Second;

		// ErrorFlag true means no negative difference has been found yet. SetErrorFlag sets it to
		// false.
		ErrorFlag = true;
	}

	/// <summary>
	/// Sets the month.
	/// 년을 월로 변활.
	/// </summary>
	/// <param name="year">Year.</param>
	public void SetMonth(int year)
	{
		Year = Year - year;
		if(Year > 0)
		{
			// Example: stored year 2, current year 3 adds 12 months to the current month.
			Month += Year * 12;
		}
		else if(Year < 0)
		{
			SetErrorFlag();
		}
	}

	/// <summary>
	/// Sets the day.
	/// 월을 일로 변환.
	/// </summary>
	/// <param name="month">Month.</param>
	public void SetDay(int month)
	{
		Month = Month - month;
		// A zero or negative difference skips the loop. The do-while runs gap times, walking back
		// from the current month.
		gap = Month;

		if(Month > 0)
		{
			do
			{
				// Each case adds the length of the month before tempMonth. For example, case 3
				// adds February, which gets 29 days when tempYear is divisible by 4.
				switch (tempMonth)
				{
				case 1:
					Day += 31;
					break;
				case 2:
					Day += 31;
					break;
				case 3:
					if(tempYear % 4 == 0)
					{
						Day += 29;
					}
					else
					{
						Day += 28;
					}
					break;
				case 4:
					Day += 31;
					break;
				case 5:
					Day += 30;
					break;
				case 6:
					Day += 31;
					break;
				case 7:
					Day += 30;
					break;
				case 8:
					Day += 31;
					break;
				case 9:
					Day += 31;
					break;
				case 10:
					Day += 30;
					break;
				case 11:
					Day += 31;
					break;
				case 12:
					Day += 30;
					break;
				}

				tempMonth--;
				gap--;
				
				if(tempMonth == 0)
				{
					// Wraps from January back to December of the year before.
					tempMonth = 12;
					tempYear--;
				}
			}
			while(gap > 0);
		}
		else if(Month < 0)
		{
			SetErrorFlag();
		}
	}

	/// <summary>
	/// Sets the hour.
	/// 일을 시간으로 변환.
	/// </summary>
	/// <param name="day">Day.</param>
	public void SetHour(int day)
	{
		Day = Day - day;
		if(Day > 0)
		{
			// Example: stored 10:58, now 11:02 on the same day. Day and Hour differences give
			// Minute 2 + 60 = 62. SetSecond(58) then leaves Minute 4 and adds 240 to Second.
			Hour += Day * 24;
		}
		else if(Day < 0)
		{
			SetErrorFlag();
		}
	}

	/// <summary>
	/// Sets the minute.
	/// 시간을 분으로 변활.
	/// </summary>
	/// <param name="hour">Hour.</param>
	public void SetMinute(int hour)
	{
		Hour = Hour - hour;
		if(Hour > 0)
		{
			Minute += Hour * 60;
		}
		else if(Hour < 0)
		{
			SetErrorFlag();
		}
	}

	/// <summary>
	/// Sets the second.
	/// 분을 초로 변활.
	/// </summary>
	/// <param name="minute">Minute.</param>
	public void SetSecond(int minute)
	{
		Minute = Minute - minute;

		if(Minute > 0)
		{
			Second += Minute * 60;
		}
		else if(Minute < 0)
		{
			SetErrorFlag();
		}
	}

	/// <summary>
	/// Sets the error flag.
	/// 시작 시간이 끝나는 시간보다 높아지는 경우를 방지하기위한 플래그.
	/// </summary>
	private void SetErrorFlag()
	{
		ErrorFlag = false;
	}

	/// <summary>
	/// Gets the error flag.
	/// 에러 플래그 게터 매서드.
	/// </summary>
	/// <returns><c>true</c>, if error flag was gotten, <c>false</c> otherwise.</returns>
	public bool GetErrorFlag()
	{
		return ErrorFlag;
	}
	
	/// <summary>
	/// Gets the year.
	/// </summary>
	/// <returns>The year.</returns>
	public int GetYear()
	{
		return Year;
	}
	
	/// <summary>
	/// Gets the month.
	/// </summary>
	/// <returns>The month.</returns>
	public int GetMonth()
	{
		return Month;
	}
	
	/// <summary>
	/// Gets the day.
	/// </summary>
	/// <returns>The day.</returns>
	public int GetDay()
	{
		return Day;
	}
	
	/// <summary>
	/// Gets the hour.
	/// </summary>
	/// <returns>The hour.</returns>
	public int GetHour()
	{
		return Hour;
	}
	
	/// <summary>
	/// Gets the minute.
	/// </summary>
	/// <returns>The minute.</returns>
	public int GetMinute()
	{
		return Minute;
	}
	
	/// <summary>
	/// Gets the second.
	/// </summary>
	/// <returns>The second.</returns>
	public int GetSecond()
	{
		return Second;
	}
}
