using UnityEngine;

[System.Serializable]
public class FloorController : MonoBehaviour {
	private float xPos;
	private float yPos;

	public void Start () {
		// getting position of extemities of screen
		xPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x; //extremity of the screen
		yPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y; //extremity of the screen

		//the floor was made a little smaller than the background for it to look neater
		int width = Screen.width;
		Vector3 scale = transform.localScale;
		scale.x = width;
		transform.localScale = scale;
	}

	public void Update () {
		//put the floor where it is expected to be
		Vector3 position = transform.position;
		position.x = xPos;
		// One unit above the bottom edge; scale y of 2 keeps the floor's top near that edge when
		// its pivot is centred.
		position.y = yPos + 1;
		transform.position = position;

		//set the size of the game object so it's not too wide
		Vector3 scale = transform.localScale;
		scale.y = 2;
		scale.x = 90000;
		transform.localScale = scale;

		Vector2 textureScale = renderer.material.mainTextureScale;
		// Example: 90000 / 15 gives 6000 tile repeats across and 2 / 15 about 0.13 down.
		textureScale.x = transform.localScale.x /15;
		textureScale.y = transform.localScale.y /15;
		renderer.material.mainTextureScale = textureScale;
	}
}
