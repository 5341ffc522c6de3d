using UnityEngine;

public class PositionSetting : MonoBehaviour
{

	// This Script Is For Level Intro

	public GameObject myplayer;
	public GameObject Playerpos;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Playerpos's local pose is copied as myplayer's world pose every frame.
		myplayer.transform.position=Playerpos.transform.localPosition;
		myplayer.transform.rotation=Playerpos.transform.localRotation;
	}
}
