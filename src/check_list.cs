/*
 * Holds a display name and a list of objects, with no behaviour.
 */
using UnityEngine;

public class check_list : MonoBehaviour
{
	public string show_name;

	public GameObject[] item_list;
}
