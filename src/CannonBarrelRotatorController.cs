using UnityEngine;

[System.Serializable]
public class CannonBarrelRotatorController : MonoBehaviour {
	public void Start () {
		//set the rotation so the cannon is pointing forwards
		transform.Rotate(0,0,10.1f);
	}

	public void Update () {
		//set the speed
		int theta = 15;
		//find the amount of rotation to spin
		float amountOfRotation = Input.GetAxis("Vertical") * Time.deltaTime * theta;

		//if it's not above the upper angle spin the object
		if(transform.localEulerAngles.z <= 70){
			transform.Rotate(0, 0, amountOfRotation);
		}
		//if it's not below the lower angle spin the object
		else if(transform.localEulerAngles.z >= 2){
			transform.Rotate(0, 0, amountOfRotation);
		}

		//amend the angle to fit within the bounds
		if(transform.localEulerAngles.z > 70){
			Vector3 angles = transform.localEulerAngles;
			angles.z = 70;
			transform.localEulerAngles = angles;
		}
		if(transform.localEulerAngles.z < 2){
			Vector3 angles = transform.localEulerAngles;
			angles.z = 2;
			transform.localEulerAngles = angles;
		}
	}
}
