using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour {

	public Text guiText;

	public float updateInterval = 0.5f;

	private float accum = 0f;	// FPS accumulated over the interval
	private int frames = 0;		// Frames drawn over the interval
	private float timeleft;		// Left time for current interval
	private float fps;
	private string format;
    
	void Start()
	{
		if (!this.guiText)
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			// Disabling stops Update, so a missing text never runs the counter.
			enabled = false;
			return;
		}
		timeleft = updateInterval;
		this.guiText.color = Color.red;
	}
    
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate scaled by time scale, e.g. 0.02s at scale 1 adds
		// 50.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
        
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			// Average of per-frame rates, e.g. 1500 over 30 frames gives 50, floored for display.
			fps = (accum / frames);
			fps = Mathf.FloorToInt(fps);
			this.guiText.text = fps+" FPS";
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
