/*
 * A serializable holder of window, effect and pop-up prefab references. The game manager exposes
 * it as prefabs, which is where WindowVictory reads popUpRateMe.
 */
using System;
using UnityEngine;

[Serializable]
public class Prefabs
{
	//Windows
	public GameObject windowMainMenu;
	public GameObject windowLevelSelection;
	public GameObject windowVehicleSelection;
	public GameObject windowVictory;
	public GameObject windowFailure;
	public GameObject windowEndGame;
	public GameObject windowPreClose;
	
	//Effects
	public GameObject fxCrash;
	public GameObject fxGoal;
	public GameObject fxPipeSmoke;
	public GameObject fxTrail;
	public GameObject fxSplash;
	
	//Pop ups
	public GameObject popUpRateMe;
}
