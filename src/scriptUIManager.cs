using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the pause state and fills the game-over panel with the round's score and the mode's best.
/// </summary>
public class scriptUIManager : MonoBehaviour {

	public static bool gamePaused;
	public Text gameOverScoreText,gameOverBestScoreText;

	public void ShowGameOverData(){
		gameOverScoreText.text=PlayerPrefs.GetInt("score").ToString();
		if(PlayerPrefs.GetInt("mode")==0)
			gameOverBestScoreText.text=PlayerPrefs.GetInt("bestScoreEasy",0).ToString();
		if(PlayerPrefs.GetInt("mode")==1)
			gameOverBestScoreText.text=PlayerPrefs.GetInt("bestScoreMedium",0).ToString();
		if(PlayerPrefs.GetInt("mode")==3)
			gameOverBestScoreText.text=PlayerPrefs.GetInt("bestScoreHard",0).ToString();
	}//ShowGameOverData

}//Main class
