/*
 * Links scene objects into a route through next references and stores the isStart one in a shared
 * static. In the editor it draws each waypoint as a red cube with a green line to its successor.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	
	public static WayPoint start;
	public WayPoint next;
	public bool isStart;

	/// <summary>
	/// Returns the successor's position within 6 units of this waypoint, otherwise this one's.
	/// </summary>
	Vector3 CalculateTargetPosition (Vector3 position)
	{
		if (Vector3.Distance(transform.position, position) < 6.0f)
		{
			return next.transform.position;
		}
		else return transform.position;
	}
	
	void Awake()
	{
		if(!next)
		{
			Debug.Log("This waypoint is not connected,you need to set the next waypoint!", this);
		}
		
		if (isStart)
		{
			start = this;
		}
	}
	
	void OnDrawGizmos()  
    {
		Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.3f);
		Gizmos.DrawCube(transform.position, new Vector3(5.0f, 5.0f, 5.0f));

		if(next)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, next.transform.position);
		}
	}
}
