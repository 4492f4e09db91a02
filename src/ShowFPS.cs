using UnityEngine;

/// <summary>
/// Shows an averaged frame rate on the Text component of the same GameObject and refreshes it every
/// updateInterval seconds. The text is red below 10, yellow below 30 and green otherwise. Without a
/// Text component the script disables itself.
/// </summary>
public  class ShowFPS : MonoBehaviour {

    UnityEngine.UI.Text mFPStextComponent;
    private float accum   = 0f;
    private int   frames  = 0;
    private float timeleft;

    public float updateInterval = 0.5f;

    // Use this for initialization
    void Start () {
        mFPStextComponent = GetComponent<UnityEngine.UI.Text>();

        if (!mFPStextComponent)
        {
            enabled = false;
            return;
        }

        timeleft = updateInterval;  
    }
	
	// Update is called once per frame
	void Update () {
        timeleft -= Time.deltaTime;
        // Each frame adds its instantaneous rate scaled by timeScale: deltaTime 0.02 at timeScale
        // 1 adds 50. The reading is therefore the mean of per-frame rates.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            mFPStextComponent.text = System.String.Format("{0:F2} FPS", fps);
            if (fps < 10)
            {
                mFPStextComponent.material.color = Color.red;
            }
            else if (fps < 30)
            {
                mFPStextComponent.material.color = Color.yellow;
            }
            else
            {
                mFPStextComponent.material.color = Color.green;
            }

            // Resetting the three counters starts a fresh averaging window.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }	
	}
}
