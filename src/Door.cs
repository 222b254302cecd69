/*
 * Plays the door animation and sound once; open blocks later calls.
 */
using UnityEngine;


public class Door : MonoBehaviour {

	public bool open = false;

	void Start()
	{

	}
	public void beActive()
	{
		if (!open)
		{
			gameObject.GetComponent<Animation>().Play ();
			gameObject.audio.Play ();
			open = true;
		}
	}

}
