/*
 * Shows frames per second, recomputed every updateInterval seconds of real time as frames counted
 * divided by elapsed time; 30 frames in 0.5 s shows 60.00.
 */
using UnityEngine;

public class FPSC : MonoBehaviour
{
    public GUIText FPSText;
    public float updateInterval = 0.5f;
    
    private double lastInterval;
    private int frames = 0;
    private float fps;
 
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
 
    void Update()
    {
        ++frames;
        double timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
			fps = (float)(frames/(timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
        // The text is set every frame but only changes when fps is recomputed.
        FPSText.text = "FPS : " + fps.ToString("f2");
    }
}
