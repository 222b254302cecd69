/*
 * Shows the grenade after a 0.02 second delay and counts liveTime down each frame. Once liveTime
 * drops below zero, it spawns the explosion effect and destroys the object.
 */
using UnityEngine;

public class grenadeController : MonoBehaviour
{
	public float liveTime = 2.0f; //手榴弹挂载点-粒子效果显示时间
	
	public GameObject explodEffect; //WM_GrenadeExplotionEffect爆炸粒子效果

	void Start ()
	{
		Invoke("ShowGameObject",0.02f);
	}
	
	void ShowGameObject() {
		this.gameObject.transform.renderer.enabled = true;
	}

	void Update ()
	{
		if (liveTime < 0)
		{
			spawn_effect();
			Destroy(gameObject); //render destory
			liveTime = 0;
		}
		else
		{
			liveTime -= Time.deltaTime;
		}
	}

	//爆炸
    void spawn_effect()
	{
		// 粒子效果
		if(explodEffect!=null)
		{
		   //第一个点带着爆炸效果
           //粒子爆炸
			Instantiate(explodEffect, this.transform.position, this.transform.rotation);
		}
    }
}
