/*
 * Handles the player's body touching scenery in the same way as the melee handlers. Each tagged
 * prop with drag 0 is pushed and shows its effect, then two seconds later adds its points to
 * GameManager and is deactivated. Here the player object and its collider are kept, and civilians
 * are not handled. A car touched while the player stands still kills the player and fails the
 * level, while a car touched during movement is pushed away without scoring.
 */
using UnityEngine;
using System.Collections;

public class PlayerTrigger : MonoBehaviour {

	public Transform PosTree;
	public GameObject _hydrantpartical;
	public GameObject _WallPartical;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// One tag per object means at most one branch runs. The drag 0 checks skip props already
	/// knocked loose by this script or the melee one, since both set drag to 1.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "Car"){
			Scenabled (other);
		}

		if(other.gameObject.tag == "StreetLights" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_StreetLights(other,2f,8));
		}

		if(other.gameObject.tag == "Wall" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Walls(other,2f,4));
		}

		if(other.gameObject.tag == "SignBoards" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_SignBoards(other,2f,7));
		}

		if(other.gameObject.tag == "Tree" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Tree(other,2f,5));
		}

		if(other.gameObject.tag == "TrashBin" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_TrashBin(other,2f,8));
		}

		if(other.gameObject.tag == "Fence" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Fence(other,2f,6));
		}

		if(other.gameObject.tag == "Container" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Container(other,2f,9));
		}

		if(other.gameObject.tag == "Barrel" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Barrel(other,2f,7));
		}

		if(other.gameObject.tag == "Boxes" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Boxes(other,2f,8));
		}

		if(other.gameObject.tag == "RoadBarrier" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_RoadBarrier(other,2f,8));
		}

		if(other.gameObject.tag == "PipeLines" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_PipeLine(other,2f,15));
		}

		if(other.gameObject.tag == "MailBoxes" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_MailBox(other,2f,13));
		}

		if(other.gameObject.tag == "Hydrants" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Hydrant(other,2f,11));
		}

		if(other.gameObject.tag == "Gas" && other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			StartCoroutine (Wait_Gas(other,2f,14));
		}



	}


	/// <summary>
	/// Standing still means both PlayerAnimationC input axes are zero. A car with drag 1, already
	/// hit by a melee strike, cannot kill the player.
	/// </summary>
	public void Scenabled(Collider other){
		if (other.gameObject.GetComponent<Rigidbody> ().drag == 0 && GetComponent<PlayerAnimationC> ().moveHorizontal == 0 && GetComponent<PlayerAnimationC> ().moveVertical == 0) 
		{
			GetComponent<StatusC> ().Death ();
			GameManager.ins.CanLevelFail (true);
		}
		// At most one of the two branches runs per contact. This push branch never changes drag or
		// adds car points, so the same car can be pushed again on each new contact.
		if(GetComponent<PlayerAnimationC>().moveHorizontal != 0 || GetComponent<PlayerAnimationC>().moveVertical != 0)
		{
			if (other.GetComponent<Animation> ()) {
				other.GetComponent<Animation> ().enabled = false;
			}

			other.GetComponent<Rigidbody> ().AddForce (transform.forward * 150);
			other.GetComponent<RotateObjectC> ().enabled = true;
		}


	}

	/// <summary>
	/// Same as the melee helper except that no collider is removed. It makes the body non-kinematic
	/// so the force applies, marks the prop hit with drag 1 and activates the named child
	/// ("Partical" from every caller). It then applies a forward push and enables any AudioSource.
	/// </summary>
	void GetRigid (Collider other, float force, string particalc)
	{
		other.GetComponent<Rigidbody> ().isKinematic = false;
		other.gameObject.GetComponent<Rigidbody>().drag = 1;
		other.transform.Find(particalc).gameObject.SetActive(true);
		other.GetComponent<Rigidbody> ().AddForce (transform.forward * force);

		if (other.GetComponent<AudioSource> ()) {
			other.GetComponent<AudioSource> ().enabled = true;
		}
	}

	/// <summary>
	/// Each Wait_ coroutine pushes at once, waits timec seconds (2 from every call), then adds
	/// Points to its counter and deactivates the prop. The player object is left alone, so many
	/// props can score one after another.
	/// </summary>
	IEnumerator Wait_StreetLights (Collider other,float timec, int Points) {

		GetRigid (other, 550, "Partical");

		yield return new WaitForSeconds (timec);
		GameManager.ins.StreetLightPoints += Points;
		other.gameObject.SetActive(false);
	}

	/// <summary>
	/// Walls bypass GetRigid and spawn _WallPartical at the pose of child "AB" instead of enabling
	/// a child effect.
	/// </summary>
	IEnumerator Wait_Walls (Collider other,float timec, int Points) {

		other.GetComponent<Rigidbody> ().isKinematic = false;
		other.gameObject.GetComponent<Rigidbody>().drag = 1;
		Instantiate (_WallPartical, other.transform.Find("AB").position, other.transform.Find("AB").rotation);
		other.GetComponent<Rigidbody> ().AddForce (transform.forward * 250);


		yield return new WaitForSeconds (timec);
		GameManager.ins.WallPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_SignBoards (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.SignBoradsPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Tree (Collider other,float timec, int Points) {

		// Push strengths are 550 for street lights, 450 for fences and pipelines, 350 for trees
		// and 250 for all other props.
		GetRigid (other, 350, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.TreePoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_TrashBin (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.TrashBinPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Fence (Collider other,float timec, int Points) {

		GetRigid (other, 450, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.FencePoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Container (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.ContainerPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Barrel (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.BarrelsPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Boxes (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.BoxesPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_RoadBarrier (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.RoadBarrierPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_PipeLine (Collider other,float timec, int Points) {

		GetRigid (other, 450, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.PipeLinesPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_MailBox (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.MailPoints += Points;
		other.gameObject.SetActive(false);
	}

	/// <summary>
	/// Hydrant and gas props also spawn _hydrantpartical at their own position.
	/// </summary>
	IEnumerator Wait_Hydrant (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		Instantiate (_hydrantpartical, other.transform.position, other.transform.rotation);
		yield return new WaitForSeconds (timec);
		GameManager.ins.HydrantsPoints += Points;
		other.gameObject.SetActive(false);
	}

	IEnumerator Wait_Gas (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		Instantiate (_hydrantpartical, other.transform.position, other.transform.rotation);
		yield return new WaitForSeconds (timec);
		GameManager.ins.GasBottels += Points;
		other.gameObject.SetActive(false);
	}
}
