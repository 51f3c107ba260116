/*
 * Sets this object's CanvasScaler to match a 1920x1080 layout. Screens narrower than 16:9 match
 * width (0), and all others match height (1). For example, 4:3 gives an aspect of 1.333, which is
 * below 1.778, so width is matched.
 */
using UnityEngine;
using UnityEngine.UI;


public class maincamerafit : MonoBehaviour
{
	// Use this for initialization
	void Start ()	
    {
		float standard_width = 1920;
		float standard_height = 1080;
        float device_width = 0f;
        float device_height = 0f;
        float adjust_width;
        device_width = Screen.width;
        device_height = Screen.height;
        float standard_aspect = standard_width / standard_height;
        float device_aspect = device_width / device_height;
        if (device_aspect<standard_aspect)
        {
            adjust_width = standard_aspect / device_aspect;
        }
        else
        {
            // adjust_width only acts as a flag here: 0 selects height matching below.
            adjust_width = 0f;
        }
        CanvasScaler cs = transform.GetComponent<CanvasScaler>();
        if (adjust_width==0f)
        {
            cs.matchWidthOrHeight = 1;
        }
        else
        {
            cs.matchWidthOrHeight = 0;
        }
	}
}
