/*
 * Drives a HUD element whose behaviour is chosen by its GameObject name; only "demageShow" does
 * any work in Update. For that element, while the hero's blood is at or below 1000 and the player
 * is not invincible, it blinks the damage texture. Otherwise it stops blinking and
 * handle_demage_show picks the damage texture, the invincibility texture or nothing. The label
 * helpers copy counts from the UpdateNUI on the root.
 */
using UnityEngine;
public class updateSpell : MonoBehaviour
{
	private UITexture uiTexture;
	private UpdateNUI updateNui;
	public Texture demageTextrue;
	public Texture hideTextrue;
	
	// Use this for initialization
	private void Start()
	{
		// UpdateNUI must sit on the root transform, or the "demageShow" branch has nothing to
		// read.
		updateNui = transform.root.GetComponent<UpdateNUI>();
		uiTexture = transform.GetComponent<UITexture>();
		delayTime = shakeDelay;
		sDelay = showDelay;
	}
	
	private bool showShake;
	public float shakeDelay = 0.4f;
	public float showDelay = 0.4f;
	private float sDelay;
	private float delayTime;
	
	// Update is called once per frame
	private void Update()
	{
		switch(this.transform.name)
		{
		case "currentBlood" :
			break;
		case "showBlood" :
			break;
		case "showGunEffect" :
			break;
		case "showGrenade" :
			break;
		case "showBullet" :
			break;
		case "gunKind" :
			break;
		case "demageShow" :
			if(updateNui.Hero_blood_now <= 1000f && !playerAIController.Instance.Invincible)
			{
				if(playerAIController.Instance.Invincible)
				{
					showShake = false;
				}
				else
				{
					showShake = true;
				}
			}
			else
			{
				showShake = false;
				// This branch runs when blood is above 1000 or the player is invincible, and the
				// blink timers are left where they stopped.
				handle_demage_show();
			}
			break;
		}
		
		
		// sDelay counts down only after delayTime has run out. With both delays at 0.4, the
		// texture turns on after 0.4 s, turns off 0.4 s later, and then the cycle restarts.
		if(showShake)
		{
			delayTime -= Time.deltaTime;
			if(delayTime <= 0)
			{
				ShowDamageShake();
				
				sDelay -= Time.deltaTime;
				
				if(sDelay <= 0)
				{
					delayTime = shakeDelay;
					sDelay = showDelay;
					uiTexture.enabled = false;
				}
			}
		}
		
	}
	
	// 处理当前血量
	private void handle_current_blood()
	{
	
	}
	
	// 处理血条
	private void handle_blood_spell()
	{
	
	}
	
	// 处理当前道具数量
	private void handle_gun_effect_number()
	{
		this.GetComponentInChildren<UILabel>().text = this.transform.root.GetComponent<UpdateNUI>().Hero_gun_effect.ToString();
	}
	
	// 处理当前的手雷数量
	private void handle_Grenade_number()
	{
		this.GetComponentInChildren<UILabel>().text = this.transform.root.GetComponent<UpdateNUI>().Hero_grenade_number.ToString();
	}
	
	// 处理当前子弹数量
	private void handle_bullet_number()
	{
		this.GetComponentInChildren<UILabel>().text = this.transform.root.GetComponent<UpdateNUI>().Hero_bullet_now.ToString();
	}
	
	// 处理当前使用的武器类型
	private void handle_gun_kind()
	{
		this.GetComponentInChildren<UILabel>().text = this.transform.root.GetComponent<UpdateNUI>().Hero_gun_number.ToString();
	}

	// 处理玩家受到伤害的效果+主角无敌状态显示
	private void handle_demage_show()
	{
		// The damage flag takes priority, so the invincibility texture shows only when no damage
		// flag is set.
		if(this.transform.root.GetComponent<UpdateNUI>().Hero_demage_show)
		{
			this.transform.GetComponent<UITexture>().enabled = true;
			this.transform.GetComponent<UITexture>().mainTexture = demageTextrue;
		}
		else if(playerAIController.Instance.Invincible)     //被伤害无敌时间
		{
			this.transform.GetComponent<UITexture>().enabled = true;
			this.transform.GetComponent<UITexture>().mainTexture = hideTextrue;
		}
		else
		{
			this.transform.GetComponent<UITexture>().enabled = false;
		}
	}
	
	void ShowDamageShake()
	{
		uiTexture.enabled = true;
		uiTexture.mainTexture = demageTextrue;
	}
}
