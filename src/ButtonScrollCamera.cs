/*
 * Pages the scrolling camera forward for a positive direction, and backward for zero or negative.
 */
using UnityEngine;

public class ButtonScrollCamera : MonoBehaviour 
{
		public CustomDragCamera scrollingCamera;
		public int direction;

		void OnClick()
		{
			if(direction > 0)
			{
				scrollingCamera.NextPage();
			}
			else
			{
				scrollingCamera.PreviousPage();
			}
		}
}
