/*
 * Keeps a wheel mesh aligned with its WheelCollider each frame and spins it by the collider's rpm.
 * It spawns SlipPrefab while sideways slip is high, and raises OnLoseGround when the wheel is
 * airborne with no ground within 1 unit below.
 */
using UnityEngine;

public class WheelAlignScript : MonoBehaviour 
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    public float RotationValue = 0.0f;
	public WheelEventDelegate OnLoseGround;
	
	void Update () 
    {
		RaycastHit Hit = new RaycastHit();
        Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
        // If ground lies within suspension travel plus radius, the mesh sits one radius above the
        // hit point; otherwise it hangs at full suspension extension.
        if (Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out Hit, (CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))) {
            transform.position = Hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        } else {
            transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }
		
        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, 0.0f, 0.0f);
        // rpm × 6 gives degrees per second, which is then scaled by 0.25. For example, 120 rpm
        // turns the mesh 180 degrees per second.
        RotationValue += CorrespondingCollider.rpm * 0.25f * (360.0f / 60.0f) * Time.deltaTime;
        	
        WheelHit CorrespondingGroundHit = new WheelHit();
		
        if (CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit)) {
            if (Mathf.Abs (CorrespondingGroundHit.sidewaysSlip) > 1.5f) {
				if (SlipPrefab) 
				{
					Instantiate (SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
				}	
            }
        } else {
			if (!Physics.Raycast(transform.position, new Vector3(0,-1,0), out Hit) || Hit.distance > 1) {
				if(OnLoseGround != null)
				{
					OnLoseGround();
				}
			}
        }
	}
}
