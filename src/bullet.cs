/*
 * Moves a shot forward at speed, plays the player's gun sound when it spawns, and destroys it
 * after 0.2 seconds or on touching anything not named player.
 */
using UnityEngine;

public class bullet : MonoBehaviour 
{
	public int gunId = 1;
	public Vector3 start_position;
	public Vector3 target = Vector3.zero;
	public float speed = 8.0f;
	public bool LightningEmitter=false;
	// Use this for initialization
	void Start () 
	{		
		GameObject.FindGameObjectWithTag("Player").GetComponent<playerAIController>().playGunSound(gunId);
		start_position = transform.position;
		if (collider != null)
		{
			// Making the collider a trigger lets OnTriggerEnter handle contacts.
			collider.isTrigger = true;
		}
		Invoke("Delete",0.2f);
	}
	
	// Update is called once per frame
	void Update () 
	{
				if(LightningEmitter){
				}else{

			  	if (target != Vector3.zero)
			  	{
					// Translate moves along the shot's own forward axis; target only gates
					// movement.
					transform.Translate (Vector3.forward * speed * Time.deltaTime);
				}
		}
	}
	
	void Delete()
	{
			Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The name and the root name are both checked, so hitting any child of the player leaves
		// the shot alive.
		if(other.transform.name!="player")
		{	
			if(other.transform.root!=null)
			{
				if(other.transform.root.name!="player")
				{
					Destroy(gameObject);
				}
			}
			else
			{
				Destroy(gameObject);
			}
		}
	}
	
	void OnCollisionEnter(Collision  collision)
	{
			if(collision.transform.name!="player")
			{	
				if(collision.transform.root!=null)
				{
					if(collision.transform.root.name!="player")
					{
						Destroy(gameObject);
					}
				}
				else
				{
					Destroy(gameObject);
				}
			}
	}
}
