using UnityEngine;

/// <summary>
/// One letter in the grid; removes itself once the game manager raises cleanUp.
/// </summary>
public class scriptAlphabets : MonoBehaviour {

	scriptGameManager scriptGameManagerSF;
	float descentSpeed;

	float alphabetAlpha;

	SpriteRenderer alphabetSprite;
	Color[] colors=new Color[4];
	int animationType;

	void Start(){
		
		colors[0]=new Color32(73,189,184,255);
		colors[1]=new Color32(60,140,60,255);
		colors[2]=new Color32(170,200,30,255);
		colors[3]=new Color32(225,0,30,255);
		
		

		alphabetAlpha=1;
	
	// The int overload excludes 4, giving 0 to 3.
	animationType=Random.Range(0,4);
		scriptGameManagerSF=GameObject.FindGameObjectWithTag("handler").GetComponent<scriptGameManager>();
		descentSpeed=Random.Range(scriptGameManagerSF.minDescentSpeed,scriptGameManagerSF.maxDescentSpeed);
		alphabetSprite=GetComponent<SpriteRenderer>();

		// Mode 3 tints letters with the manager's current colour index, which must stay within 0
		// to 3.
		if(PlayerPrefs.GetInt("mode")==3)
		alphabetSprite.color=colors[scriptGameManagerSF.nextColor];
		else
			alphabetSprite.color=Color.black;

	}//Void Start

	void Update(){
		
		CheckForCleanUp();
	

	}//Void Update

	//ONE TIME PROCESSES ARE LISTED BELOW

	void SpawnEffect(){
	}//SpawnEffect

	void CheckForCleanUp(){
		//Continuously checks whether the boolean variable in sent from Game Manager script
		//If yes, it self destructs itself
		if(scriptGameManagerSF.cleanUp){
			CleanUpWithAnimation();
		}//if

	}//End of CheckForCleanUp

	void CleanUpWithAnimation(){

		Invoke("SelfDestruct",0f);

	}//Clean Up with Animation

	void SelfDestruct(){
		// The first letter to destroy itself clears the flag, so the other letters stop seeing it
		// set.
		scriptGameManagerSF.cleanUp=false;
		Destroy(gameObject);
	}//Self Destruct

}
