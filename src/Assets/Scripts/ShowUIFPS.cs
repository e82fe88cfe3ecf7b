/*
 * Measures frame rate over half-second windows and draws it, with the highest, lowest and device
 * details, as an on-screen label that persists across scene loads.
 */
using UnityEngine;

public class ShowUIFPS : MonoBehaviour
{
    private  float  fps;
    /// <summary>
    /// Starts high so the first sample always becomes the lowest.
    /// </summary>
    private  float  lowestFps = 9999;
    private  float  highestFps;
    /// <summary>
    /// Samples per second; 2 gives a window of 0.5 s.
    /// </summary>
    private  float  updateRate = 2.0f;
    private  float  deltaCount;
    private  int    frameCount;
    private  string fpsLabel = "wait...";
    private bool ready;
	
	// Use this for initialization
	void	Start () 
	{
		DontDestroyOnLoad(this.gameObject);
        ready = true;
    }
    
	// Update is called once per frame
	void	Update () 
	{
		if (!ready)
		{
			return;	
		}
        ++frameCount;
        deltaCount += Time.deltaTime;

        // Example: 30 frames over 0.52 s give an fps of 57.7, and deltaCount keeps 0.02 s toward
        // the next window.
        if (deltaCount > 1.0f/updateRate)
        {
            fps = frameCount/deltaCount;
            frameCount = 0;
            deltaCount -= 1.0f/updateRate;
            
            if (fps > highestFps) highestFps = fps;
            if (fps < lowestFps) lowestFps = fps;

            fpsLabel = 	"FPS: " + fps.ToString("f0") + 
						"\nCao nhat: " + highestFps.ToString("f0") + 
						"\nThap nhat: " + lowestFps.ToString("f0") +
						"\n Thiet bi: " + SystemInfo.deviceModel +
                        "\n Loai chip: " + SystemInfo.processorType + 
						"\n("+SystemInfo.processorCount+" cores, "+SystemInfo.systemMemorySize+"MB RAM)" +
						"\n"+Screen.width+"x"+Screen.height+" @"+Screen.currentResolution.refreshRate+" (" + SystemInfo.graphicsMemorySize + "MB VRAM)";
        }
    }    
    
    void OnGUI ()
	{ 
		GUI.Label(new Rect(Screen.width/10,Screen.height/6, Screen.width/3, Screen.height), fpsLabel + string.Empty); 
	}
}
