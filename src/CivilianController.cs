/*
 * Moves a civilian along a looping waypoint route with a NavMeshAgent, choosing walk, run or
 * sprint animation and speed each frame from its distance to Bear. Once TotalHealth is zero or
 * below, it plays the death clip a single time, stops the agent and adds one to GameManager's
 * civilian counter.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class CivilianController : MonoBehaviour {

	public Animator anim;
	public Transform Bear;
	public float Dist; 
	public int RunDist;
	public int WalkDist;
	public int SprintDist;
	public int TotalHealth;
	public bool isDead;
	public Image sc;
	public NavMeshAgent agent;
	public Transform[] WayPoints;
	public int Next;

	void Start () {
		agent = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
		agent.SetDestination (WayPoints [Next].position);
	}

	void Update () {
		if(Bear != null){
			Dist = Vector3.Distance (transform.position , Bear.position);
		}

		if (Dist > WalkDist && isDead == false) {
			anim.Play ("Walk");
			agent.speed = 1.5f;
		}

		if (Dist < WalkDist && Dist > RunDist && isDead == false) {
			anim.Play ("Run");
			agent.speed = 2.5f;
		}

		if (Dist < RunDist && Dist > SprintDist && isDead == false) {
			anim.Play ("Sprint");
			agent.speed = 3.5f;
		}

		if (TotalHealth <= 0 && isDead == false) {
			anim.Play ("Die");
			agent.speed = 0;
			GameManager.ins.CivilianCounter++;
			isDead = true;
		}

		if (sc.fillAmount > 0) {
			// Scales health on a 30-point bar, so TotalHealth 15 gives a fill of 0.5. Once the
			// fill reaches zero it is no longer updated.
			sc.fillAmount = TotalHealth / 30f;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == WayPoints [Next].name) {
			Next++;
			// Wraps the route, so with 3 waypoints Next goes 2, then 3, then back to 0.
			if (Next > WayPoints.Length - 1) {
				Next = 0;
			}
			agent.SetDestination (WayPoints [Next].position);
		}
	}
}
