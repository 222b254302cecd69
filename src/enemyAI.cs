/*
 * Drives one enemy through a per-frame state machine. Start finds a Player-tagged target, and then
 * Update re-evaluates the state with find_play and runs one branch: idle, move (chase on the nav
 * mesh), fire (turn and shoot through each shooter), look (random patrol) or dead. Damage1 lowers
 * health and, at zero, schedules Die. Die spawns the death effects and sound, credits kills and
 * score to the player and the UI, and destroys the object half a second later. OnGUI draws a
 * health bar over the enemy during the fight scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class enemyAI : MonoBehaviour
{
	// a blank object that will spawn a 'spawn entry' effect
	public GameObject spawnEffect;

	// a blank object that will spawn a death effect
	public GameObject DeathEffect;

	public GameObject DemageEffect;

	public GameObject[] DeathSpawnObjects;

	public float MinDeathDelay;
	public float MaxDeathDelay;
	
	// enemy health
	public float m_CurrentHealth;
	public float MaxHealth = 5;
	
	public float RespawnCheckRadius = 1.0f;
	
	protected Vector3 m_StartPosition;
	protected Quaternion m_StartRotation;
	
	public float ImpactDamageMultiplier;
	public float ImpactDamageThreshold = 2;
	
	// the team color of the enemy
	public Color teamColor = Color.blue;

	public Transform target;           // AI目标对象
	/// <summary>
	/// Multiplied by 10 in Detection_player, so the default search sphere has a radius of 500.
	/// </summary>
	private float aim_range = 50;       // 自动寻找目标范围
	public float attackRange = 5.0f;    // 攻击范围
	
	public float dead_delay;			//死亡停留
	
	public AudioClip DeathSound;
	public AudioClip RespawnSound;
	protected AudioSource m_Audio;
	
	//各种攻击情况
	public enum AttackType
	{
		None,
		Melee,
		Ranged
	}
	//定义怪物的各种状态
	public enum enemy_state
	{
		idle,       //待机
		move,       //移动
		fire,       //攻击
		dead,       //死亡
		look        //观察
	}
	//默认为待机状态
	public enemy_state current_state = enemy_state.idle;
	private Animator animator;

	protected float m_Damage = 3;                           //攻击力度
	protected float m_Range = 3.0f;                         //武器攻击范围
	public AttackType m_NextAttackType = AttackType.Ranged; //武器
	public GameObject[] shooter;                           //武器实例
	
	public float roam_speed = 3;       //巡逻速度
	public Transform walk_path = null; //巡逻路线

	public float aim_speed = 6;				//追击速度
	
	private NavMeshAgent navmeshagent;      //自动寻路组件
	
	private CharacterController Character;  //人物控制器
	
	public int pay_coin = 0;                //死亡掉落金币
	private DamageHud damageHud;            //血量显示组件
	
	public int give_score = 5;                //死亡给与积分
	
    /// <summary>
    /// True while walking toward next_point in the look state; it is cleared on arrival so that the
    /// next frame picks a new point.
    /// </summary>
    public bool look_arrive=false;          //巡逻时是否到达点
	public Transform next_point=null;       //巡逻时的下一个巡逻点
	
	public bool fly = false;                //是否飞行敌人
	public float fly_time = 1;              //飞行检测时间
	public float fly_ran = 5;               //飞行ping-pong参数
	/// <summary>
	/// Current offset length fed to Mathf.PingPong for flying moves; it is rerolled after each
	/// move-and-attack cycle.
	/// </summary>
	private float fly_ran_temp;             //存储参数值
	public float fly_ran_min = 2;           //最小ping-pong值
	public float fly_move_time;             //飞行检测时间计数
	public float fly_attack_time;           //飞行检测时间临时计数
	public int accelerate = 5;              //飞行与攻击速度倍率
	
	public bool first = false;              //是否其实状态

	// 显示血条
	public bool AlwayShow = false;         //总是显示
	public Texture2D Bar_bg;               //背景图
	public Texture2D Bar_hp;			   //血条图
	
		
	void Start ()
	{
		navmeshagent = this.gameObject.GetComponent<NavMeshAgent>();
		if (spawnEffect != null) {
			Instantiate(spawnEffect, transform.position, transform.rotation); //create our 'spawn effect'
		}

		current_state = enemy_state.idle;
		m_CurrentHealth = MaxHealth;
		animator = this.gameObject.GetComponent<Animator>();

		// Makes the agent halt at attack range, so the chase ends where find_play switches to
		// fire.
		navmeshagent.stoppingDistance = attackRange; //auto chasing distance

		fly_move_time = fly_time;
		fly_attack_time = fly_time;
		// With the defaults fly_ran 5 and fly_ran_min 2, a roll of -3 is raised to 2, so the
		// starting offset lies in 2..5.
		fly_ran_temp = Random.Range(-fly_ran,fly_ran);
		if (fly_ran_temp < fly_ran_min) fly_ran_temp = fly_ran_min;

		damageHud = gameObject.GetComponent<DamageHud>();
			
		// Locks on before the first Update, so find_play can pick move or fire instead of look.
		Detection_player();
	}
	
	/// <summary>
	/// Writes teamColor into the _DyeColor material property of this transform's renderer and of
	/// every descendant, recursing into any child that has children.
	/// </summary>
	private void SetTeamColor(Transform trans)
	{
		if (trans.renderer != null)
		{
			trans.renderer.material.SetColor("_DyeColor", teamColor);
		}
		for (int i = 0; i < trans.transform.childCount; ++i)
		{
			if (trans.GetChild(i).renderer != null)
				trans.GetChild(i).renderer.material.SetColor("_DyeColor", teamColor);
			if (trans.GetChild(i).childCount > 0)
				SetTeamColor(trans.GetChild(i));
		}
	}
		
	void Update ()
	{
		// Once the state is fire it is no longer re-evaluated here, so the enemy keeps attacking
		// until Die changes the state.
		if (current_state != enemy_state.fire)
		{
			find_play();
		}

		switch (current_state)
		{
			case enemy_state.idle:    //待机
				//播放动作
				if (animator && animator.GetInteger("AIState") != 0)
					animator.SetInteger("AIState", 0);
				break;
			case enemy_state.move:   //移动
				//播放动作
				if (animator && animator.GetInteger("AIState") != 1)
					animator.SetInteger("AIState", 1);             //移动状态

                if (target != null)
                {
					Vector3 dest = target.position;                //目标点

	                float distance = Vector3.Distance(dest, transform.position);
	                int tmp_distance = (int)distance;
	                int tmp_attackRange = (int)attackRange;
	                // Speed scales with whole multiples of the attack range. A distance of 17.3
	                // with attackRange 5 gives 17 / 5 = 3, so the speed is 6 * 3 = 18. Within two
	                // ranges the base aim_speed is used.
	                int range_count = tmp_distance / tmp_attackRange;
	                float aim_speed2 = range_count > 1 ? aim_speed * range_count : aim_speed;
					//速度靠近攻击范围自动加速
					if(navmeshagent.enabled)
					{
						navmeshagent.stoppingDistance = attackRange;
						navmeshagent.speed = aim_speed2;
						navmeshagent.SetDestination(dest);             //导航到目标点
					}
				}
				break;
			case enemy_state.fire: //攻击
				// Marks that fire has been reached; from then on find_play no longer switches back
				// to move.
				first = true;
				if(fly)
				{
					// Flying enemies cycle through three steps. They spend fly_time seconds moving
					// to a point offset from the target, then fly_time seconds turning and
					// shooting, then one frame that rerolls the offset and restarts both timers.
					if(fly_move_time > 0)
					{
						fly_move_time -= Time.deltaTime;
						navmeshagent.stoppingDistance = 0.5f;
						navmeshagent.speed = aim_speed * accelerate;
						// PingPong over Time.time swings the X and Z offsets together between 0
						// and fly_ran_temp, while the current height is kept.
						Vector3 dest = new Vector3(target.position.x + Mathf.PingPong(Time.time, fly_ran_temp),this.transform.position.y,target.position.z + Mathf.PingPong(Time.time, fly_ran_temp));
						navmeshagent.SetDestination(dest);
						
						//播放动作
				        if (animator && animator.GetInteger("AIState") != 1)
					       animator.SetInteger("AIState", 1);             //移动状态
						
					}
					else if(fly_attack_time > 0)
					{
						fly_attack_time -= Time.deltaTime;
						Quaternion quat = Quaternion.LookRotation(target.position - this.transform.position, Vector3.up);
						this.transform.rotation = Quaternion.Slerp (this.transform.rotation,quat, Time.deltaTime*2*accelerate);
						//设置调整完方向才能攻击
						if(navmeshagent.enabled && navmeshagent.ToString() == this.gameObject.name)
						{
							navmeshagent.Stop();
							navmeshagent.enabled = false;
						}
						
						//播放动作
				        if (animator && animator.GetInteger("AIState") != 2)
					       animator.SetInteger("AIState", 2);             //攻击状态
							
						//攻击判断
						if (target != null)
						{
							foreach (GameObject sh in shooter)
							{
								vp_AIShooter s = sh.GetComponent<vp_AIShooter>();
								s.OnMessage_CauseDamage2(new Dictionary<string, object>() { { "AttackType", (int)m_NextAttackType }, { "Damage", m_Damage }, { "Range", m_Range } }, target); //shoot at last direction
							}
						}
					}
					else
					{
						// With the default values this picks an offset in 3..5 or -5..-3, so the
						// next pass approaches from a different side.
						if(Random.value > 0.5) fly_ran_temp = Random.Range(fly_ran-fly_ran_min,fly_ran);
						else fly_ran_temp = Random.Range(-(fly_ran-fly_ran_min),-fly_ran);
						//播放动作
				        if (animator && animator.GetInteger("AIState") != -1)
					       animator.SetInteger("AIState", -1);            //观察状态
						
						fly_move_time = fly_time;
						fly_attack_time = fly_time;
					}
				}
				else
				{
					//转方向
					if (target != null)
					{
						Quaternion quat = Quaternion.LookRotation(target.position - this.transform.position, Vector3.up);
						// Turns at a fixed rate of deltaTime per frame, slower than the flying
						// branch, which uses a factor of 2 * accelerate.
						this.transform.rotation = Quaternion.Slerp (this.transform.rotation,quat, Time.deltaTime*1);
					}
					//设置调整完方向才能攻击
					if(navmeshagent.enabled && navmeshagent.gameObject.name == this.gameObject.name)
					{
						// The agent is stopped and disabled while firing; the move and look
						// branches only steer it while it is enabled.
						navmeshagent.Stop();
						navmeshagent.enabled = false;
					}
					
					//播放动作
				    if (animator && animator.GetInteger("AIState") != 2)
					   animator.SetInteger("AIState", 2);             //攻击状态
						
					//攻击判断
					if (target != null)
					{
						foreach (GameObject sh in shooter)
						{
							vp_AIShooter s = sh.GetComponent<vp_AIShooter>();
							s.OnMessage_CauseDamage2(new Dictionary<string, object>() { { "AttackType", (int)m_NextAttackType }, { "Damage", m_Damage }, { "Range", m_Range } }, target); //shoot at last direction
						}
					}
				}
				break;
			case enemy_state.dead:  //死亡
				//播放动作
				if (animator && animator.GetInteger("AIState") != 3)
					animator.SetInteger("AIState", 3);             //死亡状态

				animation.Stop();
				break;
			case enemy_state.look:   //观察
				//播放动作
				if (animator && animator.GetInteger("AIState") != 4)
					animator.SetInteger("AIState", 4);             //观察状态

				if(look_arrive && next_point != null)
				{
	                // Coming within 0.8 units counts as arrival; clearing next_point makes the
	                // next frame choose a fresh random waypoint.
	                if (Vector3.Distance(next_point.position, transform.position) <= 0.8f)
				    {
						look_arrive = false;
						next_point = null;
					}
					else
					{
					    Vector3 dest = next_point.position;          //目标点
					    if (navmeshagent.enabled)
					    {
						    navmeshagent.stoppingDistance = 0;
						    navmeshagent.speed = roam_speed;
						    navmeshagent.SetDestination(dest);
					    }
					}
				}
				else if (walk_path != null)
				{
					// The integer upper bound is exclusive, so any child of walk_path can be
					// chosen, including the current one again.
					int r=Random.Range(0,walk_path.childCount);
					next_point = walk_path.GetChild(r);
					look_arrive = true;
				}
				break;
		}
	}

	//自动寻找玩家目标
	private void find_play()
	{
		if (target != null)
		{
			if (Vector3.Distance(this.transform.position, target.position) > attackRange)
			{
				// Out of range before ever firing means chase; once first is set, the state is
				// left unchanged.
				if(!first)
			      current_state = enemy_state.move;
			}
			else
			{
				current_state = enemy_state.fire;
			}
		}
		else
			current_state = enemy_state.look;
	}

	//检测玩家
	private bool Detection_player()
	{
		if (target != null)
			return true;
		// Takes the first collider tagged Player inside the sphere and faces it at once; returns
		// false and leaves target null when none is found.
		Collider[] col = Physics.OverlapSphere(transform.position, aim_range*10f);
		for (int i = 0; i < col.Length; i++)
		{
			if (col[i].gameObject.tag == "Player")
			{
				target = col[i].transform;
				transform.LookAt(target);
				return true;
			}
		}
		return false;
	}

	//相对某个物体转方向
    private void turn_to(Transform target,float speed)
	{
		Vector3 dest = target.position;          //目标点
		Quaternion quat = Quaternion.LookRotation(dest - transform.position, Vector3.up); //得到旋转角度，由于目标点和当前点都是vector3，所以能够得到
		transform.rotation = Quaternion.Slerp(transform.rotation, quat, Time.deltaTime * 1); //转方向
		// Moves speed units along the local forward axis per call, not scaled by frame time.
		transform.Translate(Vector3.forward * speed);
	}

	//受伤
	public virtual void Damage1(float damage)
	{
		if (!enabled)
			return;
		if (!vp_Utility.IsActive(gameObject))
			return;
		// Hits that arrive while a death is pending are ignored, so Die is scheduled only once.
		if (m_CurrentHealth <= 0.0f) //if we're already dead, these aren't the hits you're looking for
			return;

		// 受伤粒子效果
		if (DemageEffect != null)
		{
			vp_Utility.Instantiate(DemageEffect, transform.position, transform.rotation);
		}

		// 实时显示血量
		m_CurrentHealth = Mathf.Min(m_CurrentHealth - damage, MaxHealth);
        if (damageHud != null)
        {
            damageHud.ShowDamage(damage * -1);
        }
        // 人物
        if (target == null)
        {
            // Being hit gives the enemy the player as its target, even outside the search sphere.
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }
		//如果死亡判断
		if (m_CurrentHealth <= 0.0f)
		{
			if (m_Audio != null)
			{
				m_Audio.pitch = Time.timeScale;
				m_Audio.PlayOneShot(DeathSound);
			}
			// Die runs after dead_delay seconds through vp_Timer.
			vp_Timer.In(dead_delay, Die);

			return;
		}
	}
	
	public virtual void Die()
	{
		current_state = enemy_state.dead;
		vp_Utility.Activate(this.gameObject, false);

		// 死亡粒子效果
		if (DeathEffect != null)
		{
			vp_Utility.Instantiate(DeathEffect, transform.position, transform.rotation);
		}

		// 死亡音效
		AudioSource audioGameObject = new GameObject("AudioPlay").AddComponent<AudioSource>();
		audioGameObject.transform.position = transform.position;
		audioGameObject.PlayOneShot(DeathSound);
		audioGameObject.gameObject.AddComponent<AutoDestroy>().delayTime = 2;

		GameObject player = GameObject.FindGameObjectWithTag("Player");
		// The kill count goes to both the player controller and the UI counter; the score goes
		// only to the player.
		player.GetComponent<playerAIController>().kill_enemy++;
		GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().kill_enemy++;

		player.GetComponent<playerAIController>().kill_enemy_score += give_score;

		// Destruction is delayed half a second after the death effects are spawned.
		Invoke("DeleteObject", .5f);
	}

	//移除怪物
	void DeleteObject()
	{
		if (gameObject != null)
			Destroy(gameObject);
	}
	
	protected virtual void Respawn()
	{
		
	}
	
	//重设状态
	protected virtual void Reset()
	{
		// Restores health and the stored start pose; velocities are cleared only on a
		// non-kinematic rigidbody.
		m_CurrentHealth = MaxHealth;
		transform.position = m_StartPosition;
		transform.rotation = m_StartRotation;
		if ((rigidbody != null) && !rigidbody.isKinematic)
		{
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
		}
	}
	
	protected virtual void Reactivate()
	{
		
	}
		
	
	protected virtual void RemoveBulletHoles()
	{
		// Passing true includes inactive children, so hidden bullet holes are removed too.
		vp_HitscanBullet[] hs = gameObject.GetComponentsInChildren<vp_HitscanBullet>(true);
		for (int i = 0; i < hs.Length; i++)
		{
			vp_Utility.Destroy(hs[i].gameObject);
		}
	}

	//绘制血条
	void OnGUI()
	{
        GameObject demo = GameObject.FindGameObjectWithTag("Demo");

        // The bar is drawn only while the Demo object reports the fight scene.
        if (demo && demo.GetComponent<FPSDemoMain>().current_fight_sence == fight_sence.fight)
        {
		//将世界坐标转到屏幕位置
		Vector3 ScreenPos = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		//View ==> Player
		Vector3 ViewDir = (Camera.main.transform.position - transform.position).normalized;
		// ViewDir points from the enemy to the camera, so an enemy straight ahead gives a dot of
		// -1 and is drawn; the limit of 0.6 keeps the bar for enemies in front or to the side.
		float Angle = Vector3.Dot(ViewDir, Camera.main.transform.forward);
		if (Angle < 0.6f)
		{
			if (AlwayShow || m_CurrentHealth < MaxHealth)
			{
				//设置画布
				GUI.BeginGroup(new Rect(ScreenPos.x - Screen.width / 40,
				                        Screen.height - ScreenPos.y + Screen.height / 160,
				                        Screen.width / 20,
				                        Screen.height / 80));
				//绘制背景
				GUI.DrawTexture(new Rect(0, 0, Screen.width / 20, Screen.height / 80), Bar_bg);
				//绘制血量
				GUI.DrawTexture(new Rect(Screen.width / 800,
				                         Screen.width / 800,
				                         Screen.width / 20 * m_CurrentHealth / MaxHealth - Screen.width / 400,
				                         Screen.height / 80 - Screen.width / 400),
				                Bar_hp);
				//关闭画布
				GUI.EndGroup();
			}
		}
	  }
	}
}
