/*
 * Flies a craft through Points in inspector order and then holds at the last one; after
 * MoveTowardsPlayer it heads for Player instead. Its normal and attack flags are static, so every
 * HeliWay shares them and one call switches all of them. Unlike the ground enemies, it keeps its
 * own height and never restarts its route.
 */
using UnityEngine;

public class HeliWay : MonoBehaviour {
 
	public float moveSpeed = 3f;
	public int rotationSpeed = 120;
  	private float next;
	public Transform Player;
	Transform targetobj;
	public float stop;
	public Transform myTransform;     
	public GameObject[] Points;
    int  index;
    public GameObject currentPoint;
	public GameObject PlayerDirection;
    public static bool normal;
	public float range = 100f;
	public float range2 = 100f;
	public static bool attack=false;
	void Start () 
	{		
		myTransform = gameObject.transform;
		index=0;
		currentPoint = Points[index];	
		targetobj=currentPoint.transform;
		normal=true;
		attack=false;		
	}
	
	
	void Update () 
	{

		if(normal)
		{
			float distance = Vector3.Distance(myTransform.position,targetobj.position);
			// Between range and range2 it only turns; within range it flies until stop; within
			// stop it moves on to the next point.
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
				index ++;
				// Past Length-1, currentPoint is kept, so the craft holds at Points[Length-1]
				// while index keeps rising each frame.
				if(index > Points.Length-1)
				{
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
			float distance = Vector3.Distance(myTransform.position,Player.position);
			// In attack it flies toward Player until within stop and then simply halts; it has no
			// closer-range branch.
			if(distance<=range2 && distance>=stop)
			{
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(Player.position-myTransform.position),rotationSpeed*Time.deltaTime);
				myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(Player.position-myTransform.position),rotationSpeed*Time.deltaTime);
				myTransform.position+=myTransform.forward*moveSpeed*Time.deltaTime;
				this.myTransform.GetComponent<Animation>().Play("run");

			}
		}



	}
	
	public void MoveTowardsPlayer()
	{ 
		attack =true;
		normal=false;
		currentPoint=PlayerDirection;
		targetobj=currentPoint.transform;
		// This one Slerp step turns the craft toward Player on the call itself, before the next
		// Update.
		myTransform.rotation=Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(Player.position-myTransform.position),rotationSpeed*Time.deltaTime);
	
	}

}
