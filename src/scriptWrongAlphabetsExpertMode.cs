using UnityEngine;

/// <summary>
/// A wrong letter in modes 1 and 3; the game manager calls Animate once on it, which shows it
/// mirrored.
/// </summary>
public class scriptWrongAlphabetsExpertMode : MonoBehaviour {

	public void Animate(){
		GetComponent<SpriteRenderer>().flipX=true;
	}//Animate

}//Main class
