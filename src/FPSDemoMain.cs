/*
 * Moves a player along a fixed route of points in a shooting level. Start indexes every
 * Target-tagged object into route_list by its route_number, spawns each point's pickups, and wraps
 * Player in a vp_FPSDemoManager whose crosshair, weapon rules and input zones it configures. Each
 * frame Update handles keys gated by tutorial step and SDK replies, then pushes the player's stats
 * into UpdateNUI through handle_NGUI. In the fight scene it also runs DemoExamples and
 * handle_hero. handle_hero turns the player's current_state into current_fight_sence and calls
 * move_to_target or adapt_target, which glide the Player between points, switch per-map object
 * groups by currentGameId, and end in a paused win after the last point. Several steps call
 * methods by string name through Invoke and iTween, so those names must not change.
 */
using UnityEngine;

public class FPSDemoMain : MonoBehaviour {
    public bool sceneDebug;
    /// <summary>
    /// Per-map object groups, shown with SetActive or destroyed by move_to_target and adapt_target
    /// as the player nears given route numbers; UpdateNUI.currentGameId picks the array, map1Groups
    /// for id 1 through map5Groups for id 5.
    /// </summary>
    public GameObject[] map1Groups;
    public GameObject[] map2Groups;
    public GameObject[] map3Groups;
    public GameObject[] map4Groups;
    public GameObject[] map5Groups;

	public vp_FPSDemoManager m_Demo = null;
    public GameObject UI;
    public GameObject Player;
    private playerAIController playerAiCtrl;

	vp_Timer.Handle m_WeaponSwitchTimer = new vp_Timer.Handle();
	protected Vector3 m_UnFreezePosition = Vector3.zero;	// position to store the camera while freecam is frozen
	private vp_Timer.Handle m_ChrashingAirplaneRestoreTimer = new vp_Timer.Handle();
    /// <summary>
    /// Filled in Start so that route_list[n] is the Target whose route_number is n; the
    /// controller's player_route indexes into it.
    /// </summary>
    public GameObject[] route_list;
    public game_sence current_sence;
    public fight_sence current_fight_sence;
    /// <summary>
    /// DemoExamples compares against m_Demo.ButtonSelection, not this field.
    /// </summary>
    public int ButtonSelection;

	private AudioSource m_AudioSource;
	
	/// <summary>
	/// The selection DemoExamples last applied; when m_Demo.ButtonSelection differs from it, the
	/// weapon and state switch runs.
	/// </summary>
	private int m_ExamplesCurrentSel = 0;

    public float f_UpdateInterval = 0.5f;
	
	/// <summary>
	/// show_FPS counters: frames since f_LastInterval, the last computed rate, and the real-time
	/// stamp of the last sample.
	/// </summary>
	private int i_Frames = 0;
	private float f_Fps;
	private float f_LastInterval;

    public int effect_voice;

    private SDKController sdkControl;

    /// <summary>
    /// Set on the first lost frame that schedules the weapon recommendation; nothing in this class
    /// clears it, so restart_game does not re-arm it.
    /// </summary>
    private bool enableShowWeaponRecommend = false;
    /// <summary>
    /// When true, the fight scene keeps the crosshair hidden even in the fight sub-state.
    /// </summary>
    public bool isNewPlayer = false;

    public static FPSDemoMain _instance;
	
	/// <summary>
	/// Finds the first FPSDemoMain in the scene on first use and caches it; Unity's null check also
	/// reports a destroyed instance as null, so a stale cache leads to a fresh search.
	/// </summary>
	public static FPSDemoMain GetInstance () {
		if (_instance == null) {
			_instance = FindObjectOfType(typeof(FPSDemoMain)) as FPSDemoMain;
		}
		return _instance;
	}

