using UnityEngine;

[System.Serializable]
public class MainMenuController : MonoBehaviour {
	/// <summary>
	/// Caps at 25 characters via the TextField limit; the entered name is stored in PlayerPrefs
	/// "Player", where the level reads it.
	/// </summary>
	public string username = "Enter Username";
	public GUISkin theme;

	public void OnGUI(){
		GUI.skin = theme;
		//these are variables of where everything is supposed to go
		float xPos;
		float yPos;
		//find out where the extremity of the maincamera is and use it to position each game object
		xPos = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).x; //extremity of the screen
		yPos = Camera.main.WorldToScreenPoint(new Vector3(0,0,0)).y; //extremity of the screen

		GUI.Label(new Rect(xPos - 250, yPos -150, 500, 50), "Welcome to Extreme Dudesons! Please enter your username and choose a difficulty");
		username = GUI.TextField(new Rect(xPos - 100, yPos -50, 200, 20), username, 25);
		PlayerPrefs.SetString("Player", username);

		//if the button is pressed then load the next level
		if (GUI.Button(new Rect(xPos - 275 , yPos + 75, 150, 150), "Easy")) {
			// Scene indices 1, 2 and 3 must be the easy, medium and hard levels in the build
			// settings, in that order.
			Application.LoadLevel(1);
		}
		//if the button is pressed then load the next level
		if (GUI.Button(new Rect(xPos - 75, yPos + 75, 150, 150), "Medium")) {
			Application.LoadLevel(2);
		}
		//if the button is pressed then load the next level
		if (GUI.Button(new Rect(xPos + 125, yPos + 75, 150, 150), "Hard")) {
			Application.LoadLevel(3);
		}
	}


}
