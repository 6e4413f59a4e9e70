using UnityEngine;

[System.Serializable]
public class BackgroundController : MonoBehaviour {
	private float xPos;
	private float yPos;

	public void Start () {
		// getting position of extemities of screen
		xPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x; //extremity of the screen
		yPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y; //extremity of the screen

		int width = Screen.width;

		Vector3 scale = transform.localScale;
		scale.x = width;
		transform.localScale = scale;
	}

	public void Update () {
		//set the background to be where the main camera will always see it
		Vector3 position = transform.position;
		position.x = xPos;
		position.y = yPos;
		transform.position = position;

		Vector3 scale = transform.localScale;
		// This overrides the screen-width scale set in Start every frame, so the width from Start
		// never shows.
		scale.y = 90000;
		scale.x = 90000;
		transform.localScale = scale;

		Vector2 textureScale = renderer.material.mainTextureScale;
		// Tiling follows scale: 90000 / 40 gives 2250 repeats across and 90000 / 20 gives 4500
		// down.
		textureScale.x = transform.localScale.x /40;
		textureScale.y = transform.localScale.y /20;
		renderer.material.mainTextureScale = textureScale;
	}
}
