/*
 * Orbits the camera around target only while the static flag izin is true, and izin starts false.
 * The yaw turns at 20 degrees per second from -45, the camera keeps 5 units away and eases toward
 * height 1.5, and it looks at the target's point at y 0.
 */
using UnityEngine;

public class CarCamAround : MonoBehaviour {
    public	Transform 	target;
	private float 		distance = 5.0f;
	private float 		heightDamping = 2.0f;
	private float 		rotationDamping = 3.0f;
	private Vector3 	lastPos = Vector3.zero;
    private Vector3 currentVelocity = Vector3.zero;
	private float 		wantedRotationAngle = 0.0f;
	public float 		rot = 0.0f;
    public static bool izin=false;
    void LateUpdate () 
	{
        // izin is static, so setting it once turns this on for every instance.
        if (izin==true)
        {
            if (!target)
                return;
            Vector3 deltaVelocity = (target.position - lastPos) / Time.deltaTime;
            deltaVelocity.y = 0.0f;
            lastPos = target.position;
            rot += Time.deltaTime;
            // This is twice the rate of CamSmoothFollow: after 2 seconds the yaw is -85 degrees.
            wantedRotationAngle = -45 - (rot * 20);

            float wantedHeight = 1.5f;
            float myRotationAngle = transform.eulerAngles.y;
            float myHeight = transform.position.y;

            myRotationAngle = wantedRotationAngle;
            myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);

            Quaternion currentRotation = Quaternion.Euler(0, myRotationAngle, 0);


            Vector3 position = target.position;
            position -= currentRotation * Vector3.forward * distance;
            position.y = myHeight;

            // The position moves about a sixth of the remaining gap per frame at 60 fps.
            transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * 10);
            Vector3 wantedPosition = target.position;
            wantedPosition.y = 0;
            transform.LookAt(wantedPosition);
        }
	}
}
