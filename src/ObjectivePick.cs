using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ObjectivePick : MonoBehaviour
{
	private GamStats Stat;
	public GameObject camera_dummy;
	public GameObject Dumm_Player;
	public GameObject Player;

	public GameObject playercam;
	public GameObject objectivepicked;
	public GameObject audio_Obj;
	public GameObject HudCanvas;
	// Use this for initialization
	void Start () 
	{
		Stat=GameObject.Find("GameStats").GetComponent<GamStats>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerStay(Collider col)
	{
		if(col.name=="Player")
		{
			camera_dummy.SetActive(true);
			Dumm_Player.SetActive(true);
			Player.SetActive(false);
			playercam.SetActive(false);
			
			StartCoroutine(wait());
		}
	}
	
	
	IEnumerator wait()
	{
		yield return new WaitForSeconds(4);
		
		Stat.LoadMenu(1);
		objectivepicked.SetActive(false);
		HudCanvas.SetActive(false);
		if(audio_Obj)
		audio_Obj.SetActive(false);
		
		
		
		// Raises the stored unlock to at least this level: a stored 2 at level 4 becomes 4.
		if(PlayerPrefs.GetInt("unlockedLevels")<Application.loadedLevel)
		{
		PlayerPrefs.SetInt("unlockedLevels", Application.loadedLevel);
		}
		Time.timeScale=0;
	}
}
