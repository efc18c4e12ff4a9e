/*
 * Shows the tagged vehicle's world height as a whole-number label each frame, so y = 152.6 becomes
 * "153m".
 */
using UnityEngine;

public class Altitude : MonoBehaviour
{
	private GameObject vehicleGameObject;
	private UILabel myLabel;
	
	private void Start ()
	{
		vehicleGameObject = GameObject.FindGameObjectWithTag("VEHICLE");
		myLabel = gameObject.GetComponent<UILabel>();
	}
	
	private void Update ()
	{
		myLabel.text = vehicleGameObject.transform.position.y.ToString("F0") + "m";
	}
}
