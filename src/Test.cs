using UnityEngine;

public class Test : MonoBehaviour {
	float lastTimeScale = 1;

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
        // Enabling this doubles game speed; disabling it restores the speed it found.
        lastTimeScale = Time.timeScale;
        Time.timeScale = 2;
        print( "000000000000000" );
    }
    void OnDisable()
    {
        Time.timeScale = lastTimeScale;
        print( "11111111111111111111" );
    }
}
