/*
 * Caps the screen width at 1080 at startup, then applies a High, Middle or Low level stored in
 * PlayerPrefs by dividing that capped size. A slider sets the level, so
 * UpdateResolutionPlayerPrefs must run before UpdateResolution for a change to show.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenResolutionManager : MonoBehaviour {

	public Slider slider;

	private int nativeWidth;
	private int nativeHeight;

	void Start () {

		nativeWidth = Screen.width;
		nativeHeight = Screen.height;

		PlayerPrefs.SetString("ScreenResolution","High");
		if(nativeWidth > 1080)
		{
			// Keeps the aspect ratio: for example, 1440x2560 becomes 1080x1920.
			nativeHeight = Mathf.CeilToInt( (nativeHeight*1080)/(float)nativeWidth );
			nativeWidth = 1080;
		}

		Screen.SetResolution(nativeWidth, nativeHeight, true);
	}

	public void UpdateResolution () {

		// Any other stored value keeps the capped native size.
		int x = nativeWidth;
		int y = nativeHeight;

		if( PlayerPrefs.GetString("ScreenResolution") == "High")
		{
			y = nativeHeight;
			x = nativeWidth;
		}
		else if( PlayerPrefs.GetString("ScreenResolution") == "Middle")
		{
			// Middle divides by 1.25, so 1080x1920 gives 864x1536, and Low divides by 1.5, giving
			// 720x1280.
			y = Mathf.CeilToInt(nativeHeight/1.25f);
			x = Mathf.CeilToInt(x/1.25f);
		}
		else if( PlayerPrefs.GetString("ScreenResolution") == "Low")
		{
			y = Mathf.CeilToInt(nativeHeight/1.5f);
			x = Mathf.CeilToInt(nativeWidth/1.5f);
		}

		Screen.SetResolution(x, y, true);
	}

	public void UpdateResolutionPlayerPrefs ()
	{
		if( slider.value == 0 )
		{
			PlayerPrefs.SetString("ScreenResolution","High");
		}
		else if ( slider.value == 1 )
		{
			PlayerPrefs.SetString("ScreenResolution","Middle");
		}
		else if ( slider.value == 2 )
		{
			PlayerPrefs.SetString("ScreenResolution","Low");
		}
	}
}
