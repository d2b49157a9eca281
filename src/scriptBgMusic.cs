/*
 * Keeps one music object alive across scene loads: the first instance persists and later copies
 * destroy themselves.
 */
using UnityEngine;

public class scriptBgMusic : MonoBehaviour {

	public static scriptBgMusic instance;
	// Use this for initialization
	void Start () {
		if(instance==null){
		instance=this;
		DontDestroyOnLoad(gameObject);}
		else{
			Destroy(gameObject);
		}
	}

	
}
