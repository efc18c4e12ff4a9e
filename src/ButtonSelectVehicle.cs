/*
 * Stores the chosen vehicle index on GameManager; nothing else happens on click.
 */
using UnityEngine;

public class ButtonSelectVehicle : MonoBehaviour 
{
	public int vehicleIndex;
	
	void OnClick()
	{		
		GameManager.Instance.currentVehicleIndex = vehicleIndex;
	}
}
