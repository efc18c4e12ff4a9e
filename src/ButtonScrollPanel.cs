/*
 * Pages the draggable panel forward for a positive direction, and backward for zero or negative.
 */
using UnityEngine;

public class ButtonScrollPanel : MonoBehaviour 
{
		public CustomDragPanel draggablePanel;
		public int direction;

		void OnClick()
		{
			if(direction > 0)
			{
				draggablePanel.NextPage();
			}
			else
			{
				draggablePanel.PreviousPage();
			}
		}
}