    void Start()
    {
        //场景内的route_list
        GameObject[] arr =	GameObject.FindGameObjectsWithTag("Target");
        if(arr.Length >=0)
        {
            // Sized to the number of tagged points and indexed by route_number, so the numbers
            // must run 0..n-1 with no gaps or repeats. A number at or above n throws, and a gap
            // leaves a null slot that the CreatePick loop below dereferences.
            route_list = new GameObject[arr.Length];

            foreach(GameObject go in arr)
            {

                int id = go.GetComponent<Target>().route_number;
                route_list[id]  = go;
            }
        }
        //初始化场景---创建掉落物品
        for(int i = 0;i < route_list.Length;i++)
        {
            Target target = route_list[i].GetComponent<Target>();
            target.CreatePick();
        }

        // In debug mode inside the macOS editor, Start stops after building route_list and
        // pickups, so m_Demo, sdkControl and the UI setup below stay unset.
        if (sceneDebug)
        {
            if (Application.platform == RuntimePlatform.OSXEditor)
            {
                return;
            }
        }

        // Sets fight as both the scene and the sub-state, so Update's fight branch runs from the
        // first frame.
        UpdateNUI.GetInstance().enableLoadSence = false;
        Screen.lockCursor = true;
        sdkControl = SDKController.GetInstance();
        AnySDKControl.GetInstance().PreloadAds();
        current_sence = game_sence.fight;
        current_fight_sence = fight_sence.fight;
        playerAiCtrl = Player.GetComponent<playerAIController>();

        // The demo manager wraps Player. Registering this component lets the player's event
        // handler call into it, and OnDisable removes the registration.
        m_Demo = new vp_FPSDemoManager(Player);
        m_Demo.PlayerEventHandler.Register(this); // listen to player events
        m_Demo.DrawCrosshair = false;

		m_Demo.WeaponHandler.SetWeapon(0);

        // Three pixel regions: 80x80 boxes whose left edges lie 370 px left and 290 px right of
        // the screen centre, 40 px from the top, plus a 150 px strip down the left edge. On a
        // 1280-wide screen the boxes start at x 270 and x 930.
        m_Demo.Input.MouseCursorZones = new Rect[3];
        m_Demo.Input.MouseCursorZones[0] = new Rect(Screen.width * 0.5f - 370, 40, 80, 80);
        m_Demo.Input.MouseCursorZones[1] = new Rect(Screen.width * 0.5f + 290, 40, 80, 80);
        m_Demo.Input.MouseCursorZones[2] = new Rect(0, 0, 150, Screen.height);
		Screen.lockCursor = false;	// don't lock cursor for freecam

	    m_Demo.Camera.PositionOffset = new Vector3(0.0f, 1.75f, 0.1f);

	    // Added to the camera object; DemoExamples stops it on the demo's first frame.
	    m_AudioSource = ((AudioSource)m_Demo.Camera.gameObject.AddComponent("AudioSource"));

		// A ten-million-second Disallow and Try delegates that return false keep the player event
		// handler from switching weapons. Weapon changes in this class call
		// WeaponHandler.SetWeapon directly.
		m_Demo.PlayerEventHandler.SetWeapon.Disallow(10000000.0f);
        m_Demo.PlayerEventHandler.SetPrevWeapon.Try = delegate { return false; };
        m_Demo.PlayerEventHandler.SetNextWeapon.Try = delegate { return false; };
        // Start time of the fight; handle_hero writes endTime on a win or a loss.
        FightReport.Instance.beginTime = Time.time;

        // UI is looked up by tag here, replacing any inspector value; handle_NGUI and adapt_target
        // read it.
        UI = GameObject.FindGameObjectWithTag("UI");
        UI.GetComponent<UpdateNUI>().PlayStorySound(23);
        
        // Leaves tutorial mode and zeroes the kill counter for this run.
        UI.GetComponent<UpdateNUI>().isTuorialMode = false;
        UI.GetComponent<UpdateNUI>().kill_enemy = 0;

        // The tutorial starts closed. Hold and Update's input checks then gate each action on its
        // TuorialId.
        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().CloseTuorial();

        UI.GetComponent<UpdateNUI>().IsHaveGun();
    }
	
	void OnDisable()
	{
		if (m_Demo.PlayerEventHandler != null)
			m_Demo.PlayerEventHandler.Unregister(this);
	}

	public void Shoot()
	{
		m_Demo.PlayerEventHandler.Attack.TryStart(true);
	}

    public void ShowDrawCrosshair(bool enableShow)
    {
        m_Demo.DrawCrosshair = enableShow;
    }
	
