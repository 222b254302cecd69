using UnityEngine;

public class DoorManager : MonoBehaviour {

	//可以给多个门
	public GameObject[] active_list;
	//门 得有打开和关闭动画类
	//一个脚本里 所以开关都写在一起
	public string function_name = "beActive";

	void OnTriggerEnter(Collider other)
	{
		// Only the Player tag triggers; every entry resends the message, and each listed object
		// needs a method with that name.
		if (other.gameObject.tag.Equals("Player"))
		{
			foreach (GameObject ac in active_list)
			{
				//消息 门脚本中

				ac.SendMessage(function_name);
			}
		}
	}
}
