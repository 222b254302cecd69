/*
 * Keeps the hero's fight numbers and, every frame, pushes them into NGUI widgets and picks which
 * screen is shown by matching child object names against current_sence and current_fight_sence.
 * Start keeps one copy, the object tagged "UI", alive across scene loads. OnLevelWasLoaded copies
 * GameData.NextScene into current_sence when level 0 loads, and that value drives what Update
 * shows. While the fight screen is current, Update calls handle_UI, which finds the fight, dead,
 * win, story and tip panels and fills their labels from public counters set elsewhere.
 * PlayStorySound sets the clip on the source tagged "storySound", and enablePlayStorySound marks a
 * one-shot clip so that Update does not start background music over it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpdateNUI : MonoBehaviour
{
	public GameObject mainUI;
	public GameObject[] buttons;
	public GameObject m_movieTexture;
	public bool enableLoadSence = false;
	public UILabel armorLabel;
	public AudioSource playStorySound;
	public AudioClip[] storySounds;
	public AudioClip choice_back,fight_back;
    public int currentGameId = 1;
    // 击杀敌人数
    public int kill_enemy;
    public int kill_enemy_score;
    // 主角血量
    public float Hero_blood_now;
    // 最大血量
    public float Hero_blood_max;
    // 武器类型
    public int Hero_gun_effect;
    // 手雷数量
    public int Hero_grenade_number;
    // 武器弹夹子弹数量
    public int Hero_bullet_now;
    // 弹夹中最大子弹数
    public int Hero_bullet_max;
    // 武器数量
    public int Hero_gun_number;
    // 防弹衣数量
    public float Hero_armor_max, Hero_armor_now;
    // fight界面的场景

    public game_sence current_sence;

    public fight_sence current_fight_sence;

    public bool Hero_demage_show;
    // 战斗UI
    public GameObject fight_sence_ui;
    // 技能道具图标
    public Texture2D item_skill_icon;
    // 武器道具图标
    public Texture2D item_gun_icon;
    // 复活道具数量
    public int relife_item_number;
    // 隐形道具数量
    public int hide_item_number;
    // 技能道具数量
    public int skill_item_number;
    // 场景缩放标示符
    public bool zooming;

    public static bool first_in = false;
    public string story_str;

    public string tip_str;

    public bool Invincible = false;

    private bool enablePlayStorySound = false;

    private bool isLogin = false;// 是否从登陆界面来

    public bool enableCheckGun = true;//是否应该检测是否有枪 //重试的时候为false

	public bool isTuorialMode = false; // 判断是否为新手模式

	public UILabel relifeCount;
	public UILabel relifeTip;
	public UILabel iDeadTip;
	private static bool hideDeadTip = false;

    // 游戏数据
    public game_sence temp_sence;
    // 场景加载界面数组
    public Texture[] load_list;
    // 场景加载界面数字
    public int load_sence_number;
    // 主界面UI
    public GameObject anchor_sence_ui;
    private GameObject fight_sence_obj;
    private GameObject dead_sence_obj;
    private GameObject win_sence_obj;
    private GameObject story_sence_obj;
    public GameObject load_sence_obj;
    private GameObject tip_sence_obj;
    private bool tipTextureHasLoaded;

    private static UpdateNUI _instance;

    /// <summary>
    /// Start sets Instance; GetInstance searches the scene with FindObjectOfType only while it is
    /// still null, for example when called before Start has run.
    /// </summary>
    public static UpdateNUI Instance = null;
    public static UpdateNUI GetInstance()
    {
        if (Instance == null)
        {
            Instance = (UpdateNUI)GameObject.FindObjectOfType(typeof(UpdateNUI));
        }

        return Instance;
    }

	/// <summary>
	/// Uses the same check as the fight branch of Update: if SDKController.GetInitValue() returns
	/// 0, buttons 0 to 2 are hidden and button 3 moves to the first position; otherwise buttons 0
	/// to 2 are shown and button 3 moves to the second. buttons must hold at least four entries,
	/// and an SDKController must sit on this object.
	/// </summary>
	public void IsHaveGun()
	{
		if (this.gameObject.GetComponent<SDKController>().GetInitValue() == 0) {
						buttons [0].SetActive (false);
						buttons [1].SetActive (false);
						buttons [2].SetActive (false);
						buttons [3].transform.localPosition = new Vector3 (1.201199f, -0.6555824f, -0.3344266f);
				} else {
						buttons [0].SetActive (true);
						buttons [1].SetActive (true);
						buttons [2].SetActive (true);
			buttons [3].transform.localPosition = new Vector3(0.8327581f,-0.4658304f,-0.3344266f) ;
				}
	}


	void Start () 
	{
		// The screen stays awake for the whole game.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
        // Only the object tagged "UI" survives; any other copy destroys itself and stops, so one
        // controller persists across scene loads and stays Instance.
        if(ui != this.gameObject)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
		DontDestroyOnLoad(this);
        current_sence = game_sence.before;
		current_fight_sence = fight_sence.fight;
		Hero_blood_now = 100;
		// 最大血量
		Hero_blood_max = 100;
		// 武器类型
		Hero_gun_effect = 10;
		// 手雷数量
		Hero_grenade_number = 5;
		// 武器弹夹子弹数量
		Hero_bullet_now = 60;
		// 弹夹中最大子弹数
		Hero_bullet_max = 60;
		// 武器数量
		Hero_gun_number = 0;
		// 防弹衣数量
		Hero_armor_max = 20;
		Hero_armor_now =20;
	}
	// Update is called once per frame
	void Update ()
	{
		// hideDeadTip is static so SetHideDeadState can raise it without an instance; the next
		// Update clears the dead tip once and lowers the flag.
		if(hideDeadTip)
		{
			hideDeadTip = false;
			iDeadTip.text = string.Empty;
		}
		// When the story source has stopped, the one-shot flag is cleared so the music checks
		// further down may start background music again.
		if(!playStorySound.isPlaying)
            GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().enablePlayStorySound = false;
		// first_in is static, so the start sound and intro movie play once per process, the first
		// time the main screen is reached.
		if(!first_in && current_sence == game_sence.main)
        {
			StartCoroutine("PlayStartSound");
			m_movieTexture .GetComponent<MMT.MobileMovieTexture>().Play(false);
			first_in = true;
		}

		if (current_sence == game_sence.fight)// 战斗场景
        {
            // Runs every frame of a fight: for any game id other than 1 the tutorial on the child
            // "Camera" is set to id 6.
            if (currentGameId != 1)
            {
                transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId =6;
            }

			// enableCheckGun limits the button layout to one run per fight entry, since it is set
			// to false right after; tutorial mode skips the layout entirely.
			if(enableCheckGun && !isTuorialMode)
			{
				if (this.gameObject.GetComponent<SDKController>().GetInitValue() == 0) {
						buttons [0].SetActive (false);
						buttons [1].SetActive (false);
						buttons [2].SetActive (false);
						buttons [3].transform.localPosition = new Vector3 (1.201199f, -0.6555824f, -0.3344266f);
				} else {
						buttons [0].SetActive (true);
						buttons [1].SetActive (true);
						buttons [2].SetActive (true);
						buttons [3].transform.localPosition = new Vector3(0.8327581f,-0.4658304f,-0.3344266f) ;
				}
				enableCheckGun = false;
			}
			
			handle_UI();

        }

        // Runs every frame while the load panel is active. The path is built from
        // load_sence_number, so 3 gives "Textures/Mission/mission3_new". UnloadUnusedAssets is
        // also called every frame here.
        if (current_sence == game_sence.load && load_sence_obj != null && load_sence_obj.activeSelf)
        {
		 string str = "mission" + load_sence_number+"_new";
		 string path="Textures/Mission/" + str;
         Texture tx = Resources.Load<Texture2D>(path);
		 Resources.UnloadUnusedAssets ( );
		load_sence_obj .transform.FindChild("currentLoading/back").gameObject.GetComponent<UITexture>().mainTexture =tx;
        }

        // 切换主界面，战斗侧边UI,主界面侧边UI
        Transform grandfather = transform.GetChild(0);
        // The children of this object, the first child of the first child, must be named after the
        // game_sence values for the switch below to find them.
        Transform father = grandfather.transform.GetChild(0);
		
		foreach (Transform child in father)
		{
			if (child.name == current_sence.ToString())
            {
				child.gameObject.SetActive(true);
				if(child.name == "fight")
                {
					// The looping track 23 starts only when the story source is idle or its clip
					// is not flagged one-shot, and the "storySound" source is not already playing.
					if (!playStorySound.isPlaying || !enablePlayStorySound)
                    {
						if(!GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().isPlaying)//背景音施放时不在开新的音乐
                        {
							PlayStorySound(23);
						}
					}
					foreach (Transform childchild in child)
                    {
						// Inside the fight screen only the grandchild named after
						// current_fight_sence stays active; the others are turned off.
						if(childchild.name == current_fight_sence.ToString())
							childchild.gameObject.SetActive(true);
                        else
                        {
							if(child.gameObject.activeSelf)
								childchild.gameObject.SetActive(false);
						}
					}
				}
                else
                {
				  	// On any other screen, track 24 starts unless playStorySound already holds
				  	// choice_back or a one-shot story clip is flagged.
				  	if(playStorySound.clip != choice_back)
                    {
   						if(!enablePlayStorySound)
                        {
							PlayStorySound(24);
						}
					}
				}
			}
            else
            {
				// Screens are turned off only if active, so inactive ones are not touched each
				// frame.
				if(child.gameObject.activeSelf)
					child.gameObject.SetActive(false);
			}
			
		}

	}


	public void StopStartSound()
	{
	
			// Stopping by name works because Update starts this coroutine by the same string.
			StopCoroutine("PlayStartSound");
		
	}


	/// <summary>
	/// Plays clip 0 as a one-shot story sound; the short wait afterwards ends the coroutine with no
	/// further work.
	/// </summary>
	IEnumerator PlayStartSound()
	{
		PlayStorySound(0);
		yield return new WaitForSeconds(0.1f);
	}

    /// <summary>
    /// Resets only the magazine to 60 of 60; health, armor and item counts keep their values.
    /// </summary>
    public void restart_game()
    {
        Hero_bullet_now = 60;
        Hero_bullet_max = 60;
    }
    void handle_UI()
    {
		// Panel references are refreshed only while the fight UI is active; otherwise the previous
		// ones are kept, which is why each panel below is checked for null and activity.
		if(fight_sence_ui.activeSelf)
		{

			fight_sence_obj = fight_sence_ui.transform.FindChild("fight").gameObject;
			dead_sence_obj = fight_sence_ui.transform.FindChild("dead").gameObject;
			win_sence_obj = fight_sence_ui.transform.FindChild("win").gameObject;
			story_sence_obj = fight_sence_ui.transform.FindChild("story").gameObject;
			tip_sence_obj = fight_sence_ui.transform.FindChild("tip").gameObject;
		}


 

        
        if (fight_sence_obj != null)
        {
			if(Invincible) 
				fight_sence_obj .transform.FindChild("changeHide/Animation/SlicedSprite").gameObject.GetComponent<UISprite>().spriteName = "fight-fen2";
			else
				fight_sence_obj .transform.FindChild("changeHide/Animation/SlicedSprite").gameObject.GetComponent<UISprite>().spriteName = "fight-fen";
			
			// The health slider updates only above zero, so at zero it keeps its last value; 45 of
			// 100 gives 0.45.
			if(Hero_blood_now > 0)
			{
                fight_sence_obj . transform.FindChild("currentBlood/bloodPercent").gameObject.GetComponent<UISlider>().sliderValue = Hero_blood_now / Hero_blood_max;

			}

            // The armor bar is hidden when armor reaches zero; 5 of a maximum of 20 shows 0.25.
            if(Hero_armor_now > 0)
            {
                fight_sence_obj.transform.FindChild("currentArmor/armorPercent").gameObject.SetActive(true);
                fight_sence_obj.transform.FindChild("currentArmor/armorPercent").gameObject.GetComponent<UISlider>().sliderValue = Hero_armor_now / Hero_armor_max;
            }
            else
            {
                fight_sence_obj.transform.FindChild("currentArmor/armorPercent").gameObject.SetActive(false);
            }

            // 更新条目跟随主角显示信息
            fight_sence_obj.transform.FindChild("currentBullet/bulletText").gameObject.GetComponent<UILabel>().text = Hero_bullet_now + "/" + Hero_bullet_max;
            fight_sence_obj.transform.FindChild("currentRelife/relifeText").gameObject.GetComponent<UILabel>().text = relife_item_number.ToString();
            fight_sence_obj.transform.FindChild("changeHide/hideText").gameObject.GetComponent<UILabel>().text = hide_item_number.ToString()+"S";
            fight_sence_obj.transform.FindChild("changeSkill/skillText").gameObject.GetComponent<UILabel>().text = skill_item_number.ToString();

            // 技能道具图标
            if(item_skill_icon !=null)
                fight_sence_obj . transform.FindChild("changeSkill/Animation/SlicedSprite").gameObject.GetComponent<UISprite>().spriteName = item_skill_icon.name;
            // 武器道具图标
            fight_sence_obj.transform.FindChild("currentGun/gunShow").gameObject.GetComponent<UITexture>().mainTexture = item_gun_icon;

        }
        if (dead_sence_obj != null && dead_sence_obj.activeSelf)
        {
            // 更新死亡界面显示复活道具的数量
            dead_sence_obj.transform.FindChild("currentRelife/relifeText").gameObject.GetComponent<UILabel>().text = relife_item_number.ToString();
        }
		if (win_sence_obj != null && win_sence_obj.activeSelf)
		{
			// The win state is read from FPSDemoMain, not from this class's current_fight_sence.
			if(FPSDemoMain.GetInstance().current_fight_sence == fight_sence.win)
			{
				// 更新胜利界面显示击杀数量
				win_sence_obj.transform.FindChild("currentkill/killText").gameObject.GetComponent<UILabel>().text = kill_enemy.ToString();
				string[] spritenames = {"zhanbao-con-d","zhanbao-con-c","zhanbao-con-b","zhanbao-con-a","zhanbao-con-s"};
				// ReportLevel must return 0 to 4 to index the five sprite names: 0 picks
				// "zhanbao-con-d" and 4 picks "zhanbao-con-s".
				int reportLevel = FightReport.Instance.ReportLevel(true);
				win_sence_obj.transform.FindChild("currentScore").gameObject.GetComponent<UISprite>().spriteName = spritenames[reportLevel];
			}
		}
        if (story_sence_obj != null && story_sence_obj.activeSelf)
        {
            story_sence_obj.transform.FindChild("currentStory/storyText").gameObject.GetComponent<UILabel>().text = story_str;
        }
        if(tip_sence_obj !=null && tip_sence_obj.activeSelf)
        {
            tip_sence_obj.transform.FindChild("currentTip/tipText").gameObject.GetComponent<UILabel>().text = tip_str;
		    // The tutorial picture depends on the same GetInitValue check and is loaded from
		    // Resources every frame while the tip panel is visible.
		    if (this.gameObject.GetComponent<SDKController>().GetInitValue() == 0) {
		        tip_sence_obj.transform.FindChild ("TutorialTexture").GetComponent<UITexture> ().mainTexture = Resources.Load ("NoviceTutorials", typeof(Texture2D)) as Texture;
            } else {
		        tip_sence_obj.transform.FindChild ("TutorialTexture").GetComponent<UITexture> ().mainTexture = Resources.Load ("NoviceTutorials2", typeof(Texture2D)) as Texture;      
		   	}
        }
    }
    // 声音播放
    public void PlayStorySound(int soundId)
    {
        // Ids 23 and 24 loop as background music; any other id plays once and sets
        // enablePlayStorySound so Update does not replace it. soundId must be a valid index into
        // storySounds, and Stop before Play restarts the clip from the beginning.
        if(soundId == 23 || soundId == 24)
        {
            GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().loop = true;
             GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Stop();
            GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().clip = storySounds[soundId];
			GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Play();
        }
		else
        {
		 	GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().loop = false;
			GameObject.FindGameObjectWithTag("UI").GetComponent<UpdateNUI>().enablePlayStorySound = true;
			GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Stop();
            GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().clip = storySounds[soundId];
			GameObject.FindGameObjectWithTag("storySound").GetComponent<AudioSource>().Play();
		}
    }

	public void end_movie()
	{
		// Only mission number 5 asks the SDK controller to show the end picture.
		if(load_sence_number == 5)
		{
			SDKController.GetInstance().ShowEndPic ();
		}
	}

	public void ShowRelifeTips(int count)
	{
		string clp_count = string.Empty, clp_tip = string.Empty;
		// Count 1 or 2 shows "1/3" or "2/3" with the first or second fuhuobao text; 3 clears the
		// counter and shows the third text; any other value blanks both labels. Only the tip is
		// cleared after two seconds; the counter stays.
		switch(count)
		{
		case 1:
			clp_count = "1/3";
			clp_tip = GameData.STR.fuhuobao[0];
			break;
		case 2:
			clp_count = "2/3";
			clp_tip = GameData.STR.fuhuobao[1];
			break;
		case 3:
			clp_count = string.Empty;
			clp_tip = GameData.STR.fuhuobao[2];
			break;
		}
		
		relifeCount.text = clp_count;
		relifeTip.text = clp_tip;
		Invoke("HideTipLabel",2f);
	}
	
	private void HideTipLabel()
	{
		relifeTip.text = string.Empty;
	}

	public static void SetHideDeadState()
	{
		hideDeadTip = true;
	}

	void OnLevelWasLoaded(int level)
	{
		// Level 0 is the first scene in build order. On its load, the requested scene becomes
		// current, then NextScene is reset to main and Loading cleared, so a later load of level 0
		// shows the main screen unless another scene is requested first.
		if(level == 0)
		{
            Debug.Log("主界面加载完成，current_scene:" + current_sence + " GameData NextScene:" + GameData.NextScene);
			current_sence = GameData.NextScene;
			GameData.NextScene = game_sence.main;
			GameData.Loading = false;
		}
	}

}
