/*
 * Turns dragging a throttle handle into plane controls. OnDrag moves the handle as a normal drag
 * would, then measures how far it actually moved and keeps a running total per axis, pushing back
 * any step that would leave that axis's range. FixedUpdate passes the vertical total to the plane
 * as throttle and the sideways total as yaw. While the handle is released, FixedUpdate also eases
 * the sideways part back toward the start.
 */
using UnityEngine;

public class CustomUIDragThrottle : UIDragObject
{
	/// <summary>
	/// Sideways travel is held within 0.025 either side of the handle's start, and that running
	/// total is the yaw torque sent to the plane.
	/// </summary>
	private const float minX = -0.025f;
	private const float maxX = 0.025f;
	
	private float acumY = 0.0f;
	private float acumX = 0.0f;
	
	private float minY;
	private float maxY;
	private float defaultMaxY = 0.575f; 
	
	private PlaneMovement planeMovement;
	
	private float currentPosX;
	private float currentPosY;
	
	private float lastPosX;
	private float lastPosY;
	
	private Vector3 localStartPos;
	
	private void Start()
	{	
		planeMovement = FindObjectOfType(typeof(PlaneMovement)) as PlaneMovement;
		
		localStartPos = transform.localPosition;
		
		// On the ground the handle can only go up from rest (0 to 0.575); when already flying, the
		// range is centred on rest (-0.2875 to 0.2875), so it can also be pulled down.
		if(!planeMovement.startFlying)
		{
			minY = 0.0f;
			maxY = defaultMaxY;
		}
		else
		{
			minY = -defaultMaxY * 0.5f;
			maxY = defaultMaxY * 0.5f;
		}
		
		// Seeds the last position so the first measurement starts from where the handle stands.
		lastPosX = target.transform.position.x;
		lastPosY = target.transform.position.y;
	}
	
	private void OnDrag(Vector2 delta)
	{
		if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && target != null)
		{
			UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

			float dist = 0f;

			Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
			
			if (mPlane.Raycast(ray, out dist))
			{
				Vector3 currentPos = ray.GetPoint(dist);
				Vector3 offset = currentPos - mLastPos;
				mLastPos = currentPos;

				// The first drag event only records the start point, so the handle doesn't jump by
				// the distance from an earlier touch.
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

				lastPosY = target.transform.position.y;
				lastPosX = target.transform.position.x;

				// Movement is measured after the inherited Move instead of being taken from the
				// offset, so the totals follow what the handle really did.
				Move(offset);

				currentPosY = target.transform.position.y;
				currentPosX = target.transform.position.x;
				
				float diffY = currentPosY - lastPosY;
				float diffX = currentPosX - lastPosX;
				
				Vector3 moveForceInX = new Vector3(offset.x, 0.0f, 0.0f);
				Vector3 moveForceInY = new Vector3(0.0f, offset.y, 0.0f);
				
				// A step that would leave the range is undone on that axis only and is not added;
				// with acumY at 0.57 and maxY at 0.575, a rise of 0.01 is pushed back.
				if(diffY + acumY > maxY || diffY + acumY < minY)
				{
					Move(-moveForceInY);
				}
				else
				{
					acumY += diffY;	
				}
				
				if(diffX + acumX > maxX || diffX + acumX < minX)
				{
					Move(-moveForceInX);
				}
				else
				{
					acumX += diffX;
				}
			}
		}
	}
	
	private void FixedUpdate()
	{
		if(!mPressed)
		{
			// Only the sideways total decays while released; acumY is kept, so the throttle stays
			// where it was left.
			acumX = Mathf.Lerp(acumX, 0.0f, Time.deltaTime * 4.0f);
			target.transform.localPosition = Vector3.Lerp(target.transform.localPosition,
				new Vector3(localStartPos.x, target.transform.localPosition.y, target.transform.localPosition.z),
				Time.deltaTime);
		}

		// On the ground, acumY from 0 to 0.575 maps directly to 0..1. When flying, (acumY - minY)
		// / (2 * maxY) maps -0.2875..0.2875 to 0..1, so the handle at rest gives 0.5.
		if(!planeMovement.startFlying)
		{
			planeMovement.SetThrottleSpeed(acumY / maxY);
		}
		else
		{
			planeMovement.SetThrottleSpeed((acumY - minY) / (maxY * 2.0f));
		}

		planeMovement.SetYawTorque(acumX);
	}
}
