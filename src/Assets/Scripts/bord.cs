/*
 * Once at start, places the object at a bottom screen corner, 8 units in front of the main camera.
 */
using UnityEngine;

public class bord : MonoBehaviour {

    public int type;
    Camera cam;
	
    void Start()
    {
        cam = GameObject.FindGameObjectWithTag("MainCamera").camera;

        // type 1 gives bottom-left and type 2 gives bottom-right; any other value leaves the
        // position unchanged.
        if (type == 1)
        transform.position = cam.ScreenToWorldPoint(new Vector3(0,0, 8));
        else if (type == 2)
        transform.position = cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 8));
    }
}
