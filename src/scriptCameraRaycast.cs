/*
 * Polls each frame for a press, casts a 2D ray at the touched world point and reports hits on
 * objects tagged right or wrong to the game manager.
 */
using UnityEngine;

public class scriptCameraRaycast : MonoBehaviour {

	scriptGameManager scriptGameManagerSF;

	void Start () {
		scriptGameManagerSF=GameObject.FindGameObjectWithTag("handler").GetComponent<scriptGameManager>();

	}//Start
	
	void TouchDetect(){
	
		if(Input.GetMouseButtonDown(0) && !scriptGameManager.wrongTouch  && !scriptGameManager.timeUp && !scriptUIManager.gamePaused)
		{
			
		Vector3 temp=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// A zero direction makes the cast test only colliders under the point itself.
		RaycastHit2D castObject=Physics2D.Raycast(temp,Vector2.zero);
		if(castObject){
		if(castObject.collider.gameObject.tag=="right"){

			scriptGameManagerSF.RightTouch();
		}
		if(castObject.collider.gameObject.tag=="wrong"){
			scriptGameManagerSF.WrongTouch();

		}
			//CastObject execution complete
		}//if casObject

		}//if input

	}//TouchDetect()

	void Update () {
	TouchDetect();
	}//Update

}//Main class
