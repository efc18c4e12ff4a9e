/*
 * Pages a panel sideways, mirroring a camera carousel: the panel slides opposite to the page it
 * shows, so its x is negated wherever it is compared or set. Update follows manual drags by
 * working out the page index again. NextPage and PreviousPage step the index and start a spring
 * toward that page. Each path then refreshes the arrow buttons.
 */
using UnityEngine;

public class CustomDragPanel : MonoBehaviour
{
	private int pageIndex;
	
	public GameObject[] pages;
	
	public GameObject leftButton;
	public GameObject rightButton;
	
	private float distanceBetweenPages;
	
	private void Start()
	{
		pageIndex = 0;
		
		// Requires two or more pages; the spacing for all pages comes from the first pair.
		distanceBetweenPages = Vector3.Distance(pages[0].transform.position,
			pages[1].transform.position);
	}
	
	/// <summary>
	/// A panel at x = -25 with spacing 10 and index 2 gives -x = 25, which is above 2 * 10 + 5, so
	/// the index moves to 3 if a fourth page exists.
	/// </summary>
	private void Update()
	{

		//Check to see if pages have been manually changed
		if(-transform.position.x > pageIndex * distanceBetweenPages + distanceBetweenPages/2
			&& pageIndex < pages.Length - 1)
		{
			pageIndex++;
		}
		if(-transform.position.x < pageIndex * distanceBetweenPages - distanceBetweenPages/2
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
			
			Vector3 target = new Vector3(
				-pages[pageIndex].transform.localPosition.x,
				gameObject.transform.localPosition.y,
				-pages[pageIndex].transform.localPosition.z);

			// The target is the page's offset negated, so the panel moves against the page and keeps
			// its own height.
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
				-pages[pageIndex].transform.localPosition.x,
				gameObject.transform.localPosition.y,
				-pages[pageIndex].transform.localPosition.z);

			SpringPanel.Begin(gameObject, target, 8.0f);
		}

		UpdateButtonVisibility();
	}

	/// <summary>
	/// The arrows follow the index: no left arrow on the first page, no right arrow on the last,
	/// and both in between.
	/// </summary>
	public void UpdateButtonVisibility()
	{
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
