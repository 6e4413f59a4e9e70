using UnityEngine;

[System.Serializable]
public class DudesonController : MonoBehaviour {
	public GUISkin theme;
	/// <summary>
	/// Needs at least two entries; the milestones index 0 and 1.
	/// </summary>
	public Material[] positionMaterials;
	/// <summary>
	/// Needs at least two entries, since Random.Range(0, 2) with integers returns 0 or 1.
	/// </summary>
	public Material[] collisionMaterials;
	private float distance;
	private float oldXPosition;
	private float difference;
	//this is for getting the highscores
	private string player;

	public void Start () {
		//sss it appears to be rotated properly from the start
		transform.Rotate(0,0,270);
		//set the main camera to false and the dudeson camera to true so it follows the current object
		GameObject.FindGameObjectWithTag("MainCamera").active = false;
		GameObject.FindGameObjectWithTag("DudesonCamera").active = true;
		//find the oldXposition and difference for the first loop in the game
		distance = distance - transform.position.x;
		difference = 0;
		//find who the original player was
		player = PlayerPrefs.GetString("Player");
	}

	public void FixedUpdate () {
		//set the xposition of the maincamera to the xposition of the dudeson object
		Vector3 cameraPosition = GameObject.FindGameObjectWithTag("DudesonCamera").transform.position;
		cameraPosition.x = transform.position.x;
		GameObject.FindGameObjectWithTag("DudesonCamera").transform.position = cameraPosition;
		//also set the height of the camera so it's following the dudeson but not too close
		cameraPosition = GameObject.FindGameObjectWithTag("DudesonCamera").transform.position;
		cameraPosition.y = transform.position.y + 7.5f;
		GameObject.FindGameObjectWithTag("DudesonCamera").transform.position = cameraPosition;

		//find the difference between the current xposition and the last one
		difference = transform.position.x - oldXPosition;
		//add this amount of metres onto the distance travelled
		distance += difference;
		//set the current xposition to what to the last xposition for the next loop
		oldXPosition = transform.position.x;
		
		//these are power up materials that change depending on how far you have travelled in the game
		//so the first power up after 20 metres, the second at 50 metres etc,
		//also when one physics step goes past the milestone
		if((int)distance == 20 || (distance > 20 && distance - difference < 20)){
			//change the colour of the object
			renderer.material = positionMaterials[0];
		}
		if((int)distance == 50 || (distance > 50 && distance - difference < 50)){
			//change the colour of the object
			renderer.material = positionMaterials[1];
		}
	}

	//when the object is no longer visible, save the score and destroy it
	public void OnBecameInvisible(){
		saveScore();
		Destroy(gameObject);
	}

	public void OnCollisionEnter(Collision otherObject){
		if(otherObject.gameObject.tag == "Floor"){
			//lower the friction of the sphere
			transform.collider.material.bounciness -= 0.1f;
			transform.rigidbody.angularDrag += 0.8f;
			//change the colour of the sphere
			transform.renderer.material = collisionMaterials[Random.Range(0, 2)];
		}
		if(otherObject.gameObject.tag == "Obstacle"){
			//make the object take on the trajectory of the obstacle it hits
			transform.transform.rigidbody.isKinematic = true;
		}
	}

	public void OnGUI(){
		GUI.skin = theme;
		//show the distance travelled in a readable format, at a fixed place
		//on the screen so it stays in view while the DudesonCamera follows
		GUI.Label(new Rect(375, 550, 300, 50), "Distance travelled: " + (int)distance + "m");
	}

	//for saving the highscores
	public void saveScore(){
		//get an array to manipulate the scores
		UnityScript.Lang.Array scores = new UnityScript.Lang.Array();
		//put the current highscores into the array
		for(int counter = 0; counter < 5; counter++){
			scores[counter] = PlayerPrefs.GetInt("score" + counter);
		}
		//push the distance into the array
		scores.Push((int)distance);
		//sort and reverse the array
		scores.Sort();
		scores.Reverse();
		//output the array
		for(int counter = 0; counter < 5; counter++){
			print(scores[counter]);
			PlayerPrefs.SetInt("score" + counter, (int)scores[counter]);
		}
	}

}
