/*
 * Holds the level's shared state: the countdown, the kill tally, the player health slider and the
 * menu objects, and reacts to UI buttons. Update runs the timer and shows the game-over menu when
 * it expires. Enemies call CalculatePlayerHealth, which at zero swaps cameras and starts PLDie.
 * BtnAction dispatches by button name and checks which named menu is active, so one name can act
 * differently per menu. End states stop play by setting Time.timeScale to 0, and the play, resume,
 * replay, main and next buttons set it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamStats : MonoBehaviour {
public GameObject HeliRobot;
public GameObject JumpHeliRobot;
public GameObject smoke;
public   int kill_count;
public   Text  totalkill;
public   int targettoKill;
public   float timeleft;
public   Text timer;
public   Text RemainingTimeComp;
public   Text RemainingTimeOver;
public   GameObject[] Obj_Panels;
public   GameObject[] Level_Asset;
public GameObject [] Menues;
public   GameObject HudCanvas;

public GameObject msgbox;

public   UnityEngine.UI.Slider PlayerHP;
public   bool gameover;


public   GameObject PlayerCamera;
public   GameObject Die_Camera;

public   GameObject [] HeliRobotSelection;
public   GameObject [] playerSelection;
public GameObject audio_Obj;

public   AudioClip Die_SOund;
  public bool playerDie;

  public  float HP=100;
  public  bool objpanel=true;

public GameObject Dummy_wayp;
public GameObject Dummy_zombies;
	
	
	
	
	void Start()
	{
		objpanel=true;
		playerDie=false;
	 // Vehicle is stored 1-based: a saved 1 activates element 0.
	 HeliRobotSelection[PlayerPrefs.GetInt("Vehicle")-1].SetActive(true);
	 
	}
	
	void Update () 
	{
	        timeleft -= Time.deltaTime;
			 
             // Example: timeleft 125.7 gives mins 2 and secs floor(5.7) = 5, shown as 02:05.
             float  mins =  Mathf.Floor(timeleft / 60);
             float secs =  Mathf.Floor(timeleft - (mins * 60));
             timer.text = string.Format("{0:00}:{1:00}", mins, secs);
             RemainingTimeComp.text = string.Format("{0:00}:{1:00}", mins, secs);
             RemainingTimeOver.text = string.Format("{0:00}:{1:00}", mins, secs);
		     // gameover keeps the menu from loading twice. Once timeScale is 0, deltaTime is 0 and
		     // the countdown freezes.
		     if(timeleft <= 0 && !gameover)
		    {
		     mins =  0;
             secs =  0;
			 LoadMenu(2);
				Time.timeScale=0;
				gameover=true;
		    }
		  
	}


	public void LoadMenu(int index)
	{
		Menues[index].SetActiveRecursively(true);
	}
	
	public void UnLoadMenu(int index)
	{
		Menues[index].SetActiveRecursively(false);
	}

	public void CalculatePlayerHealth(float hp)
	{
		// GameObject.Find returns only active objects, so damage is ignored just while the pause
		// menu is shown.
		if(GameObject.Find("PauseMenu"))
		{

			return;
		}
		PlayerHP.value-=hp;

		// StartCoroutine runs PLDie up to its first yield at once, which sets playerDie, so later
		// hits skip this block.
		if(PlayerHP.value<=0 && !playerDie)
		{
		PlayerCamera.SetActive(false);
		Die_Camera.SetActive(true);
		HudCanvas.SetActive(false);
		if(audio_Obj)
		audio_Obj.SetActive(false);
	    
       StartCoroutine(PLDie());
	   

		}
	
	}
	
	
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so this stalls while timeScale is 0; playerDie is set before
	/// the wait, so the death steps run once.
	/// </summary>
	IEnumerator PLDie()
	{
		AdsTest._ShowAdmobIntertitial();
		print("print from PLDie ");
		if(!playerDie)
		{
			playerDie=true;
			yield return new WaitForSeconds(3);
		Debug.Log("Health Zero");
			LoadMenu(2);
			if(audio_Obj)
		audio_Obj.SetActive(false);
			Time.timeScale=0;
		}
	}

	public void ChkTarget()
	{
		if( GameObject.FindWithTag("Enemy"))
		{
		GetComponent<AudioSource>().PlayOneShot(Die_SOund);
		// Counts only while some active Enemy-tagged object exists. The label reads, for example,
		// 3/10 for kill_count 3 and targettoKill 10.
		kill_count++;
		
		totalkill.text=kill_count.ToString()+"/"+targettoKill.ToString();
		}
	}
	
	public void ChangeBool()
	{
		objpanel=false;
	}


	/// <summary>
	/// These checks are separate ifs, not one chain, so every matching block runs. Replay and Main
	/// act through whichever of PauseMenu, GameOver or LevelComplete is active.
	/// </summary>
	public void BtnAction(string name)
	{
		print("outside");
		if(name == "ok")
		{
			print("inside");
			Dummy_zombies.SetActive(false);
			Dummy_wayp.SetActive(false);
			
			HeliRobot.SetActive(false);
			JumpHeliRobot.SetActive(true);
			objpanel=false;
			StartCoroutine(waittojump());
			playerSelection[PlayerPrefs.GetInt("Vehicle")-1].SetActive(true);
			

		}
		if(name == "okmsg")
		{
			Destroy(msgbox);
		}
		if(GameObject.Find("MainMenu"))
		{
			
			if(name == "play")
			{
				print("print from play ");
				LoadMenu(1);
				UnLoadMenu(0);
				Time.timeScale=1;
			}
			else if(name == "More")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			}
			else if(name == "Rate")
			{
				Application.OpenURL("https://play.google.com/store/apps/developer?id=com.example.zombiegame");
			}
		}
		
		
		if(name == "Pause")
		{
			AdsTest.ShowUnityAdWhenReady();
			LoadMenu(0);
			audio_Obj.SetActive(false);
			HudCanvas.SetActive(false);
			Time.timeScale=0;
		}
		if(GameObject.Find("PauseMenu"))
		{
			if(name == "Replay")
			{
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale=1;
			}
			else if(name == "Main")
			{
				Application.LoadLevel(0);
				Time.timeScale=1;
			}
			else if(name == "Resume")
			{
				
				HudCanvas.SetActive(true);
				audio_Obj.SetActive(true);
				Time.timeScale=1;
				UnLoadMenu(0);
			}
		}
		if(GameObject.Find("GameOver"))
		{
			print("print from game over ");
			if(name == "Replay")
			{
				print("print from replay ");
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale=1;
			}
			else if(name == "Main")
			{
				Application.LoadLevel(0);
				Time.timeScale=1;
			}
			
		}
		
		if(GameObject.Find("LevelComplete"))
		{
			AdsTest._ShowAdmobIntertitial();
			
		// Runs on any button press in the level-complete menu, before the name is checked. At
		// level 3 with 3 unlocked it stores 4, after which the two values no longer match.
		if(Application.loadedLevel == PlayerPrefs.GetInt("unlockedLevels"))
		{
		PlayerPrefs.SetInt("unlockedLevels", PlayerPrefs.GetInt("unlockedLevels") + 1);
		}
			if(name == "Next")
			{
				print("print from Next ");
			Application.LoadLevel(Application.loadedLevel+1);
				Time.timeScale=1;
			}
			else if(name == "Main")
			{
				Application.LoadLevel(0);
				Time.timeScale=1;
			}
			
			else if(name == "Replay")
			{
				print("print from Replay ");
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale=1;
			}
		}
	}
	
	
	
	/// <summary>
	/// These waits use scaled time: the HUD and first level asset appear 0.8 s after ok, and the
	/// smoke 2 s after.
	/// </summary>
	IEnumerator waittojump()
	{

		
		yield return new WaitForSeconds(0.8f);
		Obj_Panels[0].SetActive(false);
		Level_Asset[0].SetActive(true);
		HudCanvas.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		smoke.SetActive(true);
	}
}
