/*
 * Gives a target floating damage text. Start creates one shared HUD root under the NGUI camera if
 * none exists yet, then adds a HUD prefab child that follows the target. ShowDamage writes through
 * that child's HUDText, and the child is destroyed along with this component.
 */
using UnityEngine;

public class DamageHud : MonoBehaviour {
	public Transform target;
	public GameObject hudPrefab;//血条的目标父物体

	private HUDText m_Text;
	private GameObject hudChild;

	// Use this for initialization
	void Start () {
		//创建公共的HudRoot
		if( HUDRoot.go == null){
			GameObject hudRoot=Resources.Load ("UIPrefabs/HudRoot") as GameObject;
			//在NGUI Camera下创建HUDRoot 实例化HUDRoot UICamera后的父物体
			GameObject nguiCameraObj = FindObjectOfType<UICamera>().gameObject;
			GameObject hudInst = Instantiate(hudRoot, nguiCameraObj.transform.position, nguiCameraObj.transform.rotation) as GameObject;
			hudInst.transform.parent = nguiCameraObj.transform;//将复制的ｈｕｄＲｏｏｔ的父物体设置为Ｃａｍｅｒａ
			// Resetting local position, rotation and scale after parenting keeps the root on the
			// camera at unit scale.
			hudInst.transform.localPosition = Vector3.zero;
			hudInst.transform.localRotation = Quaternion.identity;
			hudInst.transform.localScale = Vector3.one;
		}
		//实例化HPhud
		hudChild = NGUITools.AddChild(HUDRoot.go, hudPrefab);//因为HUDRoot中多了一个脚本（只造成游戏物体一帧的延时），执行顺序改变 使自己的脚本先执行，可以设置HUDRoot prefab上的脚本执行顺序
		m_Text = hudChild.GetComponentInChildren<HUDText>();
		//指定目标 随玩家移动改变对应血条位置
		UIFollowTarget o = hudChild.AddComponent<UIFollowTarget>();
		o.target = target;
	}

	public void ShowDamage(object obj){
		// Start must run before this, since m_Text is only set there.
		m_Text.Add(obj.ToString(), Color.red, 0.5f);
	}

	// Update is called once per frame
	void Update () {
		//调用ｗirteDamageText
		if(m_Text != null){
			if(Input.GetKeyDown(KeyCode.Q)){
				m_Text.Add("Left-click, right-click", Color.cyan, 0.5f);
			}
		}
	}
	void OnDestroy(){
		if(hudChild != null){
			Destroy(hudChild);
		}
	}
}
