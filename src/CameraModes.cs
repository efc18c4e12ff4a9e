/*
 * An enum of three camera modes, numbered from OpenDoor as 0 to Normal as 2.
 */
using UnityEngine;

public enum CameraModes
{
	OpenDoor,
	LoadPatient,
	Normal
}
