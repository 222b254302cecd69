/*
 * Resets rotation at Start and destroys the object after life_time seconds.
 */
using System;
using UnityEngine;

public class effect : MonoBehaviour
{
	public float life_time = 2f;

	private void Start()
	{
		base.transform.rotation = Quaternion.identity;
	}

	private void Update()
	{
		if (this.life_time > 0f)
		{
			this.life_time -= Time.deltaTime;
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
