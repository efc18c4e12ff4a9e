/*
 * Shows a banner texture fetched by id from the game manager, retrying each frame until the
 * texture is available. On click it logs the banner's link and opens it.
 */
using UnityEngine;

public class PreCloseBanner : MonoBehaviour
{
	private bool textureSet = false;

	public int bannerID = 1;
	
	private void Start()
	{
		LoadTexture();
	}
	
	private void Update()
	{
		// The texture may not be ready at Start, so polling stops only once one has been set.
		if(!textureSet)
			LoadTexture();
	}
	
	private void LoadTexture()
	{
		if(Singleton<GameManager>.Instance.GetPreBannerTexture(bannerID) != null)
		{
			UITexture texture = GetComponent<UITexture>();
		
			texture.mainTexture = Singleton<GameManager>.Instance.GetPreBannerTexture(bannerID);
		
			texture.MakePixelPerfect();
			
			textureSet = true;
		}
	}
	
	private void OnClick()
	{
		string url = Singleton<GameManager>.Instance.GetPreAdURL(bannerID);
		
		GoogleAnalytics.instance.LogEvent("IAS Click", "Screen: " 
			+ bannerID + ", URL: " 
			+ url.Replace("https://play.google.com/store/apps/details?id=", string.Empty));
		
		// An empty URL is still logged but opens nothing.
		if(url != string.Empty)
		{
			Application.OpenURL(url);
		}
	}
}
