/*
 * Tracks whether the player is shooting through Shoot and Not_Shoot, and stores the sensitivity
 * slider's value in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class gunshoot : MonoBehaviour {

	public bool is_shooting;
	public Slider sensivity_slider;


	// Use this for initialization
	void Start () {
		is_shooting = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Shoot(){
		is_shooting = true;
		foreach(GameObject HittableObject in FindObjectsOfType(typeof(GameObject)) as GameObject[]){
			if(HittableObject.tag == "Enemy"){
			}
		}
	}

	public void Not_Shoot(){
		is_shooting = false;
	}

	public void SensivitySlider(){
		// Any code that reads this value back must use this exact key, with this spelling.
		PlayerPrefs.SetFloat("sensivity", sensivity_slider.value);
	}
}
