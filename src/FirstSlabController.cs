using UnityEngine;

[System.Serializable]
public class FirstSlabController : MonoBehaviour {
	private float xPos;
	private float yPos;
	private float amountOfForce;

	//at the start, find where the extremity of the screen is and put teh slab there
	public void Start () {
		Vector3 position = transform.position;
		// Placed 20 units right and 6 up from the bottom-left corner seen by the main camera at
		// start.
		position.x = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x + 20;
		transform.position = position;
		position = transform.position;
		position.y = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y + 6;
		transform.position = position;
		//at the start, there is no force for the slab
		amountOfForce = 0;
	}

	public void Update () {
		//put the slab where we are expecting it to be
		Vector3 position = transform.position;
		position.z = 1;
		transform.position = position;
		//reset the rotation
		Quaternion rotation = transform.rotation;
		// Zeroing quaternion x and y without renormalising keeps only z and w, so the slab can
		// only tilt about z.
		rotation.x = 0;
		rotation.y = 0;
		transform.rotation = rotation;
		//if dudeson touches the slab, this force will make the slab bring the object back up
		transform.rigidbody.AddRelativeForce(Vector3.up * (amountOfForce * 50000 * 2));
		//the bounce is one push, so the force goes back to 0 until the next hit
		amountOfForce = 0;
	}

	public void OnCollisionEnter(Collision otherObject){
		//if the two objects collide, change the amount of force so the object bounces off the slab
		if(otherObject.gameObject.tag == "Dudeson"){
			amountOfForce = 90;
			//make the dudeson object change it's trajectory
			GameObject.FindGameObjectWithTag("Dudeson").rigidbody.isKinematic = true;
		}
	}
}
