// A stand-in for the leaderboard service, not a games-service SDK: it posts nowhere, it keeps the
// highest score posted in this run and says what it did.
using UnityEngine;

public class scriptLeaderboard : MonoBehaviour {

	public static scriptLeaderboard instance;
	static int highest;

	void Start(){
		instance=this;
	}

	public void OnAddScoreToLeaderBoard(){
		int score=PlayerPrefs.GetInt("score");
		if(score>highest)
			highest=score;
		print("Leaderboard: posted "+score+", highest "+highest);
	}
}
