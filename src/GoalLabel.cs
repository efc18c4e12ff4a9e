/*
 * At start, shows either the landing goal label or the ring goal label, depending on GoalLanding.
 */
using UnityEngine;

public class GoalLabel : MonoBehaviour
{
	public bool GoalLanding = false;
	public GameObject goalLand;
	public GameObject goalRing;

	private void Start ()
	{
		if(GoalLanding)
		{
			goalLand.SetActive(true);
			goalRing.SetActive(false);
		}
		else
		{
			goalLand.SetActive(false);
			goalRing.SetActive(true);
		}
	}
}
