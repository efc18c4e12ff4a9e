/*
 * Toggles the shared gear between 0 and 1, showing the forward sprite for 0 and the reverse sprite
 * for 1, and notifies OnGearShift listeners. Start only mirrors the stored gear. A click with any
 * other gear value changes nothing but still raises the event.
 */
using UnityEngine;

public class ButtonShiftBox : MonoBehaviour 
{
		public UISprite forward;
		public UISprite reverse;
	
		public ButtonShiftEventDelegate OnGearShift;
	
		void Start () 
		{
			if(GameManager.Instance.currentGear == 1)
			{
				forward.gameObject.SetActive(false);
				reverse.gameObject.SetActive(true);
			}
			else if(GameManager.Instance.currentGear == 0)
			{
				forward.gameObject.SetActive(true);
				reverse.gameObject.SetActive(false);
			}
		}
	
		void OnClick () 
		{
			if(GameManager.Instance.currentGear == 0)
			{
				GameManager.Instance.currentGear = 1;
				
				forward.gameObject.SetActive(false);
				reverse.gameObject.SetActive(true);
			}
			else if(GameManager.Instance.currentGear == 1)
			{
				GameManager.Instance.currentGear = 0;
			
				forward.gameObject.SetActive(true);
				reverse.gameObject.SetActive(false);
			}	
			
			if(OnGearShift != null)
			{
				OnGearShift();
			}
		}
	
		/// <summary>
		/// Keys 1 and 2 force gear 0 or 1. GetKey is true on every frame a key is held, so the
		/// event fires on each of those frames, and holding both keys ends on gear 1.
		/// </summary>
		void Update()
		{
			if(Input.GetKey(KeyCode.Alpha1)) 
			{
				GameManager.Instance.currentGear = 0;
			
				forward.gameObject.SetActive(true);
				reverse.gameObject.SetActive(false);
				
				if(OnGearShift != null)
				{
					OnGearShift();
				}
			}
			
			if(Input.GetKey(KeyCode.Alpha2)) 
			{
				GameManager.Instance.currentGear = 1;
				
				forward.gameObject.SetActive(false);
				reverse.gameObject.SetActive(true);
				
				if(OnGearShift != null)
				{
					OnGearShift();
				}
			}
		}
}
