/*
 * Moves forward speed units each frame; on touching a trigger named devCam it spawns effectGo at
 * that object's position and destroys itself two seconds later.
 */
using UnityEngine;

/// <summary>
/// 测试简单的子弹碰撞
/// </summary>
public class BulletAction : MonoBehaviour {
	public Transform effectGo;  //一个特效，这是创建的粒子特效的预制件。拖拽粒子系统.你可以做任何一个特效或GO等任何东西
	public float speed = 2;     //子弹移动的速度

	void Start () {

	}


	void Update () {
		transform.Translate(Vector3.forward * speed); //前移
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "devCam")
        {
            Instantiate(effectGo,other.transform.position,Quaternion.identity);  //生成粒子系统
            Destroy(gameObject,2); 
        }
    }
}
