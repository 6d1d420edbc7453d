/*
 * Resolves what a melee hit object strikes, routing each collider by tag to a handler. The handler
 * pushes the prop loose, shows effects and, after a delay, adds that tag's points to a GameManager
 * counter, then hides the prop and destroys the attacking object. A Rigidbody drag of 0 marks a
 * prop as not yet hit, and the handlers set it to 1, so each prop scores once. Cars are pushed and
 * score at once, and civilians are killed by zeroing their health.
 */
using UnityEngine;
using System.Collections;

public class Meleeattack : MonoBehaviour {


	public GameObject _hydrantpartical;
	public GameObject _WallPartical;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// An object has one tag, so at most one branch runs per contact. The last argument of each
	/// coroutine call is the points that prop type awards.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		// Cars are knocked away and score car points once, in Scenabled.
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

		if(other.gameObject.tag == "Civilian")
		{
			// Only sets health to zero. CivilianController.Update sees the zero on its next frame,
			// then plays the death, stops the agent and counts the kill.
			other.gameObject.GetComponent<CivilianController> ().TotalHealth = 0;
		}


	}



	/// <summary>
	/// Disables any Animation component on the car, pushes it with force 150 along this object's
	/// forward direction and turns on its RotateObjectC. Setting drag to 1 afterwards makes later
	/// contacts skip the car, so its 10 points are given once and this object is not destroyed.
	/// </summary>
	public void Scenabled(Collider other){
		if(other.gameObject.GetComponent<Rigidbody>().drag == 0)
		{
			if(other.GetComponent<Animation> ())
			{
				other.GetComponent<Animation> ().enabled = false;
			}
			other.GetComponent<Rigidbody> ().AddForce (transform.forward * 150);
			other.GetComponent<RotateObjectC> ().enabled = true;
			other.gameObject.GetComponent<Rigidbody>().drag = 1;
			GameManager.ins.CarPoints += 10;
		}

	}

	/// <summary>
	/// Shared start of most prop handlers. It marks the prop as hit with drag 1 and activates its
	/// child named by particalc; every caller passes "Partical", and that child must exist. It then
	/// pushes the prop along this object's forward direction and enables any AudioSource on it.
	/// </summary>
	void GetRigid (Collider other, float force, string particalc)
	{
		// A kinematic body ignores AddForce, so this has to happen before the push.
		other.GetComponent<Rigidbody> ().isKinematic = false;
		other.gameObject.GetComponent<Rigidbody>().drag = 1;
		other.transform.Find(particalc).gameObject.SetActive(true);
		other.GetComponent<Rigidbody> ().AddForce (transform.forward * force);

		if (other.GetComponent<AudioSource> ()) {
			other.GetComponent<AudioSource> ().enabled = true;
		}

		// Removing only this object's BoxCollider stops further prop triggers while the coroutine
		// keeps running until its wait ends.
		Destroy (gameObject.GetComponent<BoxCollider> ());
	}

	/// <summary>
	/// Every Wait_ coroutine has this shape: start the knock-back at once, then wait timec seconds
	/// (2 from every call). After that it adds Points to its own GameManager counter, deactivates
	/// the prop and destroys this attacking object. Street lights get the strongest push, 550.
	/// </summary>
	IEnumerator Wait_StreetLights (Collider other,float timec, int Points) {

		GetRigid (other, 550, "Partical");

		yield return new WaitForSeconds (timec);
		GameManager.ins.StreetLightPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Walls bypass GetRigid. They spawn _WallPartical at the pose of child "AB", push with 250,
	/// and leave this object's BoxCollider in place.
	/// </summary>
	IEnumerator Wait_Walls (Collider other,float timec, int Points) {

		other.GetComponent<Rigidbody> ().isKinematic = false;
		other.gameObject.GetComponent<Rigidbody>().drag = 1;
		Instantiate (_WallPartical, other.transform.Find("AB").position, other.transform.Find("AB").rotation);
		other.GetComponent<Rigidbody> ().AddForce (transform.forward * 250);


		yield return new WaitForSeconds (timec);
		GameManager.ins.WallPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_SignBoards (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.SignBoradsPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Trees use a push of 350, while fences and pipelines use 450 and the rest use 250.
	/// </summary>
	IEnumerator Wait_Tree (Collider other,float timec, int Points) {

		GetRigid (other, 350, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.TreePoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_TrashBin (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.TrashBinPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_Fence (Collider other,float timec, int Points) {

		GetRigid (other, 450, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.FencePoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_Container (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.ContainerPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_Barrel (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.BarrelsPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_Boxes (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.BoxesPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_RoadBarrier (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.RoadBarrierPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_PipeLine (Collider other,float timec, int Points) {

		GetRigid (other, 450, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.PipeLinesPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_MailBox (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		yield return new WaitForSeconds (timec);
		GameManager.ins.MailPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Hydrants and gas both also spawn _hydrantpartical at the prop's position, on top of the
	/// child effect that GetRigid enables.
	/// </summary>
	IEnumerator Wait_Hydrant (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		Instantiate (_hydrantpartical, other.transform.position, other.transform.rotation);
		yield return new WaitForSeconds (timec);
		GameManager.ins.HydrantsPoints += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

	IEnumerator Wait_Gas (Collider other,float timec, int Points) {

		GetRigid (other, 250, "Partical");
		Instantiate (_hydrantpartical, other.transform.position, other.transform.rotation);
		yield return new WaitForSeconds (timec);
		GameManager.ins.GasBottels += Points;
		other.gameObject.SetActive(false);
		Destroy (this.gameObject);
	}

}
