using UnityEngine;

[System.Serializable]
public class CannonBarrelController : MonoBehaviour {
	public GUISkin theme;
	/// <summary>
	/// The prefab spawned on release; Instantiate's result is cast to Rigidbody, so this must stay
	/// a Rigidbody reference.
	/// </summary>
	public Rigidbody dudeson;
	private bool firedFlag;
	private float amountOfForce;
	private bool increasingForce;
	private bool decreasingForce;
	private float forcePercentage;

	//initializing the flags at the start of the game
	public void Start(){
		firedFlag = false;
		// Charging must begin rising; with both flags false the held key would never change the
		// force.
		increasingForce = true;
		decreasingForce = false;
		amountOfForce = 0;
	}

	public void Update () {

		//if the player hasn't pressed the fire button we increase the amount of force they are adding
		if(firedFlag == false){
			//if that key is being pressed
			if(Input.GetKey("space")){
				//increase or decrease how much force is being added to the object
				if(increasingForce == true){
					// Force ping-pongs between 0 and about 3 seconds of held key, rising then
					// falling, so holding past the peak lowers the shot.
					if(amountOfForce <= 0){
						//increase how much the object is being shot by
						amountOfForce = amountOfForce + Time.deltaTime;
						increasingForce = true;
						decreasingForce = false;
					}
					else if(amountOfForce > 0 && amountOfForce < 3){
						//increase how much the object is being shot by
						amountOfForce = amountOfForce + Time.deltaTime;
						increasingForce = true;
						decreasingForce = false;
					}
					else if(amountOfForce >= 3){
						//decrease how much the object is being shot by
						amountOfForce = amountOfForce - Time.deltaTime;
						increasingForce = false;
						decreasingForce = true;
					}
				}
				// This runs right after the increasing branch in the same frame, so a switch at 3
				// already steps back down here.
				if(decreasingForce == true){
					if(amountOfForce <= 0){
						//increase how much the object is being shot by
						amountOfForce = amountOfForce + Time.deltaTime;
						increasingForce = true;
						decreasingForce = false;
					}
					else if(amountOfForce > 0 && amountOfForce < 3){
						//decrease how much the object is being shot by
						amountOfForce = amountOfForce - Time.deltaTime;
						increasingForce = false;
						decreasingForce = true;
					}
					else if(amountOfForce >= 3){
						//decrease how much the object is being shot by
						amountOfForce = amountOfForce - Time.deltaTime;
						increasingForce = false;
						decreasingForce = true;
					}	
				}
				//a percentage is being stored of the actual amount of force 
				//this is to make 0 - 100 easier to work with for the player
				forcePercentage = (amountOfForce / 3) * 100;
			}
			//otherwise if the fire key is being pressed
			else if(Input.GetKeyUp("space")){
				//create an instance of the object to be shot out
				Rigidbody projectile;
				// Fired only on the release frame, so the charge built while holding is used
				// before the else branch clears it.
				projectile = (Rigidbody)Instantiate(dudeson, transform.position, transform.rotation);
				//add an amount of force to it
				projectile.AddRelativeForce(Vector3.right * (amountOfForce * 50000 * 2));
				//set the flag so they can't change the amount of force and spam the level
				firedFlag = true;
			}
			else{
				// Any frame without the key held or released drops the charge, so charging always
				// restarts from 0.
				amountOfForce = 0;
			}
		}
	}

	public void OnGUI(){
		GUI.skin = theme;
		//find the location of the main camera and use that position
		//to position where the text on the screen is going to be
		float xPos;
		float yPos;
		// A camera tagged DudesonCamera must exist, or this lookup fails every GUI pass.
		xPos = GameObject.FindGameObjectWithTag("DudesonCamera").camera.WorldToScreenPoint(new Vector3(0,0,0)).x;
		yPos = GameObject.FindGameObjectWithTag("DudesonCamera").camera.WorldToScreenPoint(new Vector3(0,0,0)).y; 
		//wite the text on the screen
		GUI.Label(new Rect(xPos - 450, yPos - 350, 150, 50), "Force: " + (int)forcePercentage + "%");
	}
}
