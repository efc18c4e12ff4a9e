/*
 * Hides once elapsed game time reaches 4.01 seconds. A click jumps the timer to that point and
 * hides immediately.
 */
using UnityEngine;

public class ButtonSkipAnim : MonoBehaviour 
{
	void Update()
	{
		if(GameManager.Instance.GetElapsedTime() >= 4.01f)
		{
			this.gameObject.SetActive(false);
		}
	}
	void OnClick()
	{
		GameManager.Instance.SetElapsedTime(4.01f);
		
		this.gameObject.SetActive(false);
	}
}
