using UnityEngine;

/// <summary>
/// No behaviour. GyroTest2 attaches it to the BulletPostion object.
/// </summary>
public class OnlyForGyro : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
