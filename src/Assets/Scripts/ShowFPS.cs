/*
 * Shows the frame rate in a UILabel, averaged over windows of at least one real-time second.
 * Update counts frames and, once a window ends, writes frames divided by elapsed seconds.
 */
using UnityEngine;


public class ShowFPS : MonoBehaviour
{
    public UILabel label;
    private float lastInterval;
    private int frames = 0;
    private float updateInterval = 1;

	// Use this for initialization
	void Start () {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

	void Update ()
    {
        ++frames;

        float timeNow = Time.realtimeSinceStartup;
        if(timeNow > lastInterval + updateInterval)
        {
            if (label != null)
            {
                float fps = frames / (timeNow - lastInterval);
                // For example, 58 frames over 1.02 s shows "56.86FPS".
                label.text = fps.ToString("f2") + "FPS";
                frames = 0;
                lastInterval = timeNow;
            }
        }
    }
}
