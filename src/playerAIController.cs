/*
 * Runs the player's side of a Unity shooter each frame: it takes SDK command codes and keys,
 * handles story and tip overlays that pause or resume play, spawns shots and grenades, and tracks
 * health, armor, ammo and item stock. Stock lives in shop_item components: item_list[0] holds
 * relife items, [1] armor and [2] hide, and weapon_list holds the guns. Every stock change is
 * persisted through saveData. Damage drains armor before health; at zero health Die is scheduled,
 * which freezes time and starts a wall-clock timer whose callback only sets a flag that Update
 * turns into the dead state. Start and Update do nothing while no object tagged "UI" exists.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using vp_FPS;

public class playerAIController : MonoBehaviour
{
	/// <summary>
	/// Static, so it holds whichever instance ran Start last.
	/// </summary>
	public static playerAIController Instance;
	/// <summary>
	/// While true, Update forces the story state; a left click clears it, and the next Update
	/// restores temp_state.
	/// </summary>
	public bool storying;
	/// <summary>
	/// While true, Update forces the tip state with Time.timeScale at 0; a left click clears it,
	/// resumes time and opens tutorial step 0.
	/// </summary>
	public bool tiping;
	public bool haveGun;

	//sound;
	public AudioClip[] gunSounds;
	public AudioClip attack_voice;
	public AudioClip change_bullet;
	public AudioClip change_gun;
	public AudioClip hide_voice;
	public AudioClip skill_voice;

	/// <summary>
	/// Set by hide so that the invincibility countdown also counts down hide_item_number; cleared
	/// when the countdown ends.
	/// </summary>
	private bool enableRecInvincibleTime;

	/// <summary>
	/// State to return to after story or tip mode. It is not overwritten when switching between
	/// those two, so the state from before the first of them is kept.
	/// </summary>
	public player_state temp_state;
	/// <summary>
	/// Starts true, so the player is shielded for the first Invincible_time seconds; Damage ignores
	/// every hit while it is set.
	/// </summary>
	public bool Invincible = true;
	/// <summary>
	/// Seconds of invincibility left; set back to 10 when it runs out and when hide is used.
	/// </summary>
	public float Invincible_time = 10f;
	public int kill_enemy;
	public int kill_enemy_score;
    public player_state current_state;
	public float ImpactDamageThreshold = 10f;
	public float ImpactDamageMultiplier;
	public float MaxHealth = 50f;
	/// <summary>
	/// Damage lowers this only once armor_now is 0 or less.
	/// </summary>
	public float m_CurrentHealth;
	public bool alive = true;
	public float MinDeathDelay;
	public float MaxDeathDelay;

	public int player_route = 1;

	/// <summary>
	/// Refilled to bullet_max on weapon change, on SDK command "2" and in ResetHero.
	/// </summary>
	public int bullet_now;
	public int bullet_max = 500;
	public bool Respawns = true;
	public float MinRespawnTime = 3f;
	public float MaxRespawnTime = 3f;
	public float RespawnCheckRadius = 1f;
	public GameObject DeathEffect;
	public GameObject[] DeathSpawnObjects;
	/// <summary>
	/// Respawn checks this point for blocking colliders, and Reset moves the player back to it.
	/// </summary>
	protected Vector3 m_StartPosition;
	protected Quaternion m_StartRotation;
	protected AudioSource m_Audio;
	public AudioClip DeathSound;
	public AudioClip RespawnSound;

	public bool can_shoot = false;
	public Texture m_demage;
	public bool fire = false;
	public GameObject FPS_camera;
	public GameObject bullet_mesh;
	public GameObject shoulei_item;
	private RaycastHit hitInfo;
	public GameObject[] weapon_list;
	public int skill_item_number;
	public int relife_item_number;
	public int armor_item_number;
	public int hide_item_number;
	/// <summary>
	/// Float mirror of hide_item_number, so per-frame deltaTime decrements add up; the int field
	/// gets the truncated value, e.g. 20.0 minus 0.025 gives 19.975, shown as 19.
	/// </summary>
	private float temp_hide_item_number;
	/// <summary>
	/// Taken from the armor item's skill_index; armor_now absorbs damage before health does.
	/// </summary>
	public float armor_max;
	public float armor_now;
	public GameObject[] item_list;
	public Texture2D item_skill_icon;
	public Texture2D item_gun_icon;
	public GameObject Weapon_hold;
	public GameObject UI;
	public GameObject bulletPosition;

	SDKController sdkControl;

	/// <summary>
	/// Start uses it to index weapon_list; handle_weapon uses it to index the filtered weapons
	/// list.
	/// </summary>
	public int weapon_number;
	public int weapon_attack;
	/// <summary>
	/// Rebuilt by handle_weapon from the weapons currently owned.
	/// </summary>
	public List<GameObject> weapons;
	public float throw_force;
    public string tip_str = "";
	//test;
	public bool demaging = false;
	/// <summary>
	/// Seconds since the last hit; calcul_timer clears demaging once it passes 0.5.
	/// </summary>
	private float time = 0f;
	public GameObject Player;
	vp_FPSDemoManager m_Demo;
	vp_FPCamera fpCamera;

	/// <summary>
	/// Raised by Respawn with player_route.
	/// </summary>
	public static event Action<int> PlayerReborn;

	/// <summary>
	/// The singleton and the frame cap are set before the UI check, so they hold even without a UI.
	/// If an armor item is owned, one is consumed to fill armor; otherwise armor_max is set and
	/// armor_now is left unchanged.
	/// </summary>
	void Start()
	{
		Instance = this;

		sdkControl = SDKController.GetInstance();

		Application.targetFrameRate = 40;
		if (!HaveUI())
			return;
		if(item_list[1].GetComponent<shop_item>().now_have>0)
		{
			armor_max = item_list[1].GetComponent<shop_item>().skill_index;
			armor_now = armor_max;
			item_list[1].GetComponent<shop_item>().now_have--;
			GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = item_list[1].GetComponent<shop_item>().now_have.ToString();
		}
		else
		{
			armor_max = item_list[1].GetComponent<shop_item>().skill_index;
			GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = "0";
		}
		// Hide stock is shown as seconds, 10 per item: 3 items show 30.
		hide_item_number = item_list[2].GetComponent<shop_item>().now_have * 10;
		weapon_number = 0;
		// Start always equips weapon_list[0] and pushes its base attack into the shooter's
		// projectile prefab, so hitscan damage matches the weapon.
		weapon_attack = weapon_list[weapon_number].GetComponent<shop_item>().base_attack;
		Weapon_hold.GetComponent<vp_FPWeaponShooter>().ProjectilePrefab.GetComponent<vp_HitscanBullet>().Damage = weapon_attack;
		bullet_max = weapon_list[weapon_number].GetComponent<shop_item>().bullet_number;
		bullet_now = bullet_max;
		bullet_mesh = weapon_list[weapon_number].GetComponent<shop_item>().bullet_mesh;
		shoulei_item = weapon_list[weapon_number].GetComponent<shop_item>().skill_item;
		item_skill_icon = weapon_list[weapon_number].GetComponent<shop_item>().skill_item
			.GetComponent<shop_item>().item_skill_icon;
		item_gun_icon = weapon_list[weapon_number].GetComponent<shop_item>().item_icon;
		m_CurrentHealth = MaxHealth;
		bullet_mesh.transform.position = transform.position;

		// Persists the armor item that may have been consumed above.
		saveData();
	}
	/// <summary>
	/// True when an object tagged "UI" exists.
	/// </summary>
	public bool HaveUI()
	{
		GameObject UIGame = GameObject.FindGameObjectWithTag("UI");
		if (UIGame == null)
			return false;
		return true;
	}
    /// <summary>
    /// Order each frame: death flag, SDK command, item counts, story and tip overlays,
    /// invincibility countdown, pending shot, shortcut keys, state actions, hit timer.
    /// </summary>
    void Update()
    {
		if (!HaveUI())
			return;

		// The death timer's thread only raises deadTimeUp; the dead state is applied here.
		if (deadTimeUp)
		{
			// The flag is cleared first so the dead state is applied once per timer firing.
			deadTimeUp = false;
			UpdateNUI.SetHideDeadState();
			current_state = player_state.dead;
		}

		// Handles at most one SDK command per frame. A pending value of "1" is neither handled nor
		// cleared here.
		if (sdkControl.sdkReturn&&sdkControl.sdkReturnValue!="1")
		{
			sdk_comm(sdkControl.sdkReturnValue);
			sdkControl.sdkReturn = false;
		}
		// Refreshed every frame from the current weapon's skill item and from item_list[0].
		skill_item_number = shoulei_item.GetComponent<shop_item>().now_have;
		relife_item_number = item_list[0].GetComponent<shop_item>().now_have;

		if (storying)
		{
			if (current_state != player_state.story)
			{
				// Only a non-tip state is saved, so story on top of tip keeps the state from
				// before the tip.
				if (current_state != player_state.tip)
					temp_state = current_state;
				current_state = player_state.story;
			}
			// The click only ends story mode; the else branch restores the state on a later frame.
			if (Input.GetMouseButton(0) && storying)
			{
				storying = false;
			}
		}
		else
		{
			if (current_state == player_state.story)
			{
				current_state = temp_state;
			}
		}

		if (tiping)
		{
			if (current_state != player_state.tip)
			{
				if (current_state != player_state.story)
					temp_state = current_state;
				current_state = player_state.tip;
				// With timeScale 0, deltaTime is 0, so the invincibility and hit timers stop too.
				Time.timeScale = 0;
			}
			if (Input.GetMouseButton(0) && tiping)
			{
				// The earlier state comes back on a later frame through the else branch below.
				tiping = false;
				Time.timeScale = 1;
				//调用新手引导
				GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().enableShowTourial = true;
				GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowTuorial(0);
			}
		}
		else
		{
			if(current_state == player_state.tip){
				current_state = temp_state;
				Time.timeScale = 1;
			}
		}

		if (Invincible)
		{
            // Counts down by frame time. After hide, the display counts down too: with 2 items
            // left it starts at 2*10+10 = 30 and falls toward 20 over the 10 seconds.
            if (Invincible_time > 0)
            {
                Invincible_time -= Time.deltaTime;
				if (enableRecInvincibleTime)
				{
					temp_hide_item_number -= Time.deltaTime;
					hide_item_number = (int)temp_hide_item_number;
				}
            }
            else
            {
				// On expiry the display is recomputed from stock and the timer is set back to 10
				// for the next use.
				enableRecInvincibleTime = false;
				hide_item_number = item_list[2].GetComponent<shop_item>().now_have * 10;
				temp_hide_item_number = hide_item_number;
                Invincible_time = 10;
                Invincible = false;
            }
		}


        // A shot requested through fire is spawned once here. The muzzle is chosen on first use: a
        // child OnlyForGyro object if there is one, else the FPS camera.
        if (fire)
        {
            if (bulletPosition == null)
            {
                OnlyForGyro tempGyro = GetComponentInChildren<OnlyForGyro>();
                if (tempGyro == null)
                {
                    bulletPosition = FPS_camera;
                }
                else
                {
                    bulletPosition = tempGyro.gameObject;
                }
            }
            hitInfo = new RaycastHit();

            // With no hit, the bullet targets a point straight ahead.
            if (!Physics.Raycast(bulletPosition.transform.position, bulletPosition.transform.forward, out hitInfo))
                hitInfo.point = bulletPosition.transform.position + bulletPosition.transform.forward * 100;
            Vector3 temp_b_pos = bulletPosition.transform.position;
            GameObject temp_bullet = (GameObject)Instantiate(bullet_mesh, temp_b_pos, Quaternion.identity);
			// Pitch and yaw come from the muzzle; roll is zeroed.
			temp_bullet.transform.eulerAngles = new Vector3(bulletPosition.transform.eulerAngles.x, bulletPosition.transform.eulerAngles.y,0);
            // Lightning bullets reach the hit by moving their first receiver there; other bullets
            // get the hit point as their target.
            if (temp_bullet.GetComponent<LightningEmitter>())
            {
                temp_bullet.transform.position = temp_b_pos;
                temp_bullet.GetComponent<LightningEmitter>().lightningReceivers[0].transform.position = hitInfo.point;
            }
            else
            { 
                temp_bullet.GetComponent<bullet>().target = hitInfo.point;
            }
            fire = false;
        }
        // Keys Q, E and Y match SDK commands 7, 3 and 4, but each acts only at its tutorial step
        // or at step 6.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            int temp_tuorial_id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;
            if (temp_tuorial_id == 1||temp_tuorial_id == 6)
            {
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowTuorial(2);
				throw_shoulei();
            }

        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            int temp_tuorial_id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;
            if (temp_tuorial_id == 3 || temp_tuorial_id == 6)
            {
                handle_weapon();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowTuorial(4);
            }
        }
        if (Input.GetKeyDown(KeyCode.Y))
        {
            int temp_tuorial_id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;
            if (temp_tuorial_id == 4 || temp_tuorial_id == 6)
            {
                hide();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowTuorial(5);
            }
        }
		// Only wait and fire change can_shoot; other states keep its last value.
		switch (current_state)
        {
            case player_state.wait:     //待机状态
				can_shoot = false;
                break;
            case player_state.move:     //移动高度调整
				handle_move_hight();
                break;
            case player_state.fire:     //攻击状态
				can_shoot = true;
                break;
            case player_state.win:     //胜利状态
                break;
            default:
                break;
        }
		calcul_timer();
    }

	/// <summary>
	/// Cycles to the next owned weapon. The list is rebuilt from weapon_list entries with now_have
	/// above 0, and the index moves on by one, wrapping: with 3 owned, index 2 goes to 0. Attack,
	/// ammo (refilled), bullet prefab, skill item and icons are then copied from the chosen weapon.
	/// </summary>
	public void handle_weapon()
	{
		weapons.Clear();

		foreach (GameObject item in weapon_list)
		{
			
			if (item.GetComponent<shop_item>().now_have>0)
			{
				weapons.Add(item);
				
			}
		}

		if (weapon_number + 1 < weapons.Count)
		{
			weapon_number++;
		}
		else
		{
			weapon_number =0;
		}

		weapon_attack = weapons[weapon_number].GetComponent<shop_item>().base_attack;
		bullet_max = weapons[weapon_number].GetComponent<shop_item>().bullet_number;
		bullet_now = bullet_max;
		bullet_mesh = weapons[weapon_number].GetComponent<shop_item>().bullet_mesh;
		shoulei_item = weapons[weapon_number].GetComponent<shop_item>().skill_item;
		item_skill_icon = weapons[weapon_number].GetComponent<shop_item>().skill_item
			.GetComponent<shop_item>().item_skill_icon;
		item_gun_icon = weapons[weapon_number].GetComponent<shop_item>().item_icon;
		// Damage is pushed only when the shooter has a projectile prefab.
		if (Weapon_hold.GetComponent<vp_FPWeaponShooter>().ProjectilePrefab != null)
		{
			Weapon_hold.GetComponent<vp_FPWeaponShooter>().ProjectilePrefab.GetComponent<vp_HitscanBullet>().Damage = weapon_attack;
		}
		play_voice(change_gun);
        saveData();
	}

	/// <summary>
	/// With stock above 0, spawns the skill item's bullet_mesh at the camera and pushes its
	/// Rigidbody for an upward arc. The save runs even when nothing is thrown.
	/// </summary>
	public void throw_shoulei()
    {
		if(shoulei_item.GetComponent<shop_item>().now_have>0)
		{
			GameObject item = shoulei_item.GetComponent<shop_item>().bullet_mesh;
			hitInfo = new RaycastHit();
			Physics.Raycast(FPS_camera.transform.position, FPS_camera.transform.forward, out hitInfo);
			GameObject temp_bullet = (GameObject)Instantiate(item, FPS_camera.transform.position, FPS_camera.transform.rotation);
			// 0.3 is added to y before scaling and the vector is not normalized: a forward of
			// (0,0,1) gives (0,0.3,1) times throw_force.
			Vector3 temp_bullet_direction = new Vector3(FPS_camera.transform.forward.x, FPS_camera.transform.forward.y + 0.3f, FPS_camera.transform.forward.z);
			temp_bullet.GetComponent<Rigidbody>().AddForceAtPosition(temp_bullet_direction * throw_force, FPS_camera.transform.position);

			shoulei_item.GetComponent<shop_item>().now_have--;
			play_voice(skill_voice);
		}
        saveData();
    }

	/// <summary>
	/// Uses one hide item to restart 10 seconds of invincibility and start the display countdown.
	/// Does nothing without stock.
	/// </summary>
	public void hide()
    {
        if (item_list[2].GetComponent<shop_item>().now_have > 0)
        {
            Invincible = true;
            item_list[2].GetComponent<shop_item>().now_have--;
            Invincible_time = 10;
			enableRecInvincibleTime = true;
			
			play_voice(hide_voice);

			// The +10 counts the item just used, so the display starts at remaining*10+10 and
			// reaches remaining*10 when the 10 seconds end.
			hide_item_number = item_list[2].GetComponent<shop_item>().now_have * 10 + 10;
			temp_hide_item_number = hide_item_number;
			saveData();
        }
    }

    protected void handle_move_hight()
	{

	}

    void OnCollisionEnter(Collision collision)
    {
    }

	/// <summary>
	/// Ignored while the component is disabled, while invincible, when the object is inactive or
	/// when health is already at 0. An empty armor bar is first refilled from one armor item if any
	/// is owned. The whole hit then goes to armor if armor_now is above 0, else to health: 20
	/// damage on 5 armor leaves armor at -15 and health unchanged.
	/// </summary>
	public virtual void Damage(float damage)
	{
		if (enabled == false || Invincible)
		{
            return;
		}
		if (!vp_Utility.IsActive(gameObject))
		{
			return;
		}
		if (m_CurrentHealth <= 0f)
		{
			return;
		}
		if (armor_now <= 0f)
		{
			if (item_list[1].GetComponent<shop_item>().now_have > 0)
			{
				item_list[1].GetComponent<shop_item>().now_have--;
				armor_now = armor_max;
				GameObject.FindGameObjectWithTag("UI").GetComponent<SaveLoad>().Save_pack();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = "0";
			}
		}
		else
		{
			// The label shows stock plus one, counting the armor being worn.
			GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = (item_list[1].GetComponent<shop_item>().now_have+1).ToString();
		}
		if (armor_now>0) {
			armor_now = Mathf.Min(armor_now - damage, armor_max);
		} else {
			m_CurrentHealth = Mathf.Min(m_CurrentHealth - damage, MaxHealth);
		}
		// calcul_timer clears this about 0.5 seconds later.
		demaging = true;
		if (m_CurrentHealth <= 0)
		{
			if (m_Audio != null)
			{
				m_Audio.pitch = Time.timeScale;
			}

			// Die runs 1 second later; meanwhile the health check above blocks further damage.
			vp_Timer.In(1f, Die);
			return;
		}
	}
	void calcul_timer()
	{
		if (demaging)
		{
			if (time > 0.5f)
			{
				demaging = false;
				time = 0;
			}
			else
			{
				time += Time.deltaTime;
			}
		}
	}
    /// <summary>
    /// Removes hitscan bullets under the player, spawns the death effect and death objects at the
    /// player's pose, and shows the death text.
    /// </summary>
    public virtual void Die()
    {
        // Stops the game. The System.Timers timer below runs on wall-clock time, so it still fires
        // while timeScale is 0; Update applies it on the game's thread.
        Time.timeScale = 0;
        RemoveBulletHoles();

        if (DeathEffect != null)
        {
            vp_Utility.Instantiate(DeathEffect, transform.position, transform.rotation);
        }

        foreach (GameObject o in DeathSpawnObjects)
        {
            if (o != null)
            {
                vp_Utility.Instantiate(o, transform.position, transform.rotation);
            }
        }
        UpdateNUI.GetInstance().iDeadTip.text = "You are DEAD!";

        // 3000 ms, and AutoReset false stops it after the first Elapsed. The field keeps the
        // timer from being collected before it fires.
        tPlayTimer = new Timer(3000);
        // Hook up the Elapsed event for the timer. 
        tPlayTimer.Elapsed += OnTimedEvent;
        tPlayTimer.Enabled = true;
        tPlayTimer.AutoReset = false;
    }
    Timer tPlayTimer;
    /// <summary>
    /// Written by the timer thread and read in Update; volatile makes the write visible to the main
    /// thread.
    /// </summary>
    volatile bool deadTimeUp;
    /// <summary>
    /// Runs on a thread-pool thread, so it touches no Unity object and only sets the flag.
    /// </summary>
    void OnTimedEvent(System.Object source, ElapsedEventArgs e)
    {
        deadTimeUp = true;
    }

   
    /// <summary>
    /// Unity's overloaded equality makes this == null true once the component is destroyed, so a
    /// delayed retry then does nothing. Otherwise it raises PlayerReborn, uses a relife item if
    /// any, saves, reactivates and refills the hero.
    /// </summary>
    public virtual void Respawn()
    {
        if (this==null)
        {
            return;
        }

        // If something occupies the start position within RespawnCheckRadius, respawn is retried
        // after a random delay instead, before anything is consumed.
        if ( Physics.CheckSphere(m_StartPosition, RespawnCheckRadius, 1342177280))
		{
			// Range(3, 3) with the defaults gives a 3-second retry.
			vp_Timer.In(UnityEngine.Random.Range(MinRespawnTime, MaxRespawnTime), Respawn);
			return;
		}

        PlayerReborn(player_route);

        // Uses the count copied from item_list[0] in Update.
        if (relife_item_number > 0)
        {
            item_list[0].GetComponent<shop_item>().now_have--;
            relife_item_number = item_list[0].GetComponent<shop_item>().now_have;

        }
        saveData();

        Reactivate();

        ResetHero();
		
    }

    /// <summary>
    /// Refills health and ammo. An owned armor item is consumed to set armor_max; armor_now is then
    /// filled to armor_max either way.
    /// </summary>
    public void ResetHero() {
        m_CurrentHealth = MaxHealth;
        bullet_now = bullet_max;
		if (item_list[1].GetComponent<shop_item>().now_have > 0)
		{
			armor_max = item_list[1].GetComponent<shop_item>().skill_index;
			item_list[1].GetComponent<shop_item>().now_have--;
		}	
		armor_now = armor_max;
    }

    /// <summary>
    /// Moves back to the start pose and zeroes velocities only for a non-kinematic Rigidbody. Unity
    /// also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    protected virtual void Reset()
	{
		m_CurrentHealth = MaxHealth;
		transform.position = m_StartPosition;
		transform.rotation = m_StartRotation;

		if (rigidbody != null)
		{
			if (!rigidbody.isKinematic)
			{
				rigidbody.angularVelocity = Vector3.zero;
				rigidbody.velocity = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// The respawn sound's pitch follows timeScale.
	/// </summary>
	protected virtual void Reactivate()
	{
		vp_Utility.Activate(gameObject, true);
		
		if (m_Audio != null)
		{
			m_Audio.pitch = Time.timeScale;
			m_Audio.PlayOneShot(RespawnSound);
		}
	}

	/// <summary>
	/// Passing true includes inactive children.
	/// </summary>
	protected virtual void RemoveBulletHoles()
	{


		vp_HitscanBullet[] impacts = GetComponentsInChildren<vp_HitscanBullet>(true);
		for (int i = 0; i < impacts.Length; i++)
		{
			vp_Utility.Destroy(impacts[i].gameObject);
		}

	}
    private static Dictionary<string, int> cz;
    /// <summary>
    /// Every stock change above is persisted through SaveLoad.Save_pack.
    /// </summary>
    public void saveData()
    {
        SaveLoad.GetInstance().Save_pack();
    }
    /// <summary>
    /// Applies a pickup. Blood heals to full; at full health it bumps the reborn pack counter
    /// instead and grants a relife item when the counter returns 3. Hide adds an item, reborn sets
    /// armor_max to armorNumber (200 by default) and skill adds to the current weapon's skill item.
    /// </summary>
    public void add_pick(pick_kind current_kind,float armorNumber=200)
    {
        switch (current_kind)
        {
            case pick_kind.blood:
                if (m_CurrentHealth == MaxHealth)
                {
					int tempRebornCount = SaveLoad.GetInstance().SetRebornPackCount();
					if (tempRebornCount == 3)
                    {
                        item_list[0].GetComponent<shop_item>().now_have++;
                    }
                    UpdateNUI.GetInstance().ShowRelifeTips(tempRebornCount);
                }
                else
                {
                    m_CurrentHealth = MaxHealth;
                }
				saveData();
                break;
            case pick_kind.hide:
                item_list[2].GetComponent<shop_item>().now_have ++;
				hide_item_number = item_list[2].GetComponent<shop_item>().now_have * 10;
                saveData();
                break;
            case pick_kind.reborn:
                // Empty armor is refilled at once; otherwise the pickup is stored as one more
                // armor item. The label counts stock plus the worn armor.
                if (armor_now == 0)
                {
                    armor_max = armorNumber;
                    armor_now = armor_max;
                    GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = (item_list[1].GetComponent<shop_item>().now_have + 1).ToString();
                }
                else
                {
                    armor_max = armorNumber;
                    item_list[1].GetComponent<shop_item>().now_have ++;
                    GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().armorLabel.text = (item_list[1].GetComponent<shop_item>().now_have + 1).ToString();
                    saveData();
                }
                break;
            case pick_kind.skill:
                shoulei_item.GetComponent<shop_item>().now_have ++;
                saveData();
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Index is 1-based: 1 plays gunSounds[0]. Stopping first makes the clip restart.
    /// </summary>
    public void playGunSound(int index)
    {
        audio.Stop();
        
        audio.clip = gunSounds[index-1];
        audio.Play();
    }
    public void play_voice(AudioClip voice)
    {
        // PlayOneShot plays over the clip already set by playGunSound.
        audio.PlayOneShot(voice);
    }

    /// <summary>
    /// Maps SDK command strings to actions. Commands 2 (reload), 3 (weapon), 4 (hide) and 7
    /// (grenade) act only at their tutorial step or at step 6, after calling DoTuorial. Commands 5,
    /// 88 and 99 act at any step.
    /// </summary>
    public void sdk_comm(string comm_number)
    {
        int temp_tuorial_id = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;
        switch (comm_number)
        {
            case "0":
                break;
            
            case "2"://换弹
                if( temp_tuorial_id == 2 || temp_tuorial_id == 6)
                {
                    GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0,3);

                    bullet_now = bullet_max;
                    play_voice(change_bullet);
                }
                break;
            case "3"://切换武器
                if( temp_tuorial_id == 3 || temp_tuorial_id == 6)
                {
                    GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0, 4);
                    handle_weapon();
                }
                break;
            case "4"://使用伪装
                if( temp_tuorial_id == 4 || temp_tuorial_id == 6)
                {
                    GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0, 5);
                    hide();                
                }
                break;
            case "5"://按下Hold键
                Debug.Log("按下hold键");
                FPSDemoMain.GetInstance().Hold();
                break;
            case "7"://使用技能
                if( temp_tuorial_id == 1  || temp_tuorial_id == 6)
                {
                    GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0, 2);
					throw_shoulei();
                }
                break;
            case "88"://打开摄像头框
                Debug.Log(" 设备连接上.....");
                // In tutorial mode at TuorialNum 1, the insert-gun prompt 0 is shown.
                GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().enableCheckGun = true;
                if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().isTuorialMode&& GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialNum == 1)
                {
                    GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowInsertGun(0);
                }
                break;
            case "99"://关闭摄像头框
                GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().enableCheckGun = true;
				if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().isTuorialMode)
                {
                    if (GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialNum == 0)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowInsertGun(1);
                    }
                    else
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().CloseInsertGun();
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// iTween shakes the FPS camera by up to 5 units on x and y for 1 second.
    /// </summary>
    public void ShakeCamera()
    {
        iTween.ShakePosition(FPS_camera, new Vector3(5, 5, 0), 1);
    }

    void StopShakeCamera()
    {
        fpCamera.ShakeSpeed = 0;
    }
}
