/*
 * Switches the player between walking and running. It does this by setting CharacterMotorC's
 * forward and sideways speed limits and swapping the run, left and right clips on
 * PlayerAnimationC. It also toggles the idle clip between two- and four-legged stances, and keeps
 * ZoneBasic active only while there is movement input.
 */
using UnityEngine;

public class PlayerRun : MonoBehaviour {

	public bool isRunning;

	public AnimationClip run;
	public AnimationClip walk;
	public AnimationClip Idle2Legs;
	public AnimationClip Idle4Legs;
	public bool _2Legs;
	public float walkSpeed;
	public float runSpeed; 
	public GameObject ZoneBasic;
	// Use this for initialization
	void Start () {
		// Starting from walkSpeed and then calling RunNow flips isRunning, so if isRunning starts
		// false the player begins at runSpeed.
		SetRun (walkSpeed);
		RunNow ();
	}
	
	// Update is called once per frame
	void Update () {

		if(GetComponent<PlayerAnimationC>().moveVertical != 0 || GetComponent<PlayerAnimationC>().moveHorizontal != 0)
		{
			ZoneBasic.SetActive(true);
		}else{
			ZoneBasic.SetActive(false);
		}

	}
		

	public void SetRun (float speed)
	{
		GetComponent<CharacterMotorC> ().movement.maxForwardSpeed = speed;

		GetComponent<CharacterMotorC> ().movement.maxSidewaysSpeed = speed;
	}




	public void RunNow ()
	{
		isRunning = !isRunning;

		if (isRunning) {

			SetRun (runSpeed);
			GetComponent<PlayerAnimationC> ().run = run;

			GetComponent<PlayerAnimationC> ().left = run;

			GetComponent<PlayerAnimationC> ().right = run;

		} else {
			SetRun (walkSpeed);
			GetComponent<PlayerAnimationC> ().run = walk;

			GetComponent<PlayerAnimationC> ().left = walk;

			GetComponent<PlayerAnimationC> ().right = walk;
		}
	}

	public void Two_Four_Legs (){

		// Each call flips the stance, so two calls return to the starting idle clip.
		_2Legs = !_2Legs;

		if (_2Legs) {
			GetComponent<PlayerAnimationC> ().idle = Idle2Legs;
		}

		if (!_2Legs) {
			GetComponent<PlayerAnimationC> ().idle = Idle4Legs;
		}
	}
}
