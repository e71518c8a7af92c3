/*
 * Measures the average frame rate. Once more than 5 seconds in total have passed below 40 fps, it
 * switches efektler off and stores performans as 1, so later starts disable efektler at once.
 */
using UnityEngine;

public class fps : MonoBehaviour {
    
    public float updateInterval = 0.5f;
      private float  accum;
      private int    frames;
     private float  timeleft;
   public float fpsdeger;
    public GameObject efektler;
    public float sure;
	void Start()
	{
        if (PlayerPrefs.GetInt("performans")==1)
            efektler.SetActive(false);
      timeleft = updateInterval;
    }
    void Update()
    {
         if (PlayerPrefs.GetInt("performans") == 0)
         {
             timeleft -= Time.deltaTime;
             // Each frame adds its own rate: at a steady 30 fps with timeScale 1, each frame adds
             // 30, and after 0.5 s the average over 15 frames is 30.
             accum += Time.timeScale / Time.deltaTime;
             ++frames;
             if (timeleft <= 0.0)
             {
                 fpsdeger = accum / frames;
                 timeleft = updateInterval;
                 accum = 0.0f;
                 frames = 0;
        }
            
             if (fpsdeger > 40)
                 efektler.SetActive(true);
             else
             {
                 // sure is not reset when the rate recovers, so slow time adds up over the
                 // session. fpsdeger is 0 until the first interval ends, so those early frames
                 // count as slow too.
                 sure += Time.deltaTime;
                 if (sure > 5)
                 {
                     efektler.SetActive(false);
                     PlayerPrefs.SetInt("performans",1);
                 }
             }
        }
    }
}
