/*
 * Plays the level intro on a timer, then hands control to the player. switching waits 8 s, swaps
 * to the second camera and shows the briefing text. 13 s later it swaps to the third camera and
 * robot. 3 s after that it removes the intro objects, calls GamStats.ChangeBool and enables the
 * player and HUD.
 */
using UnityEngine;
using System.Collections;

public class ObjManager : MonoBehaviour {

public GameObject[] cams;
public GameObject[] Robot;
public GameObject obj_Panel;// Mission Briefing Panel
public GameObject[] PlayerAsset;
public GameObject Canvasobj;
public GameObject Obj_Text;
public GameObject smoke;
public GameObject Dummy_Zombies;
public GameObject Dummy_Wp;
GamStats stat;
	// Use this for initialization
	void Start () {
	
		StartCoroutine(switching());
		stat=FindObjectOfType<GamStats>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	IEnumerator switching() 
	{ 
		yield return new WaitForSeconds(8);
		cams[0].SetActive(false);
		cams[1].SetActive(true);
		Obj_Text.SetActive(true);
		yield return new WaitForSeconds(13);
		cams[1].SetActive(false);
		cams[2].SetActive(true);
		Robot[0].SetActive(false);
		Robot[1].SetActive(true);
		yield return new WaitForSeconds(3);
		cams[2].SetActive(false);
		obj_Panel.SetActive(false);
		Destroy(Dummy_Zombies);
		Destroy(Dummy_Wp);
		stat.ChangeBool();
		PlayerAsset[0].SetActive(true);
		Canvasobj.SetActive(true);
		if(smoke)
		smoke.SetActive(true);
	}
	
	
}
