using UnityEngine;

public class FPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	
	private float timeleft;
	private float accum = 0f;
	private int frames = 0;
	
	public GUIText guiText1;
	
	void Update()
	{
		// A frame of the pause (timeScale 0) and the first after it (deltaTime 0) have no rate to add.
		if(Time.timeScale == 0 || Time.deltaTime == 0)
			return;
		timeleft -= Time.deltaTime;
		// Each frame adds its instantaneous rate, scaled by timeScale, so the display shows the
		// average rate over the interval rather than frame count divided by elapsed time.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		
		if( timeleft <= 0.0 )
		{
			// Example: 30 frames whose rates sum to 1800 give 60.00.
			float fps = accum / frames;
			guiText1.text = "" + fps.ToString("f2");
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
