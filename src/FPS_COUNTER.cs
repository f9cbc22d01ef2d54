using UnityEngine;


public class FPS_COUNTER : MonoBehaviour {
 
    // Attach this to a GUIText to make a frames/second indicator.
    //
    // It calculates frames/second over each updateInterval,
    // so the display does not keep changing wildly.
    //
    // It is also fairly accurate at very low FPS counts (<10).
    // We do this not by simply counting frames per interval, but
    // by accumulating FPS for each frame. This way we end up with
    // correct overall FPS even if the interval renders something like
    // 5.5 frames.

    public float updateInterval = 0.5F;
    public Terrain TR1;
    /// <summary>
    /// The nonzero starting values keep the first interval from dividing zero by zero.
    /// </summary>
    private float accum = 0.01f;
    private float frames = 0.001f;
    private float timeleft;
	public int fps1;
 
    void  Start ()
    {
        timeleft = updateInterval;
    }
   
    void  Update ()
    {
        timeleft -= Time.deltaTime;
        // timeScale over deltaTime is that frame's FPS; averaging these per-frame values stays
        // accurate when only a few frames fall in an interval.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
   
        // Interval ended - update GUI text and start new interval
        if(timeleft <= 0.0)
        {
            guiText.text = "FPS:" + (accum/frames).ToString("f2");
            fps1 =(int)(accum/frames);
            timeleft = updateInterval;
            accum = 0;
            frames = 0;
        }
        // The gap from 70 to 80 leaves the detail distance steady in between. It changes by 0.25
        // each frame and stays roughly within 80 to 250.
        if(fps1>80){
            if(TR1.detailObjectDistance<250)
            TR1.detailObjectDistance=TR1.detailObjectDistance+0.25f;
        }
        if(fps1<70){
            if(TR1.detailObjectDistance>80)
            TR1.detailObjectDistance=TR1.detailObjectDistance-0.25f;
        }
    }
}
