/*
 * Holds the reward settings of one mission entry and passes them to MissionController. A normal
 * mission pays lives once, while an achievement mission also moves on to its next step.
 */
using UnityEngine;

public class CallMission : MonoBehaviour {

	public MissionController MSC;

	public int MyIndex;

	private int rewardLife;
	private int MissionNum;
	private int AchiIndex;

	/// <summary>
	/// Rewards the life.
	/// 일반 미션에 대한 처리
	/// </summary>
	private void RewardLife() {
		// 일반 미션에 대한 처리
		if (AchiIndex < 0) {
			MSC.RewardLife(MyIndex, MissionNum, rewardLife);
		}
		// 업적 미션에 대한 처리
		else {
			if (MSC.RewardLife(MyIndex, MissionNum, AchiIndex, rewardLife)) {
				// The mission advances only when the reward call returns true and a next step
				// exists. With AchiIndex 2 and a list count of 3, 3 < 3 fails and nothing
				// advances.
				if (AchiIndex + 1 < MSC.GetListCount(MissionNum)) {
					MSC.AchiMissionUpDate(MyIndex, MissionNum, AchiIndex + 1);
				}
			}
		}
	}

	private void RewardChar() {
		MSC.RewardChar();
		SetActive(false);
	}

	public void SetActive(bool flag) {
		gameObject.SetActive(flag);
	}

	public void SetRewardLife(int num, int life) {
		MissionNum = num;
		AchiIndex = -1;
		rewardLife = life;
	}

	public void SetRewardLife(int num, int index, int life) {
		MissionNum = num;
		AchiIndex = index;
		rewardLife = life;
	}
}
