using UnityEngine;

[System.Serializable]
public class CannonController : MonoBehaviour {
	private float xPos;
	private float yPos;

	public void Start () {
		//get the location of the main camera
		xPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x;
		yPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y;
	}

	public void Update () {
		//set the object to always be in the bottom corner of the screen
		Vector3 position = transform.position;
		// Placed 5 units right and up from that corner, and reapplied every frame so physics
		// cannot shift it.
		position.x = xPos + 5;
		position.y = yPos + 5;
		transform.position = position;

		//set the size of the game object so it's not too wide
		Vector3 scale = transform.localScale;
		scale.x = 6;
		scale.y = 6;
		transform.localScale = scale;
	}
}
