using UnityEngine;

public class Test : MonoBehaviour {

	void Start ()
    {
        print( "2222222222222222222222" );
	}
	
	// Update is called once per frame
	void Update () {
        print( "8888888888888888888" );
	}

    void OnEnable()
    {
        // Enabling this doubles game speed, and disabling it does not restore it.
        Time.timeScale = 2;
        print( "000000000000000" );
    }
    void OnDisable()
    {
        print( "11111111111111111111" );
    }
}
