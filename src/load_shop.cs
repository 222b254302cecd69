using UnityEngine;

/*
	 this class is about (Assets -> load_script -> load_shop)   
	 */
public class load_shop : MonoBehaviour
{
	/// <summary>
	/// Only holds the shop's weapon, item and skill object lists; there is no per-frame logic.
	/// </summary>
	public GameObject[] weapon_items;
	public GameObject[] item_items;
	public GameObject[] skill_items;
	
	// Use this for initialization
	void Start ()
	{
 
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
