/*
 * Tracks which page of a horizontal carousel the camera shows and springs the camera between
 * pages. Update works the index out again from the camera's x position so that manual drags keep
 * it in step. NextPage and PreviousPage step the index and spring to the chosen page. Every path
 * ends by showing or hiding the arrow buttons. The pages are treated as evenly spaced.
 */
using UnityEngine;

public class CustomDragCamera : MonoBehaviour
{
	private int pageIndex;
	
	public GameObject[] pages;
	
	public GameObject leftButton;
	public GameObject rightButton;
	
	private float distanceBetweenPages;
	
	private void Start()
	{
		pageIndex = 0;
		
		// Needs at least two pages; the gap between pages 0 and 1 is used as the spacing for all
		// of them.
		distanceBetweenPages = Vector3.Distance(pages[0].transform.position,
			pages[1].transform.position);
	}
	
	/// <summary>
	/// Crossing halfway to a neighbour switches the index: with spacing 10 and index 1, an x above
	/// 15 selects page 2 and an x below 5 selects page 0, and the index moves at most one page per
	/// frame.
	/// </summary>
	private void Update()
	{
		//Check to see if pages have been manually changed
		if(transform.position.x > pageIndex * distanceBetweenPages + distanceBetweenPages/2
			&& pageIndex < pages.Length - 1)
		{
			pageIndex++;
		}
		if(transform.position.x < pageIndex * distanceBetweenPages - distanceBetweenPages/2
			&& pageIndex > 0)
		{
			pageIndex--;
		}

		UpdateButtonVisibility();
	}
	
	public void NextPage()
	{
		if(pageIndex < pages.Length - 1)
		{
			pageIndex++;
			
			// The target takes the page's local x and z but keeps the camera's current world y.
			Vector3 target = new Vector3(
				pages[pageIndex].transform.localPosition.x,
				gameObject.transform.position.y,
				pages[pageIndex].transform.localPosition.z);

			SpringPanel.Begin(gameObject, target, 8.0f);
		}

		UpdateButtonVisibility();
	}
	
	public void PreviousPage()
	{
		if(pageIndex > 0)
		{
			pageIndex--;
			
			Vector3 target = new Vector3(
				pages[pageIndex].transform.localPosition.x,
				gameObject.transform.position.y,
				pages[pageIndex].transform.localPosition.z);

			SpringPanel.Begin(gameObject, target, 8.0f);
		}

		UpdateButtonVisibility();
	}

	public void UpdateButtonVisibility()
	{
		// The first page hides the left arrow, the last page hides the right arrow, and any page
		// in between shows both.
		if(pageIndex == 0)
		{
			NGUITools.SetActive(leftButton, false);
			NGUITools.SetActive(rightButton, true);
		}
		else if(pageIndex == pages.Length - 1)
		{
			NGUITools.SetActive(rightButton, false);
			NGUITools.SetActive(leftButton, true);
		}
		else
		{
			NGUITools.SetActive(rightButton, true);
			NGUITools.SetActive(leftButton, true);
		}
	}
}