	/// <summary>
	/// Update calls this by name through Invoke, 0.1 s after an SDK-triggered Shoot, so renaming it
	/// silently breaks that call.
	/// </summary>
	void StopShoot()
	{
		m_Demo.PlayerEventHandler.Attack.TryStop(true);
	}

    
    /// <summary>
    /// Acts only at tutorial step 5 or 6. It advances the tutorial, zooms through the Zoom activity
    /// on Android or the iTween field-of-view cycle on iOS and the macOS editor, and clears
    /// sdkReturn so Update does not treat the call as a pending SDK reply.
    /// </summary>
    public void Hold()
    {
        int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;

        if (tuorialId == 5 || tuorialId == 6)
        {
            GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0, 6);
            // 横版游戏逻辑
            if (Application.platform == RuntimePlatform.Android)
            {
                zooming();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor)
            {
                IosZooming();
            }

            sdkControl.sdkReturn = false;
        }

    }

    void Update()
    {
        // An SDK reply of "1" acts as a fire command. sdkReturn is cleared only at tutorial step 0
        // or 6; at other steps it stays set, so this block runs again on every frame.
        if (sdkControl != null && (sdkControl.sdkReturn && sdkControl.sdkReturnValue == "1"))
        {
            int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;

            // Step 6 passes every tutorial check in Update and Hold, while each earlier step
            // unlocks one action: 0 fire, 2 reload, 5 zoom.
            if (tuorialId == 0 || tuorialId == 6)
            {
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().CloseReward();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(0, 1);
                Shoot();

                sdkControl.sdkReturn = false;

                // Any StopShoot still pending is cancelled and a new one queued, so repeated
                // replies keep firing until 0.1 s after the last one.
                if (IsInvoking("StopShoot"))
                    CancelInvoke("StopShoot");
                Invoke("StopShoot", 0.1f);
            }
            // A pending tip from the player controller is cleared before it is shown as tutorial
            // 0, so each request shows once.
            if (Player.GetComponent<playerAIController>().tiping)
            {
                Player.GetComponent<playerAIController>().tiping = false;
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().enableShowTourial = true;
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().ShowTuorial(0);
            }

        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;

            if (tuorialId == 2 || tuorialId == 6)
            {
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 3);

                // W refills the magazine to bullet_max and plays the reload voice.
                Player.GetComponent<playerAIController>().bullet_now = Player.GetComponent<playerAIController>().bullet_max;
                Player.GetComponent<playerAIController>().play_voice(Player.GetComponent<playerAIController>().change_bullet);
            }

        }

        if (Input.GetKeyDown(KeyCode.R))
        {
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;

            if (tuorialId == 5 || tuorialId == 6)
            {
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 6);

                // Z always uses the Zoom activity, even on iOS, unlike Hold.
                zooming();
            }

        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;

            if (tuorialId == 0 || tuorialId == 6)
            {
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().CloseReward();
                GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 1);
                // Unlike the SDK path, T starts the attack without queuing StopShoot.
                m_Demo.PlayerEventHandler.Attack.TryStart(true);
            }
        }

        // The UI is refreshed before handle_hero runs, so the sub-state it receives is the one set
        // on the previous frame.
        handle_NGUI();
        switch (current_sence)
        { 
            case game_sence.fight:
                // The crosshair is drawn only in the fight scene, in its fight sub-state, for a
                // player not marked new; every other scene hides it.
                if (current_fight_sence == fight_sence.fight && !isNewPlayer)
                {
                    m_Demo.DrawCrosshair = true;
                }
                else
                {
                    m_Demo.DrawCrosshair = false;
                }
                DemoExamples();
                handle_hero();
                break;
            case game_sence.main:
                m_Demo.DrawCrosshair = false;
                break;
            case game_sence.single:
                m_Demo.DrawCrosshair = false;

        	    break;
            case game_sence.multi:
                m_Demo.DrawCrosshair = false;

                break;
        }

        if (m_Demo != null)
        {
            // On demo screen 1, any held weapon is replaced by weapon 0 on every frame.
            if (m_Demo.CurrentScreen == 1 && m_Demo.WeaponHandler.CurrentWeapon != null)
            {
                m_Demo.WeaponHandler.SetWeapon(0);
            }
            if (m_Demo.CurrentScreen != 3 && m_ChrashingAirplaneRestoreTimer.Active)
            {
                m_ChrashingAirplaneRestoreTimer.Cancel();
            }
        }
    }
    private void handle_NGUI()
    {
        if (UI != null)
        {
            // The player controller's health, armour, ammo, items and flags, along with this
            // class's scene states and story text, are copied into UpdateNUI on every frame.
            UI.GetComponent<UpdateNUI>().Hero_gun_number = Player.GetComponent<playerAIController>().weapon_number;
            UI.GetComponent<UpdateNUI>().Hero_blood_now = Player.GetComponent<playerAIController>().m_CurrentHealth;
            UI.GetComponent<UpdateNUI>().Hero_blood_max = Player.GetComponent<playerAIController>().MaxHealth;
            UI.GetComponent<UpdateNUI>().Hero_armor_max = Player.GetComponent<playerAIController>().armor_max;
            UI.GetComponent<UpdateNUI>().Hero_armor_now = Player.GetComponent<playerAIController>().armor_now;
            UI.GetComponent<UpdateNUI>().Hero_bullet_now = Player.GetComponent<playerAIController>().bullet_now;
            UI.GetComponent<UpdateNUI>().Hero_bullet_max = Player.GetComponent<playerAIController>().bullet_max;
            UI.GetComponent<UpdateNUI>().item_skill_icon = Player.GetComponent<playerAIController>().item_skill_icon;
            UI.GetComponent<UpdateNUI>().item_gun_icon = Player.GetComponent<playerAIController>().item_gun_icon;
            UI.GetComponent<UpdateNUI>().relife_item_number = Player.GetComponent<playerAIController>().relife_item_number;
            UI.GetComponent<UpdateNUI>().hide_item_number = Player.GetComponent<playerAIController>().hide_item_number;
            UI.GetComponent<UpdateNUI>().skill_item_number = Player.GetComponent<playerAIController>().skill_item_number;
            UI.GetComponent<UpdateNUI>().current_sence = current_sence;
            UI.GetComponent<UpdateNUI>().current_fight_sence = current_fight_sence;
            UI.GetComponent<UpdateNUI>().Hero_demage_show = Player.GetComponent<playerAIController>().demaging;
            UI.GetComponent<UpdateNUI>().Invincible = Player.GetComponent<playerAIController>().Invincible;
            UI.GetComponent<UpdateNUI>().story_str = story_str;
            UI.GetComponent<UpdateNUI>().tip_str = Player.GetComponent<playerAIController>().tip_str;
        }
        // A win pauses time (adapt_target sets timeScale 0). Once current_sence is main while time
        // is still paused, the level is reset and time resumes here.
        if (current_sence == game_sence.main && Time.timeScale == 0)
        {
            restart_game();
            temp_player_state = player_state.wait;
            Time.timeScale = 1;
        }
    }

	/// <summary>
	/// Resets for a new run: respawn, reopen every route point, mark the player alive and waiting,
	/// and return to the fight sub-state.
	/// </summary>
	public void restart_game()
	{
        Player.GetComponent<playerAIController>().Respawn();
		// The route restarts at index 1, so after respawn the player heads for route_list[1], not
		// route_list[0].
		Player.GetComponent<playerAIController>().player_route =1 ;
        foreach (GameObject go in route_list)
        {
            go.GetComponent<Target>().can_in = true;
        }
        Player.GetComponent<playerAIController>().alive = true;
		Player.GetComponent<playerAIController>().current_state = player_state.wait;

        current_fight_sence = fight_sence.fight;
        first_start = false;
	}

    private void BackMianMenu()
    {
        Application.LoadLevel("main");
    }

    /// <summary>
    /// handle_hero's lost case calls this by name through Invoke.
    /// </summary>
    private void ShowWeaponRecommend()
    {
        WeaponRecommend.GetInstance().ShowWeaponRecommend();
    }

    private bool first_start = false;

    private player_state temp_player_state;

    /// <summary>
    /// route_number of the point move_to_target is heading for, written on every move frame;
    /// because route_list is indexed by route_number, it equals player_route.
    /// </summary>
    public int pointIndex;

    private void handle_hero()
    {
        // Maps the player controller's current_state onto current_fight_sence on every frame; only
        // the move and adapt states run route motion.
        switch (Player.GetComponent<playerAIController>().current_state)
        {
            case player_state.none:
                break;
            case player_state.fire:
                break;
            case player_state.wait:
                

                break;
            case player_state.move:
                move_to_target();
                break;
            case player_state.adapt:
                adapt_target();
                break;
            case player_state.lost:
                current_fight_sence = fight_sence.lost;
                // endTime is rewritten on each lost frame. Time is forced back to normal speed
                // because Invoke delays use scaled time, and the recommendation is queued only on
                // the first lost frame, 0.5 s later.
                FightReport.Instance.endTime = Time.time;
                if (!enableShowWeaponRecommend)
                {
                    Time.timeScale = 1f;
                    Invoke("ShowWeaponRecommend", 0.5f);
                    enableShowWeaponRecommend = true;
                }
                break;
            case player_state.dead:
                current_fight_sence = fight_sence.dead;

                break;
            case player_state.win:
                // On a win timeScale is already 0 and Time.time stops advancing, so rewriting
                // endTime each frame keeps the moment of winning.
                FightReport.Instance.endTime = Time.time;
                current_fight_sence = fight_sence.win;

                break;
            case player_state.story:
                break;
            case player_state.tip:
                break;
        }
        // Story and tip overlays store the sub-state to return to in one shared temp_fight_sence
        // slot, then restore it when the flag drops. Neither stores the other overlay there.
        if (Player.GetComponent<playerAIController>().storying)
        {
            if(current_fight_sence != fight_sence.story)
            {
                if (current_fight_sence != fight_sence.tip)
                    temp_fight_sence =  current_fight_sence;
                current_fight_sence = fight_sence.story;
            }
        }
        else
        {
            if (current_fight_sence == fight_sence.story)
            {
                current_fight_sence = temp_fight_sence;
            }
        }

        // Example: from fight with both flags set, the story block stores fight and the tip block
        // runs last, so the frame ends on tip. When tiping clears, the story block switches to
        // story first. When storying clears, the stored fight comes back.
        if (Player.GetComponent<playerAIController>().tiping)
        {
            if (current_fight_sence != fight_sence.tip)
            {
                if (current_fight_sence != fight_sence.story)
                    temp_fight_sence = current_fight_sence;
                current_fight_sence = fight_sence.tip;
            }
        }
        else
        {
            if (current_fight_sence == fight_sence.tip)
            {
                current_fight_sence = temp_fight_sence;
            }
        }
    }

	public float move_speed = 0.3f;
	public float adapt_speed = 1f;

    public fight_sence temp_fight_sence;
    void move_to_target()
    {
        if (route_list.Length > 0)
        {
            int move_target = Player.GetComponent<playerAIController>().player_route;
            Target epoint = route_list[move_target].GetComponent<Target>();
			
	        pointIndex = epoint.route_number;

	        // These checks run every frame while the player is headed to the point, so each action
	        // can repeat until player_route advances.
	        if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 2)
	        {
		        if (pointIndex == 6)
		        {
			        map2Groups[2].SetActive(true);
		        }
		
		        if (pointIndex == 8)
		        {
			        // This Invoke is queued again on every frame spent heading to point 8, so
			        // CloseMap2Group1 runs repeatedly, starting 8 s after the first of those
			        // frames.
			        Invoke("CloseMap2Group1",8);
		        }
	        }

	        if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 3)
	        {
		        if (pointIndex == 4)
		        {
			        Destroy(map3Groups[0]);
		        }

		        if (pointIndex == 9)
		        {
			        Destroy(map3Groups[1]);
		        }

		        if (pointIndex == 13)
		        {
			        Destroy(map3Groups[2]);
		        }
	        }

            if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 4)
            {
                if (pointIndex == 12)
                {
                    Destroy(map4Groups[1]);
                }
            }

            if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 5)
            {
                if (pointIndex == 9)
                {
                    Invoke("OpenMap5Group3",5);
                }

                if (pointIndex == 18)
                {
                    Destroy(map5Groups[2]);
                    Destroy(map5Groups[3]);
                }
            }

            if (Player.transform.position != route_list[move_target].transform.position)
            {
                Vector3 target = route_list[move_target].transform.position;
                // Lerp closes Time.deltaTime * move_speed of the remaining gap each frame. At 60
                // fps with move_speed 0.3 that is 0.5% per frame, so the player slows near the
                // point and seldom lands exactly on it.
                Player.transform.position = Vector3.Lerp(Player.transform.position, target, Time.deltaTime * move_speed);
            }

			// showBossTip is cleared after the first display, so the boss warning appears once per
			// point even though this check runs every frame.
			if (epoint.showBossTip && current_sence == game_sence.fight && FinishTips.Instance != null)
			{
                epoint.showBossTip = false;
				FinishTips.Instance.ShowTips("The BOSS is going to appear!!!");
			}
        }
    }

    /// <summary>
    /// This method and the three below it are called by name through Invoke from move_to_target or
    /// adapt_target after a delay.
    /// </summary>
    void CloseMap1Group0()
    {
        Destroy(map1Groups[0]);
    }

    void CloseMap2Group1()
    {
        Destroy(map2Groups[1]);
    }
    void CloseMap2Group0()
    {
        Destroy(map2Groups[0]);
    }

    /// <summary>
    /// Activates map5Groups[2]; move_to_target queues it 5 s after the player heads for point 9 on
    /// map 5.
    /// </summary>
    void OpenMap5Group3()
    {
        map5Groups[2].SetActive(true);
    }

	public float adapt_distance = 0.1f;

    /// <summary>
    /// Final approach to the current waypoint. Within 0.2 units the player snaps onto it and
    /// player_route moves to the next point; the last point ends the level as a win.
    /// </summary>
    void adapt_target()
    {
        if (route_list.Length > 0)
        {
            int adapt_target = Player.GetComponent<playerAIController>().player_route;
            // player_route at or past the end means the route is done; the else branch at the
            // bottom pauses and declares a win.
            if (adapt_target < route_list.Length)
            {
                Vector3 target = route_list[adapt_target].transform.position;
                if (Vector3.Distance(Player.transform.position, target) <= 0.2f)
                {
                    Player.transform.position = target;
                    Player.GetComponent<playerAIController>().player_route++;
                    // More points remain, so movement resumes, and the story of the point just
                    // reached is loaded from player_route - 1.
                    if (route_list.Length > adapt_target + 1)
                    {
                        // Example with 10 points: reaching index 8 gives 10 > 9, so movement
                        // resumes toward index 9; reaching index 9 fails 10 > 10 and the level is
                        // won.
                        Player.GetComponent<playerAIController>().current_state = player_state.move;
                        Target epoint =route_list[Player.GetComponent<playerAIController>().player_route -1].GetComponent<Target>();
                        story_str = epoint.story_str;
                        // Each point reached also unloads unused assets and forces a garbage
                        // collection.
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                        if (story_str != string.Empty)
                        {
                            int storyId = route_list[Player.GetComponent<playerAIController>().player_route -1].GetComponent<Target>().storyId;
                           // A point with story text sets storying, which handle_hero turns into
                           // the story overlay, and plays that point's storyId sound.
                           Player.GetComponent<playerAIController>().storying = true;
                            UpdateNUI.GetInstance().PlayStorySound(storyId);
                        }
                    }
                    else
                    {
                        // load_sence_number indexes SaveLoad.have_level_list. For any value except
                        // 5, the entry is set to 1 and saved only if it was below 1, so replaying
                        // an unlocked level does not rewrite the save.
                        int number = UI.GetComponent<UpdateNUI>().load_sence_number;
                        if (number != 5)
                        {
                            if (UI.GetComponent<SaveLoad>().have_level_list[number] < 1)
                            {
                                UI.GetComponent<SaveLoad>().have_level_list[number] = 1;
                                UI.GetComponent<SaveLoad>().Save_pack();
                            }
                        }
                        // handle_NGUI detects this pause and resets the level once the scene is
                        // main.
                        Time.timeScale = 0;
                        Player.GetComponent<playerAIController>().current_state = player_state.win;
                    }
                }
                else
                {
                    // Still beyond 0.2 units: Lerp by Time.deltaTime alone, about 1.7% of the gap
                    // per frame at 60 fps, regardless of move_speed.
                    Player.transform.position = Vector3.Lerp(Player.transform.position, target, Time.deltaTime);
                    
                    // Scenery changes keyed by the route_number of the point being approached;
                    // like move_to_target's checks, they repeat on every frame of the approach,
                    // including the Invoke calls.
                    if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 1)
                    {
                        int routeNumber = route_list[Player.GetComponent<playerAIController>().player_route].GetComponent<Target>().route_number;
                        if (routeNumber == 1)
                        {
                            map1Groups[1].SetActive(true);
                        }
                        if (routeNumber == 2)
                        {
                            map1Groups[2].SetActive(true);
                            map1Groups[3].SetActive(true);
                            Invoke("CloseMap1Group0", 5);
                        }
                        if (routeNumber == 3)
                        {
                            Destroy(map1Groups[1]);
                            map1Groups[4].SetActive(true);
                            map1Groups[5].SetActive(true);
                        }
                        if (routeNumber == 4)
                        {
                            Destroy(map1Groups[2]);
                            map1Groups[7].SetActive(true);
                        }
                        if (routeNumber == 5)
                        {
                            map1Groups[6].SetActive(true);
                            Destroy(map1Groups[3]);
                        }
                        if (routeNumber == 6)
                        {
                            Destroy(map1Groups[4]);
                            Destroy(map1Groups[5]);
                            Destroy(map1Groups[7]);
                        }
                    }
                    if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 2)
                    {
                        int routeNumber = route_list[Player.GetComponent<playerAIController>().player_route].GetComponent<Target>().route_number;
                        if (routeNumber == 2)
                        {
                            map2Groups[1].SetActive(true);
                        }
                        if (routeNumber == 3)
                        {
                            Invoke("CloseMap2Group0",5);
                        }
                        if (routeNumber == 12)
                        {
                            map2Groups[3].SetActive(true);
                        }
                        if (routeNumber == 13)
                        {
                            Destroy(map2Groups[2]);
                        }
                    }

                    // From map 3 on the checks form an else-if chain, while maps 1 and 2 are
                    // tested on their own; only one currentGameId can match either way.
                    if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 3)
                    {
                        int routeNumber = route_list[Player.GetComponent<playerAIController>().player_route].GetComponent<Target>().route_number;
                        if (routeNumber == 2)
                        {
                            map3Groups[1].SetActive(true);
                        }
                        if (routeNumber == 6)
                        {
                            map3Groups[2].SetActive(true);
                        }
                        if (routeNumber == 9)
                        {
                            Destroy(map3Groups[1]);
                        }
                        if (routeNumber == 10)
                        {
                            map3Groups[3].SetActive(true);
                        }
                    }
                    else if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 4)
                    {
                        int routeNumber = route_list[Player.GetComponent<playerAIController>().player_route].GetComponent<Target>().route_number;

                        if (routeNumber == 1)
                        {
                            map4Groups[1].SetActive(true);
                        }
                        if (routeNumber == 2)
                        {
                            Destroy(map4Groups[0]);
                        }
                        if (routeNumber == 10)
                        {
                            map4Groups[2].SetActive(true);
                        }
                    }
                    else if (GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().currentGameId == 5)
                    {
                        int routeNumber = route_list[Player.GetComponent<playerAIController>().player_route].GetComponent<Target>().route_number;

                        if (routeNumber == 3)
                        {
                            map5Groups[1].SetActive(true);
                            map5Groups[3].SetActive(true);
                        }
                        if (routeNumber == 4)
                        {
                            Destroy(map5Groups[0]);
                        }
                        if (routeNumber == 11)
                        {
                            Destroy(map5Groups[1]);
                        }
                        if (routeNumber == 13)
                        {
                            map5Groups[4].SetActive(true);
                        }
                    }
                }
            }
            else
            {
                // Reached when player_route is already past the last point, for example right
                // after restart_game on a one-point route, since restart sets the route to 1; the
                // level counts as won.
                Time.timeScale = 0;
                Player.GetComponent<playerAIController>().current_state = player_state.win;
            }
        }
    }
	/// <summary>
	/// Story text of the last point reached; adapt_target sets it, and handle_NGUI pushes it to the
	/// UI every frame.
	/// </summary>
	private string story_str = null;
	
	/// <summary>
	/// A different weapon first leaves: snapped out if the previous selection was 0, otherwise
	/// lowered with Wield(false) when wieldMotion is set. vp_Timer sets the new weapon after 0.2 s
	/// (0 s without motion) so the lowering plays first, then wields it and applies the state. The
	/// same weapon only gets the state.
	/// </summary>
	private void SetWeapon(int i, string state=null, bool drawCrosshair=true, bool wieldMotion=true)
	{
		m_Demo.DrawCrosshair = drawCrosshair;

		if (m_Demo.WeaponHandler.CurrentWeaponID != i)
		{
			if (m_Demo.WeaponHandler.CurrentWeapon != null)
			{
				if (m_ExamplesCurrentSel == 0)
					m_Demo.WeaponHandler.CurrentWeapon.SnapToExit();
				else if (wieldMotion)
					m_Demo.WeaponHandler.CurrentWeapon.Wield(false);
			}

			// Every switch from this helper uses the shared m_WeaponSwitchTimer handle.
			vp_Timer.In(wieldMotion ? 0.2f : 0.0f, delegate() {
				
				m_Demo.WeaponHandler.SetWeapon(i);
				if (m_Demo.WeaponHandler.CurrentWeapon != null && wieldMotion)
				{
					m_Demo.WeaponHandler.CurrentWeapon.Wield(true);
				}

				if (state != null)
					m_Demo.PlayerEventHandler.SetState(state, true, true, false);

			}, m_WeaponSwitchTimer);
		}
		else if (state != null)
			m_Demo.PlayerEventHandler.SetState(state, true, true, false);
	}
	
	private void DemoExamples()
	{
		// First demo frame: weapon 2, Freeze off, MafiaBoss on, zoom and springs snapped.
		// ButtonSelection is set to 0, which matches m_ExamplesCurrentSel's starting 0, so the
		// switch block below does not also run.
		if (m_Demo.FirstFrame)
		{
			m_AudioSource.Stop();
            m_Demo.DrawCrosshair = true;
			m_Demo.FirstFrame = false;
			m_UnFreezePosition = m_Demo.Controller.transform.position;
			m_Demo.ButtonSelection = 0;
			m_Demo.WeaponHandler.SetWeapon(2);
			m_Demo.PlayerEventHandler.SetState("Freeze", false, true, false);
			m_Demo.PlayerEventHandler.SetState("MafiaBoss", true, true, false);
			if (m_Demo.WeaponHandler.CurrentWeapon != null) m_Demo.WeaponHandler.CurrentWeapon.SnapZoom();
			m_Demo.Camera.SnapZoom();
			m_Demo.Camera.SnapSprings();
            m_Demo.Input.ForceCursor = false;
		}

		// Runs once per change of m_Demo.ButtonSelection. It clears demo state, stops attacks for
		// 0.5 s, applies the chosen weapon and state pair, and records the selection.
		if (m_Demo.ButtonSelection != m_ExamplesCurrentSel)
		{
            Screen.lockCursor = true;
			m_Demo.ResetState();
			m_Demo.PlayerEventHandler.Attack.Stop(0.5f);
			m_Demo.Camera.BobStepCallback = null;
			m_Demo.Camera.SnapSprings();


			// Leaving selection 9 snaps the weapon's zoom, springs and pivot; the switch below
			// covers only 0 to 5, so any other selection just resets.
			if (m_ExamplesCurrentSel == 9 && m_Demo.WeaponHandler.CurrentWeapon != null)
			{
				m_Demo.WeaponHandler.CurrentWeapon.SnapZoom();
				m_Demo.WeaponHandler.CurrentWeapon.SnapSprings();
				m_Demo.WeaponHandler.CurrentWeapon.SnapPivot();
			}
			
			switch (m_Demo.ButtonSelection)
			{
				case 0:
					// Selection 0 blocks attacks for ten million seconds and sets SystemOFF,
					// swapping weapon 5 for weapon 1 first.
					m_Demo.PlayerEventHandler.Attack.Stop(10000000.0f);
                    m_Demo.DrawCrosshair = true;
					if (m_Demo.WeaponHandler.CurrentWeaponID == 5)	// ice weapon
					{
						m_Demo.WeaponHandler.SetWeapon(1);
						m_Demo.PlayerEventHandler.SetState("SystemOFF", true, true, false);
					}
					else
					{
						m_Demo.Camera.SnapZoom();
						m_Demo.PlayerEventHandler.SetState("SystemOFF", true, true, false);
						if (m_Demo.WeaponHandler.CurrentWeapon != null)
						{
							m_Demo.WeaponHandler.CurrentWeapon.SnapSprings();
							m_Demo.WeaponHandler.CurrentWeapon.SnapZoom();
						}
					}
				break;
				
				case 1:
					SetWeapon(3, "MafiaBoss");
				break;
				case 2:
					SetWeapon(1, "ModernShooter");
				break;
				case 3:
					SetWeapon(4, "Barbarian");
				break;
				case 4:
					SetWeapon(2, "SniperBreath");
				break;
				case 5:
					// Astronaut uses weapon 0 with the crosshair hidden.
					SetWeapon(0, "Astronaut", false);
				break;
			}
			m_ExamplesCurrentSel = m_Demo.ButtonSelection;
		}
	}

    /// <summary>
    /// Averages frames over each f_UpdateInterval of real time: 30 frames in 0.5 s gives an f_Fps
    /// of 60. realtimeSinceStartup keeps counting while timeScale is 0.
    /// </summary>
    void show_FPS()
    {
        i_Frames++;

        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;			//! Reset the interval
        }	//! end of interval value
    }
    private float zoomValue = 0;
    public void zooming()
    {
        m_Demo.PlayerEventHandler.Zoom.TryStart(true);
    }

    //初始化滑动 ------假设是60Field
    public float minFieldValue = 30;
    //动作时间
	public float aniTime = 0.2f;
    /// <summary>
    /// Lets only one iOS zoom cycle run at a time; IosZoomingStoped clears it.
    /// </summary>
    private bool iosZooming = false;
    /// <summary>
    /// One call plays a full cycle. iTween moves the field of view from 60 to minFieldValue over
    /// aniTime, and IosZoomingStop moves it back, 0.4 s in all with the defaults. iTween finds
    /// ZoomUpdate, IosZoomingStop and IosZoomingStoped by name on this object, so those names must
    /// not change.
    /// </summary>
    void IosZooming()
    {
        if (!iosZooming)
        {
            iosZooming = true;
            //ios的放大
            iTween.ValueTo(gameObject, iTween.Hash("from", 60f, "to", minFieldValue, "time", aniTime, "onupdate", "ZoomUpdate", "onstartparams", zoomValue, "oncomplete", "IosZoomingStop", "oncompletetarget", gameObject));
        }
    }

    public void IosZoomingStop()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", minFieldValue, "to", 60f, "time", aniTime, "onupdate", "ZoomUpdate", "onstartparams", zoomValue, "oncomplete", "IosZoomingStoped", "oncompletetarget", gameObject));
    }
    public void IosZoomingStoped()
    {
        iosZooming = false;
    }

    /// <summary>
    /// Receives each tweened value and applies it as the field of view of the FPS camera on
    /// playerAiCtrl, which Start caches.
    /// </summary>
    public void ZoomUpdate(float value)
    {
        playerAiCtrl.FPS_camera.camera.fieldOfView = value;
    }

    public void StopZooming()
    {
        m_Demo.PlayerEventHandler.Zoom.TryStop2(true);
    }

    //和sdk交互,参数为输入框
    public void sdk_comm(string comm_number)
    {
        // Text that isn't an integer reads as 0; only "1" has an effect.
        int comm;
        int.TryParse(comm_number, out comm);
        // Case 1 starts an attack that continues until something else stops it; no StopShoot is
        // queued here.
        switch (comm)
        {
            case 0:
                break;
            case 1:
                m_Demo.PlayerEventHandler.Attack.TryStart(true);
                break;
        }
    }
}
