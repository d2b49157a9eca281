/*
 * Builds the letter grids from the stored mode. On start it picks grid size, camera zoom and the
 * wrong-tap detector's size and place. Each SpawnProcess call then fills a square grid centred on
 * the origin with copies of one wrong letter and a single right letter, all parented under
 * GridHouse. The game manager drives it by growing gridSize between calls, or in practice mode by
 * setting a new size and calling PracticeModeResetup first. The same index picks from
 * wrongLetterGroup and rightLetterGroup, so the two arrays pair up entry by entry.
 */
using UnityEngine;

public class scriptAlphabetSpawner : MonoBehaviour {

	public GameObject GridHouse;
	public GameObject[] wrongLetterGroup,rightLetterGroup;
	float col,row;
	float spawnCount;

	float IncrementalValue = 1f;
	float negativeBound;
	float positiveBound;

	GameObject temp;
	int randomCell;

	[HideInInspector]
	public float gridSize;
	int elementChosenForSpawn;
	int lastChosenElement;

	BoxCollider2D wrongTouchDetector;
	[SerializeField]GameObject wrongTouchGameObject;


	float wrongTouchDetectorOffset,cameraOffset;
	void Start(){
		wrongTouchDetector =wrongTouchGameObject.GetComponent<BoxCollider2D>();
		CheckMode();
	}//Start



	/// <summary>
	/// Mode 0 gives a 3×3 grid and modes 1 and 3 share one 8×8 setup. Mode 2 gives a random size,
	/// and any other stored mode leaves gridSize at 0.
	/// </summary>
	void CheckMode(){
		if(PlayerPrefs.GetInt("mode")==0){
			gridSize=3;
			Camera.main.orthographicSize=2;
			CheckResolutionNormalMode();
			wrongTouchDetector.size=new Vector2(0.12f,0.12f);
			wrongTouchGameObject.transform.position=new Vector3 (0,-0.12f,0);
			wrongTouchDetectorOffset=0.06f;
			cameraOffset=0.08f;
		}

		if(PlayerPrefs.GetInt("mode")==1){
			Camera.main.transform.position=new Vector3(Camera.main.transform.position.x,0.6f,Camera.main.transform.position.z);
			gridSize=8;
			Camera.main.orthographicSize=7.5f;
			CheckResolutionExpertMode();
			wrongTouchDetector.size=new Vector2(0.4f,0.4f);
					wrongTouchGameObject.transform.position=new Vector3 (0,-0.18f,0);
			wrongTouchDetectorOffset=0.06f;
			cameraOffset=0.08f;

		}

			if(PlayerPrefs.GetInt("mode")==3){
			Camera.main.transform.position=new Vector3(Camera.main.transform.position.x,0.6f,Camera.main.transform.position.z);
			gridSize=8;
			Camera.main.orthographicSize=7.5f;
			CheckResolutionExpertMode();
			wrongTouchDetector.size=new Vector2(0.4f,0.4f);
			wrongTouchGameObject.transform.position=new Vector3 (0,-0.18f,0);
			wrongTouchDetectorOffset=0.06f;
			cameraOffset=0.08f;

		}

		if(PlayerPrefs.GetInt("mode")==2){
			// Integer Random.Range excludes the top, so gridSize is 7 to 14; at 10 the camera sits
			// at y 1 with size 10 and the detector is 0.5 square. Both offsets stay 0 in this
			// mode, so SpawnProcess does not raise the camera.
			gridSize=Random.Range(7,15);
			Camera.main.transform.position=new Vector3(Camera.main.transform.position.x,(gridSize/10),Camera.main.transform.position.z);
			Camera.main.orthographicSize=gridSize;
			wrongTouchDetector.size=new Vector2(gridSize/20f,gridSize/20f);
			wrongTouchGameObject.transform.position=new Vector3(0,-1f,0);
			print("PRACTICE MODE");
		}
	}

