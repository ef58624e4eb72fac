/*
 * Makes a navigation agent chase the object named "Player" every frame, and switches an idle
 * animation on when it is within 2 units. Both references come from GameObject.Find in Start, so
 * the player must exist by then.
 */
using UnityEngine;

public class SenpaiBehavior : MonoBehaviour 
{
	public GameObject Target;
	
	public Transform PlayerTar;
	
	
	private NavMeshAgent Agent;
	
	Animator anim;
	
	
	void Start()
	{
		Target = GameObject.Find("Player");
		
		PlayerTar = GameObject.Find ("Player").transform;
		
		anim = GetComponent<Animator>();
		
		Agent = GetComponent<NavMeshAgent>();
	}
	
	void Update()
	{
		Agent.SetDestination(Target.transform.position);
		
		Idle ();
	}
	
	void Idle()
	{
		if (PlayerTar) 
		{
			float Dist = Vector3.Distance (PlayerTar.position, transform.position);
			
			// At exactly 2 units both checks run and the second one wins, leaving Idle false.
			if (Dist <= 2)
			{
				anim.SetBool ("Idle", true);
			}
			
			if (Dist >= 2)
			{
				anim.SetBool ("Idle", false);
			}
		}
	}
}
