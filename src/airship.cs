/*
 * Tracks health for a destructible object and plays a staged death. Damage1 lowers
 * m_CurrentHealth, and when it reaches zero sets die. Update then runs Dead_effect every frame,
 * which spawns DeathEffect at each child in turn and finally schedules Die. Die counts a hit in
 * FightReport and deactivates the object. OnGUI draws a health bar over it once beActive has set
 * show_blood, but only during the fight scene.
 */
using UnityEngine;

public class airship : MonoBehaviour
{
	public Transform[] DeathSpawnObjects;

	public float MinDeathDelay;

	public float MaxDeathDelay;

	public float MaxHealth = 10f;

	public float m_CurrentHealth;

	public float ImpactDamageThreshold = 2f;

	public float ImpactDamageMultiplier;

	public float delay_time = 1f;

	public float dead_delay;

	public GameObject DeathEffect;

	public GameObject DemageEffect;

	protected AudioSource m_Audio;

	public AudioClip DeathSound;

	public bool die;

	private int object_index;

	private float temp_delay_time;

	public bool AlwayShow;
	public Texture2D Bar_bg;
	public Texture2D Bar_hp;

	public bool show_blood;

	private void Start()
	{
		// The inspector array is replaced by the direct children at Start, in hierarchy order, so
		// they become the death spawn points.
		this.DeathSpawnObjects = new Transform[base.transform.childCount];
		int index = 0;
		foreach (Transform child in base.transform)
		{
			this.DeathSpawnObjects[index] = child;
			index++;
		}
		this.m_CurrentHealth = this.MaxHealth;
		this.temp_delay_time = this.delay_time;
	}

	private void Update()
	{
		if (this.die)
		{
			this.Dead_effect();
		}
	}

	public virtual void Damage1(float damage)
	{
		if (!base.enabled)
		{
			return;
		}
		if (!vp_Utility.IsActive(base.gameObject))
		{
			return;
		}
		// Once health is at or below zero, further hits do nothing, so die is set only once per
		// life.
		if (this.m_CurrentHealth <= 0f)
		{
			return;
		}
		if (this.DemageEffect != null)
		{
			vp_Utility.Instantiate(this.DemageEffect, base.transform.position, base.transform.rotation);
		}
		// Mathf.Min stops negative damage from healing above MaxHealth; with health 3 and damage
		// 5, health becomes -2 and death starts.
		if ((this.m_CurrentHealth = Mathf.Min(this.m_CurrentHealth - damage, this.MaxHealth)) <= 0f)
		{
			if (this.m_Audio != null)
			{
				this.m_Audio.pitch = Time.timeScale;
				this.m_Audio.PlayOneShot(this.DeathSound);
			}
			this.die = true;
		}
	}

	public virtual void Die()
	{
		FightReport.Instance.hitCount++;
		vp_Utility.Activate(base.gameObject, false);
	}

	private void Dead_effect()
	{
		if (this.object_index < this.DeathSpawnObjects.Length)
		{
			if (this.temp_delay_time > 0f)
			{
				this.temp_delay_time -= Time.deltaTime;
			}
			else
			{
				// The timer starts at delay_time, so with delay_time 1 and three children the
				// effects spawn at about 1, 2 and 3 seconds.
				this.temp_delay_time = this.delay_time;
				if (this.DeathEffect != null)
				{
					vp_Utility.Instantiate(this.DeathEffect, this.DeathSpawnObjects[this.object_index].position, this.DeathSpawnObjects[this.object_index].rotation);
				}
				this.object_index++;
			}
		}
		else
		{
			// After the last child, Die is scheduled and the death sound plays, once; Die runs
			// dead_delay seconds later.
			vp_Timer.In(this.dead_delay, new vp_Timer.Callback(this.Die), null);
			this.die = false;
			base.audio.PlayOneShot(this.DeathSound);
		}
	}

	protected virtual void RemoveBulletHoles()
	{
		vp_HitscanBullet[] bullets = base.GetComponentsInChildren<vp_HitscanBullet>(true);
		for (int i = 0; i < bullets.Length; i++)
		{
			vp_Utility.Destroy(bullets[i].gameObject);
		}
	}

	private void OnCollisionEnter(Collision collision)
	{
	}

	public void beActive()
	{
		show_blood=true;
	}
	void OnGUI()
	{
		if(show_blood){
		GameObject Demo=GameObject.FindGameObjectWithTag("Demo");
		if(Demo&&Demo.GetComponent<FPSDemoMain>().current_fight_sence==fight_sence.fight)
		{

				   Vector3 targetPos;
			   	targetPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
				Vector3 dir=(Camera.main.transform.position-transform.position).normalized;
				// The direction runs from the object to the camera, so it points against the
				// camera's forward when the object is in view, and dot < 0.6 skips objects near
				// the camera's back.
				float dot=Vector3.Dot(dir,Camera.main.transform.forward);
				
				if(dot<.6f)
				{
					if(AlwayShow||m_CurrentHealth<MaxHealth)
					{
						// Screen y grows upward and GUI y grows downward, hence Screen.height
						// minus targetPos.y; the bar is Screen.width/20 wide and centred by
						// subtracting Screen.width/40.
						GUI.BeginGroup(new Rect((targetPos.x)-(Screen.width/40),Screen.height-(targetPos.y)+Screen.height/160, Screen.width/20,Screen.height/80));
			 	 		GUI.DrawTexture( new Rect(0,0,Screen.width/20,Screen.height/80),Bar_bg);
						// The fill is inset on each side and scaled by the health fraction; at
						// width 800 and 5 of 10 health it is 40*5/10-2 = 18 pixels.
						GUI.DrawTexture( new Rect(Screen.width/800,Screen.width/800,(Screen.width/20)*m_CurrentHealth/MaxHealth-Screen.width/400,Screen.height/80-Screen.width/400),Bar_hp);
						GUI.EndGroup();
					}
				}
		}
        }
	}
}
