/*
 * Runs a stationary turret. Each frame it looks for a Player-tagged collider within aim_range and
 * enters the fire state once that player is within attackRange. While firing it turns tower_move
 * toward the target and passes the attack type, damage and range to every shooter's vp_AIShooter.
 * Damage1 lowers health and, when health reaches zero, schedules Die after dead_delay. Die
 * deactivates the turret, spawns effects and credits the player's kill count and score.
 */
using UnityEngine;

public class tower : MonoBehaviour
{
	
	public enum enemy_state
	{
		idle,
		fire,
		dead
	}
	public enum AttackType
	{
		None,
		Melee,
		Ranged
	}
	public int give_score = 5;
	public float MinDeathDelay;
	public float MaxDeathDelay;
	public float MaxHealth = 5f;
	public float RespawnCheckRadius = 1f;
	/// <summary>
	/// Start and Reset fill this from MaxHealth, and Damage1 ignores all hits once it is at or
	/// below zero.
	/// </summary>
	public float m_CurrentHealth;
	protected Vector3 m_StartPosition;
	protected Quaternion m_StartRotation;
	public float ImpactDamageThreshold = 2f;
	public float ImpactDamageMultiplier;
	public float aim_range = 10f;
	public float attackRange = 5f;
	public Transform target;
	public float dead_delay = 2.0f;		// 敌人死亡隐藏延迟
	public Color teamColor = Color.blue;
	public GameObject spawnEffect = null;
	public GameObject DeathEffect = null;
	public GameObject DemageEffect = null;
	// sound
	public AudioClip DeathSound = null;
	protected AudioSource m_Audio;
	public AudioClip RespawnSound = null;
	public enemy_state current_state = enemy_state.idle;
	public AttackType m_NextAttackType = AttackType.Ranged;	// 下一次发射的类型
	/// <summary>
	/// These two values are handed to each shooter on every frame spent in the fire state.
	/// </summary>
	protected float m_Damage = 3;	// 伤害
	protected float m_Range = 3;	// 武器距离
	public GameObject[] shooter;	// 炮台数据
	public Transform tower_move;	// 旋转的炮塔
	public float turn_to_speed = 15f;
	public bool AlwayShow = false;
	public Texture2D Bar_bg;
	public Texture2D Bar_hp;
	
	void Start()
	{
		if(spawnEffect != null)
		{
			Instantiate(spawnEffect, transform.position, transform.rotation);
		}
		current_state = enemy_state.idle;
		m_CurrentHealth = MaxHealth;
	}
	/// <summary>
	/// Walks the whole hierarchy under trans depth first and sets the "_DyeColor" property on each
	/// renderer it finds.
	/// </summary>
	private void SetTeamColor(Transform trans)
	{
		if (trans.renderer != null)
			trans.renderer.material.SetColor("_DyeColor", teamColor);
		
		for (int v = 0; v < trans.transform.childCount; v++)
		{
			if (trans.GetChild(v).renderer != null)
				trans.GetChild(v).renderer.material.SetColor("_DyeColor", teamColor);
			if (trans.GetChild(v).childCount > 0)
				SetTeamColor(trans.GetChild(v));
		}
	}
	void Update () {

		// The scan runs before the switch so that this frame's state reflects where the player is
		// right now.
		find_play();
		switch(current_state)
		{
		case enemy_state.idle:			// 闲置
			break;
		case enemy_state.fire:			// 开炮
			if(target != null)
			{
				// 跟踪目标
				if(tower_move != null)
				{
					Quaternion _rotation = Quaternion.LookRotation(target.position - tower_move.position, Vector3.up);
					// The Slerp fraction depends on frame time, so the turn eases in rather than
					// running at a fixed speed. At 60 fps with turn_to_speed 15, t is about 0.25,
					// covering a quarter of the remaining angle each frame.
					tower_move.rotation = Quaternion.Slerp(tower_move.rotation, _rotation, Time.deltaTime * turn_to_speed);
				}
				// 向目标发射子弹
				vp_AIShooter _shooter;
				foreach(GameObject one in shooter)
				{
					// Each object in shooter needs a vp_AIShooter component, and it is called once
					// per frame while firing.
					_shooter = one.GetComponent<vp_AIShooter>();
					_shooter.OnMessage_CauseDamage2(new System.Collections.Generic.Dictionary<string, object> {
					{ "AttackType", (int)m_NextAttackType },
					{ "Damage", m_Damage },
					{ "Range", m_Range }
					}, target);
				}
			}
			break;
		case enemy_state.dead:			// 死亡
			break;
		}
	}
	
