/*
 * Patrols a terrain-bound enemy through Points in inspector order, looping back to the first.
 * After MoveTowardsPlayer it chases the player and drains their health through GamStats, using
 * legacy Animation clips. The flags normal and attack are static and shared by all IdleAI
 * instances. Update snaps the body to the terrain, then runs the patrol or attack branch. Start
 * doubles as the lap reset, so calling it also returns every instance to patrol.
 */
using UnityEngine;
using System.Collections;

public class IdleAI : MonoBehaviour {
 
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;
  	private float next;
	public Transform Player;
	public Transform RobotPlayer;
	Transform targetobj;
	public float stop;
	public Transform myTransform;     
	public GameObject[] Points;
    int  index;
    public GameObject currentPoint;
    public static bool normal;
	public float range = 100f;
	public float range2 = 100f;
	public static bool attack=false;

	public float Damage_hp;
	public AudioClip Shoot_Sound;
	public GameObject shootSound;
	public AudioClip hit_Sound;
	private GamStats stats;
	public bool isCalled;


	
	void Start () {
		
		myTransform = gameObject.transform;
		// index goes back to 0, so each lap starts again from Points[0].
		index=0;
		currentPoint = Points[index];	
		targetobj=currentPoint.transform;
		normal=true;
		attack=false;
		stats=GameObject.FindObjectOfType<GamStats>();
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 pos=transform.position;
		// Terrain height is local, so the terrain's world y is added to place the body on the
		// ground.
		pos.y=Terrain.activeTerrain.SampleHeight(transform.position)+Terrain.activeTerrain.transform.position.y;
		transform.position=pos;


		if(normal)
		{
			

			// Patrol keeps moveSpeed as set, 3 by default. The attack branch raises it to 8, and
			// nothing lowers it again.
			float distance = Vector3.Distance(myTransform.position,targetobj.position);
			if(distance<=range2 && distance>=(range))
			{
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position-myTransform.position),rotationSpeed*Time.deltaTime);
			}
			
			else if(distance<=range && distance>stop)
			{
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position-myTransform.position),rotationSpeed*Time.deltaTime);
				myTransform.position+=myTransform.forward*moveSpeed*Time.deltaTime;
			}
			
			else if(distance<=stop)
			{
				// Example with 4 points: reaching Points[3] makes index 4, so Start runs and the
				// next target is Points[0].
				index ++;
				if(index > Points.Length-1)
				{
					Start();
				}
				else
				{
					currentPoint=Points[index];	
				}
				targetobj=currentPoint.transform;
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetobj.position-myTransform.position),rotationSpeed*Time.deltaTime);
			}
		}
		
		else if(attack)
		{
			moveSpeed=8;
			float distance = Vector3.Distance(myTransform.position,Player.position);
			
			if(distance<=range2 && distance>=stop)
			{
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(Player.position-myTransform.position),rotationSpeed*Time.deltaTime);
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(Player.position-myTransform.position),rotationSpeed*Time.deltaTime);
				myTransform.position+=myTransform.forward*moveSpeed*Time.deltaTime;
				// This plays each frame while chasing; calling Animation.Play on a clip that is
				// already playing does not rewind it.
				this.myTransform.GetComponent<Animation>().Play("shamble");

			}
			
			else if(distance<=20f)
			{
				// Reached when closer than stop or farther than range2, and within 20; Damage_hp
				// is taken per second.
				Debug.Log("distance"+distance);
				myTransform.LookAt(RobotPlayer);			
				// PlayMode.StopAll halts the shamble clip and any other clip before attack2 plays.
				myTransform.GetComponent<Animation>().Play("attack2", PlayMode.StopAll);
				
				Decrese_Hp();
				if(!shootSound.GetComponent<AudioSource>().isPlaying)
				{
				}
				StartCoroutine(sparkplayer());

			
			}
		
		}

	}
	
	public void MoveTowardsPlayer()
	{
		attack =true;
		normal=false;
		Debug.Log("I called by message");
	}
	
	
	public void Decrese_Hp()
	{
		stats.CalculatePlayerHealth(Damage_hp*Time.deltaTime);
	}
	
	IEnumerator sparkplayer()
	{
		if(!isCalled)
		{
			// isCalled is per instance, so each enemy holds its own five-second run, and extra
			// starts during it end at once.
			isCalled=true;
			yield return new WaitForSeconds(4);
			
			yield return new WaitForSeconds(1);
			isCalled=false;
		}
		
	}

}