	public void PracticeModeResetup(){
		Camera.main.orthographicSize=gridSize;
		Camera.main.transform.position=new Vector3(Camera.main.transform.position.x,(gridSize/10),Camera.main.transform.position.z);
		wrongTouchDetector.size=new Vector2(gridSize/20f,gridSize/20f);
		wrongTouchGameObject.transform.position=new Vector3(0,-1f,0);

	}

	void CheckResolutionExpertMode(){

		//Setting Camera Size for different solution screens
		if(Screen.width>400){
			Camera.main.orthographicSize =7;
		}
		// A width of exactly 390 or 400 matches no branch, so the size set just before stays.
		if(Screen.width>390 && Screen.width<400){
			Camera.main.orthographicSize=7.5f;
		}

		if(Screen.width<390){
			Camera.main.orthographicSize =8f;
		}
	}

	void CheckResolutionNormalMode(){
		if(Screen.width>400){
			Camera.main.orthographicSize=2;
		}

		if(Screen.width>390 && Screen.width<400){
			Camera.main.orthographicSize=2;
		}

		if(Screen.width<390)
		{
			Camera.main.orthographicSize=2.5f;
		}

	}


	public void SpawnProcess(){


		// These add to the current values, so the detector widens by 0.05 and the camera rises by
		// cameraOffset with every grid.
		wrongTouchDetector.size=new Vector2(wrongTouchDetector.size.x+0.05f,wrongTouchDetector.size.y+0.05f);
		Camera.main.transform.position=new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y+cameraOffset,Camera.main.transform.position.z);
		wrongTouchGameObject.transform.position=new Vector3 (0,transform.position.x-wrongTouchDetectorOffset,0);
		SetGrid();
		SetCameraSize();
		// Reset after spawning, so the next grid numbers its cells from 0 again; the first grid
		// relies on the field's default of 0.
		spawnCount=0;

	}//Spawn Process ends here


	void SetGrid(){
		//Grid Process determines the grid for spawning

		negativeBound=-1* ((gridSize/2)-0.5f);
		positiveBound=1*((gridSize/2)-0.5f);

		SpawnAlphabets();

	
	}//Grid Process

	void SpawnAlphabets(){
		//Spawn Process determines the spawn of Alphabets
		elementChosenForSpawn=Random.Range(0,wrongLetterGroup.Length);

		// Redraws by recursion until the index differs from the previous grid's; since
		// lastChosenElement starts at 0, the first grid also skips index 0.
		if(lastChosenElement!=elementChosenForSpawn){
			lastChosenElement=elementChosenForSpawn;
			
		// Cells are numbered in spawn order, columns outer and rows inner, from the bottom-left.
		// In a 3×3 grid, randomCell 4 is the centre cell (0,0).
		randomCell= (int)Random.Range(1f,gridSize*gridSize);
		for(col=negativeBound;col<=positiveBound;col+=IncrementalValue){
			for(row=negativeBound;row<=positiveBound;row+=IncrementalValue)
			{
				if(spawnCount!=randomCell)
				{
					temp=Instantiate(wrongLetterGroup[elementChosenForSpawn],new Vector3(col,row,0),Quaternion.identity);
				}
				else if(spawnCount==randomCell)
				{
					// The right letter sits at z -1, in front of the wrong letters at z 0.
					temp=Instantiate(rightLetterGroup[elementChosenForSpawn],new Vector3(col,row,-1),Quaternion.identity);
				}

				temp.transform.SetParent(GridHouse.transform);
				spawnCount++;
				
			}//Inner For
			
			}//End of Outer For

	}//Proceed to instatiate

	else {
		print("SAME NUMBERS GENERATED");
		SpawnAlphabets();
	}

	}//Spawn Process

	void SetCameraSize(){
		//After spawning all the required Alphabets, we just increase the camera size
		Camera.main.orthographicSize+=1;
	}


	

}//Main CLASS
