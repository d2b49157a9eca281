using UnityEngine;

/// <summary>
/// Plays the tap sounds through the camera's audio source.
/// </summary>
public class scriptPlaySound : MonoBehaviour {

	public AudioClip tapRight,tapWrong;
	AudioSource AS;

	void Start(){
		AS=GetComponent<AudioSource>();
	}//Start

	public void RightTap(){
		AS.PlayOneShot(tapRight);
	}

	public void WrongTap(){
		AS.PlayOneShot(tapWrong);
	}

}//Main class
