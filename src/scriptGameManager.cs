/*
 * Runs a round. Start resets score, timer and speeds, has the spawner build the first grid, then
 * applies the stored mode's HUD, best score and speeds. The raycast script reports taps to
 * RightTouch and WrongTouch. A right tap scores, raises the cleanUp flag that scriptAlphabets
 * objects poll to destroy themselves, and queues NextSpawn, which grows the grid or, in practice
 * mode, picks a new size. Outside practice, a wrong tap or the timer reaching zero sets gameOver
 * and opens the game over panel two seconds later, while modes 1 and 3 animate random wrong
 * letters once a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class scriptGameManager : MonoBehaviour {

	scriptAlphabetSpawner scriptAlphabetSpawnerSF;
	[HideInInspector]public bool cleanUp;

	public Text timerText,scoreText,timerIncrementText,notification,bestScoreText;
	int timer,score,letterCounter,gridElement,bestScore,practiceScore,adCounter;
	public GameObject timerIncrement;

	[HideInInspector]
	public float minDescentSpeed,maxDescentSpeed;

	[SerializeField]GameObject GridHouse,WrongTouchDetector,scoreContainer,timeContainer,gameOverPanel,HUDpanel;
	GameObject[] letterHeap=new GameObject[2500];
	/// <summary>
	/// Static, so the raycast script reads these without a reference; Start resets wrongTouch and
	/// timeUp on each scene load.
	/// </summary>
	[HideInInspector]public static bool wrongTouch;
	[HideInInspector]public static bool rightTouch;
	[HideInInspector]public static bool timeUp;
	bool firstTapDone;
	float timerIncrementTextAlpha;

	public static bool gameOver;

	public GameObject skipButton;
	public GameObject myParticle;
	/// <summary>
	/// Index into the four letter colours: in mode 3 new letters read it in their Start to tint
	/// themselves, and lastColor keeps the next grid from repeating it.
	/// </summary>
	public int nextColor,lastColor;
	AudioSource AS;
	public GameObject topPadding,bottomPadding,pauseButton;
	public Sprite redPadding,yellowPadding,bluePadding,greenPadding;

	scriptPlaySound scriptPlaySoundRef;
	public Sprite yellowPauseButton,redPauseButton;

	string leaderBoardID="YOUR_LEADERBOARD_ID";


	public AudioClip tapRight,tapWrong;
	int successfullGridCounter;


	void Start () {
	timerIncrement.SetActive(false);
		scriptPlaySoundRef=Camera.main.GetComponent<scriptPlaySound>();
		AS=GetComponent<AudioSource>();


		nextColor=Random.Range(0,4);
		lastColor=nextColor;
		myParticle.SetActive(false);
		gameOver=false;
		HUDpanel.SetActive(true);
		gameOverPanel.SetActive(false);

		adCounter=PlayerPrefs.GetInt("adCounter");
		print("AD AT THE START:"+adCounter);



		// The run's score in prefs starts at 0, and SetScore rewrites it on each right tap outside
		// practice mode.
		PlayerPrefs.SetInt("score",0);
		Application.targetFrameRate=300;



		//DEFAULT SETTINGS OF ALPHABETS MOVEMENT PROPERTIES
		timeUp=false;
		minDescentSpeed=15;
		maxDescentSpeed=25;
		//DEFAULT UI SETTINGS


		timerIncrementText.enabled=false;
		notification.enabled=true;
		notification.text="How well can your eyes see?\nTap the different letter!";
	wrongTouch=false;
	timer=30;
	score=0;
		
		timerText.text="0:"+timer.ToString();
	scoreText.text=score.ToString();
	cleanUp=false;
		scriptAlphabetSpawnerSF=GetComponent<scriptAlphabetSpawner>();
		scriptAlphabetSpawnerSF.SpawnProcess();
		
	timerIncrementText.text="+ 1";
		CheckMode();
	}//void Start method ended here


	void CheckMode(){

		if(PlayerPrefs.GetInt("mode")==0){
			bottomPadding.GetComponent<Image>().overrideSprite=greenPadding;
			topPadding.GetComponent<Image>().overrideSprite=greenPadding;
			timerText.enabled=true;
			timerIncrementText.enabled=true;
			skipButton.SetActive(false);
			bestScoreText.text=PlayerPrefs.GetInt("bestScoreEasy",0).ToString();
			bestScore=PlayerPrefs.GetInt("bestScoreEasy",0);
		}

		else if(PlayerPrefs.GetInt("mode")==1){
			bottomPadding.GetComponent<Image>().overrideSprite=yellowPadding;
			topPadding.GetComponent<Image>().overrideSprite=yellowPadding;
			timerText.enabled=true;
			timerIncrementText.enabled=true;
			skipButton.SetActive(false);
			minDescentSpeed=20;
			maxDescentSpeed=30;
			bestScoreText.text=PlayerPrefs.GetInt("bestScoreMedium",0).ToString();
			bestScore=PlayerPrefs.GetInt("bestScoreMedium",0);
		}
		if(PlayerPrefs.GetInt("mode")==2){
			practiceScore=PlayerPrefs.GetInt("practiceScore",0);
			scoreText.text=practiceScore.ToString();
			timerText.enabled=false;
			timerIncrementText.enabled=false;
			skipButton.SetActive(true);
			scoreContainer.GetComponent<RectTransform>().anchoredPosition=new Vector3(0,-100,0);
			timeContainer.SetActive(false);
			bestScoreText.text=PlayerPrefs.GetInt("bestScore",0).ToString();
			bestScore=PlayerPrefs.GetInt("bestScore",0);
		}

			if(PlayerPrefs.GetInt("mode")==3){
			timerText.enabled=true;
			timerIncrementText.enabled=true;
			skipButton.SetActive(false);
			minDescentSpeed=20;
			maxDescentSpeed=30;
			SetPaddingColor();
			bestScoreText.text=PlayerPrefs.GetInt("bestScoreHard",0).ToString();
			bestScore=PlayerPrefs.GetInt("bestScoreHard",0);
		}

	}//Check mode
	void SetPaddingColor(){
		switch(nextColor){
		case 0:
			bottomPadding.GetComponent<Image>().overrideSprite=bluePadding;
			topPadding.GetComponent<Image>().overrideSprite=bluePadding;
			break;

		case 1:	bottomPadding.GetComponent<Image>().overrideSprite=greenPadding;
			topPadding.GetComponent<Image>().overrideSprite=greenPadding;
			break;

		case 2:	bottomPadding.GetComponent<Image>().overrideSprite=yellowPadding;
			topPadding.GetComponent<Image>().overrideSprite=yellowPadding;
			break;

		case 3:	bottomPadding.GetComponent<Image>().overrideSprite=redPadding;
			topPadding.GetComponent<Image>().overrideSprite=redPadding;
			break;
		}
	}//change paddings
	
	 // Update is called once per frame
	void Update () {


		
		//Controls increment text fade in
		if(timerIncrementText.enabled){
			timerIncrementTextAlpha+=1;
			timerIncrementText.color=new Color(1f,1f,1f,timerIncrementTextAlpha);

		}
	

	}//Void Update

	void CallInterstitial(){




		// adCounter alternates 0 and 1 across game overs and is kept in prefs, so a request and a
		// show take turns even across sessions. At 1 the ad is shown, the counter is set to -1 and
		// the increment brings it back to 0, while a stored value above 1 matches neither branch
		// and keeps rising.
		if(adCounter==0){

			scriptAdManager.instance.ReqInt();
			Debug.Log("Admob Interstitial Requested");
			
		}
		if(adCounter==1){
			
			scriptAdManager.instance.ShowInt();
			Debug.Log("Admob Interstitial Shown");
			adCounter=-1;
		}

		adCounter++;
		PlayerPrefs.SetInt("adCounter",adCounter);
		Debug.Log("AD COUNTER VALUE RIGHT NOW: "+adCounter);

	}//Void CallInterstitial


	public void RightTouch(){

		// Every third right tap adds 2 seconds, and the SetTimer call then takes one off. So timer
		// 20 becomes 21, a net gain of one second.
		successfullGridCounter++;
		scriptPlaySoundRef.RightTap();

		rightTouch=true;
		WrongTouchDetector.SetActive(false);
		// Objects tagged parent are destroyed after a second; the letters go through the cleanUp
		// flag set below.
		foreach(GameObject part in GameObject.FindGameObjectsWithTag("parent")){
			Destroy(part,1);
		}
		if(successfullGridCounter==3){
			timer+=2;
			SetTimer();
			successfullGridCounter=0;
			EnableTimerIncrementText();
		}
		score++;
		SetScore();
		if(PlayerPrefs.GetInt("mode")!=2)
		scoreText.text=score.ToString();



		cleanUp=true;
		// The countdown starts only with the first right tap, and CancelInvoke keeps a single
		// repeating SetTimer.
		if(firstTapDone==false){
			firstTapDone=true;
			CancelInvoke("SetTimer");
			notification.enabled=false;
			InvokeRepeating("SetTimer",1,1);

		}

		Invoke("NextSpawn",0f);


		if(PlayerPrefs.GetInt("mode")==1 || PlayerPrefs.GetInt("mode")==3){
			letterCounter=0;
			Invoke("GetChildren",2f);
			// NextSpawn has not run yet, so gridSize still holds the old size and the +1 matches
			// the grid about to be built: 8 gives 81 for a 9×9 grid.
			gridElement=(int)((scriptAlphabetSpawnerSF.gridSize+1)*(scriptAlphabetSpawnerSF.gridSize+1));
		}


		if(PlayerPrefs.GetInt("mode")!=2)	{
			minDescentSpeed+=2;
			maxDescentSpeed+=2;
		}




	}//Right touch

	void SetScore(){
		if(PlayerPrefs.GetInt("mode")==0){
			PlayerPrefs.SetInt("score",score);
			// bestScore is read only in CheckMode, so once beaten, the stored best is rewritten on
			// every later right tap of the run.
			if(score>bestScore){
				PlayerPrefs.SetInt("bestScoreEasy",score);
				bestScoreText.text=PlayerPrefs.GetInt("bestScoreEasy",0).ToString();
			}
				
		}
		if(PlayerPrefs.GetInt("mode")==1){
			PlayerPrefs.SetInt("score",score);
			if(score>bestScore){
				PlayerPrefs.SetInt("bestScoreMedium",score);
				bestScoreText.text=PlayerPrefs.GetInt("bestScoreMedium",0).ToString();
			}
				
		}

		if(PlayerPrefs.GetInt("mode")==3){
			PlayerPrefs.SetInt("score",score);
			if(score>bestScore){
				PlayerPrefs.SetInt("bestScoreHard",score);
				bestScoreText.text=PlayerPrefs.GetInt("bestScoreHard",0).ToString();
			}
				
		}

	}//Set Score

	void EnableTimerIncrementText(){
		if(PlayerPrefs.GetInt("mode")!=2){
		timerIncrement.SetActive(true);
		// The increment marker stays visible for 0.3 seconds.
		Invoke("DisableTimerIncrementText",0.3f);
	

	}
	}//EnableTimerIncrementText()

	void DisableTimerIncrementText(){
		print("DISABLING SHIT");
		if(PlayerPrefs.GetInt("mode")!=2){
			print("DISABLING SHIT");
			timerIncrement.SetActive(false);
			}
		
	}//void DisableTimerIncrement

	public void WrongTouch(){
		scriptPlaySoundRef.WrongTap();
		// Outside practice a wrong tap ends the run: the flag blocks further taps and stops the
		// countdown, and the score goes to the leaderboard. Letters clean up at 1.8 seconds and
		// the panel opens at 2.
		if(PlayerPrefs.GetInt("mode")!=2){	
		wrongTouch=true;
		notification.text="Wrong One!";
		notification.enabled=true;
		print("BEST SCORE: "+PlayerPrefs.GetInt("bestScore"));
			scriptLeaderboard.instance.OnAddScoreToLeaderBoard();
		Invoke("CleanUp",1.8f);

		gameOver=true;
		Invoke ("GameOver",2f);
	}//if not practice

		else{
			// In practice mode a wrong tap only shows the notice for a second.
			notification.text="Wrong One!";
			notification.enabled=true;
			Invoke("DisableNotification",1);
		}
	}//Wrong touch
	void GameOver(){

		myParticle.SetActive(true);
		gameOverPanel.SetActive(true);
		HUDpanel.SetActive(false);
		GetComponent<scriptUIManager>().ShowGameOverData();
		CallInterstitial();

	}//Void Game Over

	void DisableNotification(){
		notification.enabled=false;
	}

	void SetTimer(){
		if(PlayerPrefs.GetInt("mode")!=2){
					if(wrongTouch==false){
				// A timer already at zero is left untouched, so the game over fires once.
				if(timer>0){
					timer--;
					// Two-digit seconds print as they are and single digits get a leading zero, so
					// 5 shows as 0:05.
					if(timer>9){
						timerText.text="0:"+timer.ToString();
					}
		else if(timer>0 && timer<=9){
			timerText.text="0:0"+timer.ToString();
		}
		else{
			timeUp=true;
			timerText.text="0:00";
			notification.text="Time's up!";
			notification.enabled=true;
			gameOver=true;
			//Time gets complete when 0

				Invoke("CleanUp",1.8f);

				Invoke ("GameOver",2f);


		}//else time is up

		}//If time >0 ends here

		}//If Touch is false
		}//if not practice
		
	}//Set TIMER

	void CleanUp(){
		
		cleanUp=true;		
	}//CleanUp

	void NextSpawn(){
		
		if(PlayerPrefs.GetInt("mode")!=2){

		ChooseNextColor();
			}//If Mode
		else{
			

			// Practice mode picks a fresh size from 7 to 14 instead of growing, and resets camera
			// and detector before the spawn.
			scriptAlphabetSpawnerSF.gridSize=Random.Range(7,15);
			scriptAlphabetSpawnerSF.PracticeModeResetup();
			scriptAlphabetSpawnerSF.SpawnProcess();
			WrongTouchDetector.SetActive(true);
			// Each new practice grid counts one; Skip subtracts one first, so a skip leaves the
			// practice score unchanged.
			practiceScore++;
			scoreText.text=practiceScore.ToString();
			PlayerPrefs.SetInt("practiceScore",practiceScore);
		}//IF

	}//NextSpawn

	void ChooseNextColor(){
		if(PlayerPrefs.GetInt("mode")==3){
			nextColor=Random.Range(0,4);

			// Redraws by recursion until the colour differs from the last grid's, then grows the
			// grid by one and matches the paddings to the new colour.
			if(nextColor!=lastColor){
				print("NEXT COLOR: "+nextColor);
				lastColor=nextColor;
				scriptAlphabetSpawnerSF.gridSize+=1;
				scriptAlphabetSpawnerSF.SpawnProcess();
				WrongTouchDetector.SetActive(true);
				SetPaddingColor();
				
			}
			else{
				print("SAME COLOR CHOSEN");
				ChooseNextColor();
			}
		}
		else{
			scriptAlphabetSpawnerSF.gridSize+=1;
			scriptAlphabetSpawnerSF.SpawnProcess();
			WrongTouchDetector.SetActive(true);
		}//if-else mode

	}//ChooseNextColor

	void MainMenu(){
		// Loads scene 0 of the build list.
		Application.LoadLevel(0);
	}

	



	void GetChildren(){
		// Gathers the current wrong letters into letterHeap from index 0 for Animate to pick from.
		rightTouch=false;
		foreach(GameObject part in GameObject.FindGameObjectsWithTag("wrong")){
			if(letterCounter<=gridElement){
				letterHeap[letterCounter]=part;
				letterCounter++;
			}


		}


		// One repeat at a time, so one letter a second animates after every find.
		CancelInvoke("Animate");
		InvokeRepeating("Animate",0.01f,1f);



	}//GetChildren
	

	void Animate(){
		if(!gameOver){
			// A slot already animated or never filled is skipped by drawing again, while a slot in
			// range still holds an object.
			int randomObjectToSetAnimation=Random.Range(0,gridElement);
			if(letterHeap[randomObjectToSetAnimation]!=null){
				letterHeap[randomObjectToSetAnimation].GetComponent<scriptWrongAlphabetsExpertMode>().Animate();
				letterHeap[randomObjectToSetAnimation]=null;
			}
			else if(System.Array.FindIndex(letterHeap,0,gridElement,letter=>letter!=null)>=0){
				Animate();
			}

		}
	}//Animate

	public void Skip(){
		practiceScore--;
		RightTouch();
		// The button is disabled for half a second so repeated presses cannot skip several grids.
		skipButton.GetComponent<Button>().interactable=false;
		Invoke("EnableSkip",0.5f);
	}//Void Skip

	void EnableSkip(){
		skipButton.GetComponent<Button>().interactable=true;
	}
}//Main class
