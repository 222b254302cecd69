/*
 * Rotates this object from the gyroscope once open_gyro has been called. Awake wraps it in
 * camParent, which is itself placed under a new camGrandParent attached to the old parent. The
 * gyro rotation is therefore applied locally inside a tilted frame, while the outer placement
 * stays free. Update writes the attitude times an orientation correction into the local rotation
 * each frame while use_gyr is set, and close_gyro stops it. On devices without a gyroscope nothing
 * rotates.
 */
using UnityEngine;

public class GyroscopeTest : MonoBehaviour {
    /// <summary>
    /// Static, so every instance shares it and it holds the result of the last Awake.
    /// </summary>
    private static bool gyroBool;
    private Gyroscope gyro;
    private Quaternion quatMult;
    private Quaternion quatMap;
    private GameObject camParent;
    private bool canGyro = false;//是否使用陀螺仪
    public bool use_gyr;
    private Quaternion initialRotation;
    private Quaternion gyroInitialRotation;
    void Awake() {
        //获取父类Parent
        UnityEngine.Transform orignalParent = transform.parent;
        //创建一个camParent实例   这是实际与陀螺仪关联影响的position
        camParent = new GameObject("camParent");
        camParent.transform.position = transform.position;
        transform.parent = camParent.transform;
        //得到一个camGrandParent实例  这个是主相机放置在矩阵下的相对位置的父类，临时顺带保存着OrignalParent
        GameObject camGrandParent = new GameObject("camGrandParent");
        camGrandParent.transform.position = transform.position;
        camParent.transform.parent = camGrandParent.transform;
        camGrandParent.transform.parent = orignalParent;
        gyroBool = SystemInfo.supportsGyroscope;
        if (gyroBool)
        {
            gyro = Input.gyro;
            gyro.enabled = true;
            camParent.transform.eulerAngles = new Vector3(90, 90, 0);
            // All four orientations use the same half turn about z; for any other orientation
            // quatMult keeps its default all-zero value.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft)
            {
                quatMult = new Quaternion(0, 0, 1, 0);
            }
            else if (Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                quatMult = new Quaternion(0, 0, 1, 0);
            }
            else if (Screen.orientation == ScreenOrientation.Portrait)
            {
                quatMult = new Quaternion(0, 0, 1, 0);
            }
            else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                quatMult = new Quaternion(0, 0, 1, 0);
            }
            // Keeps the screen on while the gyroscope drives the view.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        else
        {
            return;
        }
    }
	// Use this for initialization
	void Start () {
	}

    private void startGyro() {
        print("startGyro");
        canGyro = true;
    }

    private void stopGyro() {
        print("stopGyro");
        canGyro = false;
    }
	void Update () {
        //手机陀螺仪快速方向切换的时候 imu可能会不稳定
        if (gyroBool && use_gyr)
        {
            quatMap = gyro.attitude;
            transform.localRotation = quatMap * quatMult;
        }
    }

    private void start_gyro()
    {
        initialRotation = transform.rotation;
        gyroInitialRotation = Input.gyro.attitude * quatMult;
    }

    //------------之后加载的外接脚本
    public void open_gyro() {
        initialRotation = transform.rotation;
        gyroInitialRotation = Input.gyro.attitude * quatMult;
        use_gyr = true;
    }
    public void close_gyro() {
        // Leaves the last gyro rotation in place; the object is not restored to any stored
        // rotation.
        use_gyr = false;
    }

    public void reser_parent() {
       
    }
}
