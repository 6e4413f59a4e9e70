using UnityEngine;

[System.Serializable]
public class ObstaclesGenerator : MonoBehaviour {
	private float xPos;
	private float yPos;
	/// <summary>
	/// Grows for the lifetime of the spawner; nothing here removes entries.
	/// </summary>
	private UnityScript.Lang.Array arrayOfObstacles = new UnityScript.Lang.Array();
	//this an incrementor that is basically the size of the array so i can access it outside it's scope
	private int numberOfObstacles;
	public Rigidbody obstacle;
	public GUISkin theme;


	public void Start () {
		//find the location of the main camera just before the game starts
		xPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x + 10;
		yPos = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y + 3;
		//just before the game starts there are obviously there are no obstacles
		numberOfObstacles = 0;
		//start generating them straight away, repeating every 100ms
		InvokeRepeating("GenerateObstacles", 0, 0.1f);
	}

	public void Update () {
		
	}

	public void GenerateObstacles(){
		//get a random number to base the probability of increasing
		//the amount of obstacles in the level
		int random;
		// Random.Range with integers excludes the upper bound, giving 0 to 9, so 8 and 9 give a
		// 20% chance.
		random = Random.Range(0,10);
		//if the random number if greater than 8 then there is a 20% chance
		//that the obstacles will generate
		if(random >= 8){
			//make a new instance of an obstacle
			Rigidbody projectile;
			//set the position of is just ahead of the main camera
			xPos = xPos + 1 + Random.Range(30, 50);
			projectile = (Rigidbody)Instantiate(obstacle, transform.position, transform.rotation);
			Vector3 position = projectile.gameObject.transform.position;
			position.x = xPos;
			projectile.gameObject.transform.position = position;
			position = projectile.gameObject.transform.position;
			position.y = yPos;
			projectile.gameObject.transform.position = position;
			//make it a child of this game object so it can't fly off
			projectile.transform.parent = gameObject.transform;
			//if there is an obstacle put it into the array
			if(projectile != null){
				// The count is rebuilt by walking the whole array after every push, so it always
				// equals the array's length.
				numberOfObstacles = 0;
				arrayOfObstacles.push(projectile);
				foreach(object obstacleInArray in arrayOfObstacles){
					numberOfObstacles++;
				}
			}
		}
	}

	public void OnGUI(){
		GUI.skin = theme;
		//display the number of obsticales at a fixed place on the screen
		//so it is always present
		GUI.Label(new Rect(375, 575, 300, 50), "Number of obstacles: " + numberOfObstacles);
	}
}