	private void find_play()
	{
		if(Detection_player()){
			// A player who is detected but outside attackRange leaves the state unchanged. With
			// aim_range 10 and attackRange 5, a player moving from 4 to 7 keeps the turret firing,
			// while an idle turret stays idle.
			if(Vector3.Distance(transform.position, target.position) > attackRange)
			{
			} else {
				current_state = enemy_state.fire;
			}
		} else {
			current_state = enemy_state.idle;
		}
	}
	// 检测玩家是否再检测范围内，如果是，将返回true
	private bool Detection_player()
	{
		Collider[] _cols = Physics.OverlapSphere(transform.position, aim_range);
		for (int i = 0; i < _cols.Length; i++)
		{
			if(_cols[i].gameObject.tag == "Player")
			{
				// The first Player-tagged collider wins, and target keeps its value even after a
				// scan returns false.
				target = _cols[i].transform;
				return true;
			}
		}
		return false;
	}
	
	private void turn_to(Transform p_target, float p_speed)
	{
		
	}
	
	// 炮台被伤害
	public virtual void Damage1(float damage)
	{
		if (!enabled)
			return;
		
		if (!vp_Utility.IsActive(gameObject))
			return;
		
		// Once health is at or below zero, further hits return here, so Die is scheduled only
		// once.
		if (m_CurrentHealth <= 0.0f)
			return;

		if (DemageEffect != null)
		{
			vp_Utility.Instantiate(DemageEffect, transform.position, transform.rotation);
		}
		
		// Mathf.Min lets negative damage heal but never above MaxHealth. For example, health 4 and
		// damage -3 gives min(7, 5) = 5.
		m_CurrentHealth = Mathf.Min(m_CurrentHealth - damage, MaxHealth);
		
		if(target == null)
		{
			// A hit with no target picks the Player-tagged object even outside aim_range, but
			// firing still waits until find_play sets the fire state.
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
		
		// 如果炮台重伤，并且开始播放死亡声音
		if (m_CurrentHealth <= 0.0f)
		{
			// play the specified audio source
			if (m_Audio != null)
			{
				m_Audio.pitch = Time.timeScale;
				m_Audio.PlayOneShot(DeathSound);
			}
			
			vp_Timer.In(dead_delay, new vp_Timer.Callback(Die));
			return;
		}
	}
	
	public virtual void Die()
	{
		FightReport.Instance.hitCount ++;
		current_state = enemy_state.dead;
		vp_Utility.Activate(gameObject, false);
		if (DeathEffect != null)
		{
			vp_Utility.Instantiate(DeathEffect, transform.position, transform.rotation);
		}
		
		// PlayClipAtPoint plays from a temporary source, so the sound is heard even though the
		// turret was just deactivated.
		AudioSource.PlayClipAtPoint(DeathSound, transform.position);
		
		GameObject _player = GameObject.FindGameObjectWithTag( "Player" );
		// The Player-tagged object must carry a playerAIController to receive the kill and score.
		_player.GetComponent<playerAIController>().kill_enemy++;
		_player.GetComponent<playerAIController>().kill_enemy_score += give_score;
	}
	
	protected virtual void Respawn()
	{
		
	}
	
	protected virtual void Reset()
	{
		m_CurrentHealth = MaxHealth;
		transform.position = m_StartPosition;
		transform.rotation = m_StartRotation;
		
		// Velocities are zeroed only on a non-kinematic body, since physics does not move
		// kinematic ones.
		if ((rigidbody != null) && (!rigidbody.isKinematic))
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
		// Passing true includes inactive children, so hidden bullet holes are removed as well.
		vp_HitscanBullet[] _bullethits = gameObject.GetComponentsInChildren<vp_HitscanBullet>(true);
		for (int v = 0; v < _bullethits.Length; v++)
			vp_Utility.Destroy(_bullethits[v].gameObject);
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
	
	}
}
