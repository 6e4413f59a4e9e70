using UnityEngine;

[System.Serializable]
public class ObstaclesController : MonoBehaviour {
	private float xPos;
	private float yPos;
	private float zPos;

	//get it's current position at the start of the game
	public void Start () {
		// The spawner sets position after Instantiate, and Start runs later, so the spawned spot
		// is what gets recorded.
		xPos = transform.position.x;
		yPos = transform.position.y;
		zPos = transform.position.z;
	}

	public void FixedUpdate () {
		//set the position of the obstacle to where it was
		Vector3 position = transform.position;
		// Forced back every physics step, so gravity or hits never move the obstacle.
		position.x = xPos;
		position.y = yPos;
		position.z = zPos;
		transform.position = position;
		//set it's rotation so that it is spinning in the right
		//way to fall through the level
		Quaternion rotation = transform.rotation;
		rotation.x = 0;
		rotation.y = 0;
		// Quaternion components are not angles; 180 in z with zeroed x and y makes a non-unit
		// value that Unity normalises.
		rotation.z = 180;
		transform.rotation = rotation;

	}

	public void OnCollisionEnter(Collision otherObject){
		//if an obstacle hit dudeson then make the obstacle change it's
		//current trajectory so it fits with the dudeson's
		if(otherObject.gameObject.tag == "Dudeson"){
			// Set on the obstacle itself, so it stops reacting to physics after touching Dudeson.
			transform.transform.rigidbody.isKinematic = true;
		}
	}
}
