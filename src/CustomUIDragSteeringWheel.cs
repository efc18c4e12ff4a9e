/*
 * Turns an NGUI drag on a control into flight input. OnDrag moves the target and keeps running
 * totals of its X and Y travel within ±0.125. FixedUpdate scales those totals to -1..1 and feeds
 * them to PlaneMovement as pitch and banking, while tilting this object up to 30 degrees. On
 * release, the target, the totals and the tilt ease back toward rest.
 */
using UnityEngine;

public class CustomUIDragSteeringWheel : UIDragObject 
{
    private const float minY = -0.125f;
    private const float maxY = 0.125f;
	
    private const float minX = -0.125f;
    private const float maxX = 0.125f;
    
    float acumY;
    float acumX;

    PlaneMovement planeMovement;

    float currentPosX;
    float currentPosY;

    float lastPosX;
    float lastPosY;

    /// <summary>
    /// Captured in Start, this is the rest point the target eases back to after release.
    /// </summary>
    Vector3 localStartPos;

    void Start ()
    {
        planeMovement = FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
        localStartPos = transform.localPosition;
        lastPosX = target.transform.position.x;
        lastPosY = target.transform.position.y;
    }

    void OnDrag (Vector2 delta) 
    {
        if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && target != null) 
        {
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (mPlane.Raycast(ray, out dist)) 
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;

                mLastPos = currentPos;

                // On the first drag event the offset is zeroed, so nothing moves; the event only
                // records the hit point.
                if (!mStarted) 
                {
                    mStarted = true;
                    offset = Vector3.zero;
                }

                if (offset.x != 0f || offset.y != 0f) 
                {
                    offset = target.InverseTransformDirection(offset);
                    offset.Scale(scale);
                    offset = target.TransformDirection(offset);
                }

                // Positions are read right before and after Move, so each delta covers only this
                // event's movement.
                lastPosY = target.transform.position.y;
                lastPosX = target.transform.position.x;

                Move(offset);  
                
                currentPosY = target.transform.position.y;
                currentPosX = target.transform.position.x;

                float deltaY = currentPosY - lastPosY;
                float deltaX = currentPosX - lastPosX;

                Vector3 vectorX = new Vector3(offset.x, 0f, 0f);
                Vector3 vectorY = new Vector3(0f, offset.y, 0f);

                // If this step would push the total past a limit, the Y part of the move is undone
                // and the total stays. Example: acumY 0.1 plus deltaY 0.05 gives 0.15, above
                // 0.125, so the step is reverted.
                if(deltaY+acumY > maxY || deltaY+acumY < minY)
                {
                    Move(-vectorY);
                }
                else
                {
                    acumY += deltaY;
                }

                if(deltaX+acumX > maxX || deltaX+acumX < minX)
                {
                    Move(-vectorX);
                }
                else
                {
                    acumX += deltaX;
                }
            }
        }
    }

    void FixedUpdate()
    {
        // Dividing by the 0.125 limit maps each total to -1..1. X is negated, so positive X travel
        // gives negative banking.
        planeMovement.SetPitchTorque(acumY / maxY);
        planeMovement.SetBankingRotation(- acumX / maxX);

        if (!mPressed)
        {
            target.transform.localPosition = Vector3.Lerp(target.transform.localPosition, localStartPos, Time.deltaTime * 2f);
            acumY = Mathf.Lerp(acumY, 0f, Time.deltaTime);
            acumX = Mathf.Lerp(acumX, 0f, Time.deltaTime);
			
			// Euler z is reported in 0..360, so a negative tilt shows as above 180. It is eased
			// toward 360 rather than swung back through 180 toward 0.
			if(transform.eulerAngles.z < 180)
			{
				transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, Vector3.zero, Time.deltaTime);
			}
			else
			{
				transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 360f), Time.deltaTime);
			}
        }
        else
        {
			if(acumX < 0)
			{
				if(transform.rotation.z < 30)
				{
					// Mathf.Lerp clamps t to 0..1, so acumX of -0.0625 gives 15 degrees and the
					// full limit gives 30.
					float zAngle = Mathf.Lerp(0f, 30f, acumX / -maxX);
				
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, zAngle);
				}
			}
			if(acumX > 0)
			{
				if(transform.rotation.z > -30)
				{
					float zAngle = Mathf.Lerp(0f, -30f, acumX / maxX);
				
					transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, zAngle);
				}
			}
        }
    }
}
