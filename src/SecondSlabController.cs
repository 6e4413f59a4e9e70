using UnityEngine;

[System.Serializable]
public class SecondSlabController : MonoBehaviour {
	private float xPos;
	private float yPos;
	private float amountOfForce;
	
	//this for finding out where to put it before the game starts
	public void Start () {
		//it's further in the level than the first slab
		Vector3 position = transform.position;
		// Placed 30 units right, 10 past the first slab's offset, and 6 up from the start-time
		// corner.
		position.x = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x + 30;
		transform.position = position;
		position = transform.position;
		position.y = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y + 6;
		transform.position = position;
		//before the game starts, the slab has a 0 amount of force
		amountOfForce = 0;
	}

	public void Update () {
		//put it were it's meant to be
		Vector3 position = transform.position;
		position.z = 1;
		transform.position = position;
		//reset the rotation
		Quaternion rotation = transform.rotation;
		rotation.x = 0;
		rotation.y = 0;
		transform.rotation = rotation;
		//if there is a collision between the two, add this force to pop the
		//plane back upwards
		transform.rigidbody.AddRelativeForce(Vector3.up * (amountOfForce * 50000 * 2));
		//the bounce is one push, so the force goes back to 0 until the next collision
		amountOfForce = 0;
	}

	public void OnCollisionEnter(Collision otherObject){
		// Triggered only by the object tagged FirstSlab, not by Dudeson directly.
		if(otherObject.gameObject.tag == "FirstSlab"){
			//if there is a collision then we set the amount of force so there is a
			//bounce up effect
			amountOfForce = 90;
			// Returns Dudeson to physics after the first slab made it kinematic, letting it leave
			// again.
			GameObject.FindGameObjectWithTag("Dudeson").rigidbody.isKinematic = false;
		}
	}
}
