using UnityEngine;
using UnityEngine.UI;

public class LightCollider : MonoBehaviour
{
	private GamStats Stat;
	public bool entered;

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
		// Fires each physics step while an object named "Player" is inside, unless entered is
		// true.
		if(col.name=="Player" && !entered)
		{
				Stat.LoadMenu(2);
				Time.timeScale=0;		
		}
	}
}
