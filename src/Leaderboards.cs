using UnityEngine;

/// <summary>
/// Board 1 and 2 hold the saved totals of map 1 and map 2.
/// </summary>
public class Leaderboards : MonoBehaviour {

	public void submitScore1(){
		LeaderboardService.Report(1,PlayerPrefs.GetInt("total1",0));
	}

	public void submitScore2(){
		LeaderboardService.Report(2,PlayerPrefs.GetInt("total2",0));
	}

	public void show1(){
		LeaderboardService.Show(1);
	}

	public void show2(){
		LeaderboardService.Show(2);
	}
}
