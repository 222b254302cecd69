/*
 * Drives a camera from the device gyroscope through a helper parent. Start inserts camParent
 * between this object and its old parent, and adds a BulletPostion child that follows the camera's
 * pitch and yaw. Update pins both local positions every frame, so nothing can drift them, then
 * applies the gyro attitude.
 */
using UnityEngine;

public class GyroTest2 : MonoBehaviour {
    private bool gyroBool;
    private Gyroscope gyro;
    private Quaternion rotFix;
    private GameObject camParent;
    private GameObject bulletPostion;
    private Vector3 targetPos = new Vector3(0, 1.2f, 0.1f);
    // Use this for initialization
    void Start () {
	    Transform cam = transform.parent;
        camParent = new GameObject("camParent");
        bulletPostion = new GameObject("BulletPostion");
        bulletPostion.transform.parent = camParent.transform;
        bulletPostion.transform.localPosition = new Vector3(0, 0.1f, 0.1f);
        camParent.transform.position = Vector3.zero;
        transform.parent = camParent.transform;
        bulletPostion.AddComponent<OnlyForGyro>();
        camParent.transform.parent = cam;
        gyroBool = SystemInfo.supportsGyroscope;
        // Turns the helper 90° about x and y; the gyro rotation below is applied inside this
        // frame.
        camParent.transform.eulerAngles = new Vector3(90, 90, 0);
        if (gyroBool) {
            gyro = Input.gyro;
            gyro.enabled = true;
            // (0,0,1,0) is a half turn about z, applied after each attitude reading.
            rotFix = new Quaternion(0, 0, 1, 0);
        }
        camParent.transform.position = targetPos;
	}
	
	// Update is called once per frame
	void Update () {
        if (camParent.transform.localPosition != targetPos) {
            camParent.transform.localPosition = targetPos;
        }
        if (transform.localPosition != new Vector3(0, 0.1f, 0)) {
            transform.localPosition = new Vector3(0, 0.1f, 0);
        }
        if (gyroBool) {
            Quaternion quatMap = gyro.attitude * rotFix;
            transform.localRotation = quatMap; 
        }
        // Roll is dropped, so the bullet origin turns only with pitch and yaw.
        bulletPostion.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,0);
	}
   
}
