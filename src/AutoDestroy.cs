using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	public float delayTime = 4;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts down in real frame time, so with the default 4 the object goes on the first frame
		// after 4 seconds; zero or less removes it on the first Update.
		delayTime -= Time.deltaTime;
		if(delayTime <= 0 ){
			Destroy(gameObject);
		}
	}
}
