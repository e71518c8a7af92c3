/*
 * Orbiting showcase camera for a list of cars: each LateUpdate picks CarList[showNo], turns a yaw
 * angle over time and eases the camera toward a point behind the car at that angle, at a fixed
 * height. The OnGUI arrow buttons change showNo, clamp it into the list and reset the orbit timer
 * rot, so the new car is viewed again from -45 degrees.
 */
using UnityEngine;

public class CamSmoothFollow : MonoBehaviour {
	public 	Transform 	target;
	public  Transform[]CarList;
	public	int			showNo;
	public 	float 		distance 			= 10.0f;
	public 	float 		heightDamping 		= 2.0f;
	public 	float 		rotationDamping 	= 3.0f;
	private Vector3 	lastPos 			= Vector3.zero;		
    private Vector3 currentVelocity = Vector3.zero;							
	private float 		wantedRotationAngle = 0.0f;							
	public 	float 		rot 				= 0.0f;									

	/* Camera follow a target from behind,
	 * adjust distance and height as you need */
	void LateUpdate () 
	{
        // F12 saves a screenshot named after the shown index; for example, showNo 2 gives
        // car2.png.
        if (Input.GetKeyDown(KeyCode.F12))
            Application.CaptureScreenshot("car"+showNo+".png");	

		// The clamp in OnGUI keeps showNo between 0 and CarList.Length-1.
		target=CarList[showNo];
		if (!target)
			return;

		Vector3 deltaVelocity = (target.position - lastPos) / Time.deltaTime;	
		deltaVelocity.y = 0.0f;													
		lastPos = target.position;	
		
		/* Calculate the current rotation angles */
		rot = rot + Time.deltaTime;
		// The yaw falls by 10 degrees per second of rot: it is -45 at rot 0 and -75 after 3
		// seconds.
		wantedRotationAngle = (-45)-(rot*10);
		
		
		float wantedHeight = 1f;														
		float myRotationAngle = transform.eulerAngles.y;				
		float myHeight = transform.position.y;												
		
		myRotationAngle = wantedRotationAngle;													
		// The height closes heightDamping*deltaTime of the remaining gap each frame, about 3% per
		// frame at 60 fps.
		myHeight = Mathf.Lerp (myHeight, wantedHeight, heightDamping * Time.deltaTime);		
		
		/* Rotate and position camera */
		Quaternion currentRotation = Quaternion.Euler (0, myRotationAngle, 0);	
		
		
		Vector3 position = target.position;														
		// The camera steps distance units back along the rotated forward axis, so it sits on the
		// opposite side of the car from the yaw direction.
		position -= currentRotation * Vector3.forward * distance;								
		// The height comes from the eased myHeight, not from the car; the position is then eased
		// by Time.deltaTime*10, about a sixth of the gap per frame at 60 fps.
		position.y = myHeight;																	
	
		/* Adjust camera position */
		transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime*10);				
	
		/* Look at the car */
		Vector3 wantedPosition = target.position;												
		// The camera aims at world height 0.25 under the car, not at the car's pivot.
		wantedPosition.y = 0.25f;										
		transform.LookAt (wantedPosition);														
	}   

    void OnGUI()
    {
       


     

            // ">" steps back one car and "<" steps forward one; both reset rot so the orbit starts
            // over.
            if (GUI.Button(new Rect(Screen.width*0.5f,Screen.height-50,100, 50),">"))
            {
                showNo--;
                rot = 0;
            }
            if (GUI.Button(new Rect(Screen.width * 0.5f-100, Screen.height - 50, 100, 50),"<"))
            {
                showNo++;
                rot = 0;
            }
            showNo = Mathf.Clamp(showNo, 0, CarList.Length - 1);
    
    }

    
}
