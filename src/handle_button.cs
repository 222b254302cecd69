/*
 * Routes NGUI button presses to game actions by comparing the button object's own name and the
 * target panel's name. Fight-panel buttons pause, resume, respawn, throw, hide, reload or switch
 * weapons. Win and lost buttons set GameData.NextScene and load the main scene asynchronously.
 * Shop buttons fill the selection fields on the target's handle_sence and settle purchases against
 * SaveLoad, and settings buttons step the SoundSet volumes. OnPress and OnClick are the entry
 * points, and state passes through the root UpdateNUI, the Demo object's FPSDemoMain, the Player's
 * playerAIController and static GameData.
 */
using UnityEngine;

/// <summary>
/// One instance sits on each button, and every branch is chosen by string comparison on
/// gameObject.name and target.name, so renaming either object in the scene leaves its branch
/// unmatched.
/// </summary>
public class handle_button : MonoBehaviour
{
	/// <summary>
	/// Written into the root UpdateNUI's current_sence on every click, so the root records the
	/// screen of the last released button.
	/// </summary>
	public game_sence this_sence;        //这个按钮所在的场景
	/// <summary>
	/// Written into UpdateNUI.current_fight_sence alongside this_sence on every click.
	/// </summary>
	public fight_sence fight_sence;   //战斗的场景
	/// <summary>
	/// Level id that a "map" button writes into GameData.CurrentGameId and UpdateNUI.currentGameId;
	/// defaults to 1.
	/// </summary>
	public int check_map_number = 1;
	
	/// <summary>
	/// Panel whose name (fight, win or lost) picks the branch in the handlers and whose
	/// handle_sence holds the shop selection; when it is null, Start and Update do nothing and the
	/// panel branches are skipped.
	/// </summary>
	public GameObject target;                // 全局操作目标
	public GameObject source;                // 对象
	/// <summary>
	/// Page or slot index written into handle_sence fields; a value of 0 skips the whole shop-page
	/// block of handle_button_up.
	/// </summary>
	public int this_box;                     //本按钮所在的控件
	
	/// <summary>
	/// Upper bound for the add button, handed over as select_item_max_have when this item is
	/// selected.
	/// </summary>
	public int max_have;
	/// <summary>
	/// Fills select_item_id on selection and chooses gunTipsName for ids 1001 to 1006.
	/// </summary>
	public int this_id; //记录按钮对应的商品ID。
	
	/// <summary>
	/// Local position of the backmenu button captured in Start and restored by Update whenever
	/// load_sence_number is not 5.
	/// </summary>
	private Vector3 menuOrigionPos;
	private Vector3 nextOrigionPos;
	
	
	/// <summary>
	/// Cached from the root object in Start; Update reads it only while target is the win panel.
	/// </summary>
	private UpdateNUI updateNui;
	private player_state temp_state;
	
	

	// Use this for initialization
	void Start ()
	{
		// Cached before the null check, so the reference is set even on buttons without a target.
		updateNui = transform.root.GetComponent<UpdateNUI>();
		
		
		if (target == null)
		{
			return;
		}
		
		
		// Original positions are stored only for the two win-panel buttons that Update moves or
		// hides.
		if (target.name == "win")
		{
			if (gameObject.name == "backmenu")
			{
				menuOrigionPos = transform.localPosition;
			}
			else if (gameObject.name == "nextSingle")
			{
				nextOrigionPos = transform.localPosition;
			}
		}
		
			
	}
	
	void Update()
	{
		// Runs every frame on the win panel, so the layout follows UpdateNUI.load_sence_number as
		// it changes.
		if (target != null && target.name == "win")
		{
			
			// At load_sence_number 5 the next-level button is hidden and backmenu moves to a fixed
			// local position; any other value restores the position saved in Start and shows
			// nextSingle.
			if (updateNui.load_sence_number == 5)
			{
				switch (gameObject.name)
				{
						case "backmenu":
							transform.localPosition = new Vector3(-0.03056827f, -0.6250539f, 0);
							break;
						
						case "nextSingle":
							// Once this object is inactive, Unity stops calling its Update, so the
							// else branch below cannot re-show it from this same component.
							gameObject.SetActive(false);
							break;
						
				}
			}
			else
			{
				switch (gameObject.name)
				{
						case "backmenu":
							transform.localPosition = menuOrigionPos;
							break;
						
						
						case "nextSingle":
							gameObject.SetActive(true);
							break;
					
				}
			}
		
			
			
			
		}
		
		
	}
	
	#region 检测鼠标和触摸类活动
	
	/// <summary>
	/// Called from OnClick. It runs the branch for target.name first, then records the current
	/// screen in UpdateNUI, then checks shop, level-select and settings names; each section checks
	/// the name on its own.
	/// </summary>
	void handle_button_up()           //按键松开时调用的函数
	{
    
        // The tutorial step is read before any name check, so every release needs an object tagged
        // UI with a Camera child carrying NewPlayerTuorial. Step 6 unlocks all skill buttons
        // below, while steps 1 to 4 each unlock one.
        int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().TuorialId;    
        GameObject demo=GameObject.FindGameObjectWithTag ("Demo");
        GameObject player=GameObject.FindGameObjectWithTag ("Player");
        GameObject UI=GameObject.FindGameObjectWithTag("UI");
		//修改开始
		if (target != null)
		{
			if(target.name == "fight")
			{
                #region 记点功能
                if (gameObject.name == "pause")
                {
                    // Time.timeScale 0 freezes scaled time until backgame, an allowed reborn,
                    // backmenu or retry sets it back to 1.
                    Time.timeScale = 0;
                    demo.GetComponent<FPSDemoMain>().current_fight_sence=fight_sence.pause;
                    AnySDKControl.GetInstance().ShowAds();                  
                }
                if (gameObject.name == "backgame")
                {
                    print ("返回游戏");
                    Time.timeScale = 1;
                    demo.GetComponent<FPSDemoMain>().current_fight_sence=fight_sence.fight;
                    
                }
                #endregion
                
                if (gameObject.name=="reborn")      //如果按下复活按钮
                {
                    print ("复活");
                    // Respawn is allowed only when the first entry in the player's item_list has
                    // now_have above 0; otherwise the state goes straight to lost.
                    if(playerAIController.Instance.item_list[0].GetComponent<shop_item>().now_have>0)
                    {
						Time.timeScale = 1;                  //恢复时间流速
                    	demo.GetComponent<FPSDemoMain>().current_fight_sence=fight_sence.fight;
                        player.GetComponent<playerAIController>().current_state = player_state.fire;
                        player.GetComponent<playerAIController>().Respawn();
                    }
                    else
                    {
                        //money shortage
                        player.GetComponent<playerAIController>().current_state = player_state.lost;
                    }
					

                }

				
				
				
				
				if (gameObject.name=="giveup")      //如果按下放弃复活的按钮
				{
					print ("放弃复活");
					player.GetComponent<playerAIController>().current_state = player_state.lost;
						
				}
				
				
				
				if (gameObject.name=="backmenu")      //如果暂停时按下主菜单的按钮
				{
					print ("返回主菜单");
					Time.timeScale = 1;                  //恢复时间流速
					demo.GetComponent<FPSDemoMain>().current_sence=game_sence.main;
					player.GetComponent<playerAIController>().current_state = player_state.none; 
					
					Application.LoadLevelAsync("main");   
				}
				
				
				if (gameObject.name=="changeSkill")      //如果按下换技能的圆圈
				{
					// Each skill button first reports progress with DoTuorial(-1, n), where n is
					// one above the step that unlocked it (1→2, 4→5, 2→3, 3→4), then performs its
					// action.
					if(tuorialId == 1 || tuorialId == 6)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild(
                            "Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 2);
                    	player.GetComponent<playerAIController>().throw_shoulei();
                    }					
				}
				
				
				
				// Hiding is refused while the player is Invincible, on top of the tutorial gate.
				if (gameObject.name=="changeHide" && player.GetComponent<playerAIController>().Invincible == false)       //如果按下隐身的圆圈
				{
					if(tuorialId == 4 || tuorialId == 6)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild(
                            "Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 5);
                    	player.GetComponent<playerAIController>().hide();
                    }
				}
				
				
				
				
				if (gameObject.name=="changeBullet")      //如果按下换子弹的圆圈
				{
					if(tuorialId == 2 || tuorialId == 6)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild(
                            "Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 3);
                        // Reloading sets bullet_now to bullet_max in one step and plays the
                        // change_bullet clip.
                        player.GetComponent<playerAIController>().bullet_now=player.GetComponent<playerAIController>().bullet_max;
                        player.GetComponent<playerAIController>().play_voice(player.GetComponent<playerAIController>().change_bullet);
                    }
					
				}
				
				
				
				if (gameObject.name=="changeGun")      //如果按下换枪的圆圈
				{
					if(tuorialId == 3 || tuorialId == 6)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 4);
                        player.GetComponent<playerAIController>().handle_weapon();
                    }
					
							
				}
				
				
				if (gameObject.name=="retry")      //如果按下重玩的按钮
				{
					// Retry reloads the same level: CurrentGameId passes to UpdateNUI unchanged,
					// and InitSingleScene resets the load screen and copies that id into
					// load_sence_number.
					demo.GetComponent<FPSDemoMain>().current_sence=game_sence.load;
					GameData.NextScene = game_sence.load;
					transform.root.GetComponent<UpdateNUI>().currentGameId=GameData.CurrentGameId;//将当前关卡ID传给UpdateNUI
					Application.LoadLevelAsync("main");
					InitSingleScene();
				}
				
					
			}
			else if(target.name=="win")
			{
				
				switch(gameObject.name)
				{
					// At load_sence_number 5 the next scene is main and the id is left alone.
					// Below 5, CurrentGameId is incremented before loading and InitSingleScene
					// copies it back. For example, at level 3 with both values 3, the id becomes 4
					// and load_sence_number follows to 4.
					case "nextSingle":
						
						Time.timeScale = 1;                  //恢复时间流速
						demo.GetComponent<FPSDemoMain>().current_sence=game_sence.loading;
						if(updateNui.load_sence_number == 5)
							GameData.NextScene = game_sence.main;
						
						else
							GameData.NextScene = game_sence.load;
						player.GetComponent<playerAIController>().current_state = player_state.none;
						// enableLoadSence is cleared here and again inside InitSingleScene when
						// that runs.
						transform.root.GetComponent<UpdateNUI>().enableLoadSence = false;
						if (transform.root.GetComponent<UpdateNUI>().load_sence_number < 5)
						{
							GameData.CurrentGameId++;
							transform.root.GetComponent<UpdateNUI>().currentGameId = GameData.CurrentGameId;
						}
						
						Application.LoadLevelAsync("main");
						if (transform.root.GetComponent<UpdateNUI>().load_sence_number < 5)
						{
							InitSingleScene();
						}
						
						break;
				
						
						
						
					case "backmenu":
					
						print ("返回主菜单");
						Time.timeScale = 1;                  //恢复时间流速
						GameData.NextScene=game_sence.main; 
	                 
	                    // This test uses GameData.CurrentGameId rather than load_sence_number.
	                    // Below 5 the loading screen is shown and the id is incremented after the
	                    // load starts; from 5 on, the main scene is set and UpdateNUI.end_movie is
	                    // called instead of loading.
	                    if(GameData.CurrentGameId<5){
	                       demo.GetComponent<FPSDemoMain>().current_sence=game_sence.loading;
	                       player.GetComponent<playerAIController>().current_state = player_state.none; 
	                       Application.LoadLevelAsync("main");    
	                       GameData.CurrentGameId++;
	                    }
	                    else
	                    {
	                       demo.GetComponent<FPSDemoMain>().current_sence=game_sence.main;
	                       transform.root.GetComponent<UpdateNUI>().end_movie();
	                     }
	                      
	                    break;
				}
				
				
				
				
			}
			else if(target.name=="lost")
			{
				
				switch(gameObject.name)
				{
					
					case "backmenu":
					
						Time.timeScale = 1;                  //恢复时间流速
						demo.GetComponent<FPSDemoMain>().current_sence=game_sence.loading;
						// Leaving a lost level sets the single scene as next, rather than main.
						GameData.NextScene=game_sence.single; 
						player.GetComponent<playerAIController>().current_state = player_state.none; 
						
						Application.LoadLevelAsync("main");
						break;
				
				
				}
			}
			
			//修改结束
			
			
			
		}
		
		
        #region 跟踪本按钮目前的位置
			
			//将本界面记入root
			transform.root.GetComponent<UpdateNUI>().current_sence=this_sence;
			// Both writes run on every release whatever the target, so UpdateNUI holds the screen
			// of the last clicked button.
			transform.root.GetComponent<UpdateNUI>().current_fight_sence=fight_sence;
			//将按钮所在页也记入root中
                if (gameObject.name == "item")
                {
					// For item buttons the page index this_box is stored as item_chick_number on
					// the target's handle_sence.
					target.GetComponent<handle_sence>().item_chick_number = this_box;
					
				}
        #endregion
	
		
		#region 商店的按钮
			if (gameObject.name=="backlist")      //如果按下返回的指令
			{
				// backlist returns to the page held in this_box, while backbuy below resets the
				// page to 0.
				target.GetComponent<handle_sence>().item_sence_number=this_box;
				
			}

			if (gameObject.name=="backbuy")      //如果按下返回到购买界面的指令
			{
				target.GetComponent<handle_sence>().item_sence_number=0;
				
			}

			if (gameObject.name=="map")      //如果按下“选择关卡”的指令
			{
				// Choosing a level only records its id; the start button later copies
				// GameData.CurrentGameId into load_sence_number.
				GameData.CurrentGameId = check_map_number;
				transform.root.GetComponent<UpdateNUI>().currentGameId = check_map_number;//将选择的关卡ID传给UpdateNUI
			}
			
			if (gameObject.name=="start")      //如果按下“开始游戏”的指令
			{
				print ("==============start====================");
				// FPSDemoMain is restarted only when a Demo-tagged object exists; the load-screen
				// reset below runs either way and needs the target's handle_sence.
				if(demo != null)
				{
					print ("==============start====================");
				demo.GetComponent<FPSDemoMain>().restart_game();
					demo.GetComponent<FPSDemoMain>().current_sence=game_sence.load;
				}
				transform.root.GetComponent<UpdateNUI>().enableLoadSence = false;
				target.GetComponent<handle_sence>().tempTime = 0;
				target.GetComponent<handle_sence>().showLight.SetActive(false);
				
				
				// Copying the id chosen by a map button tells the load screen which level to load.
				transform.root.GetComponent<UpdateNUI>().load_sence_number = GameData.CurrentGameId;
				
			}
			
			
			if (gameObject.name=="startVs")      //如果按下“开始对战”的指令
			{
				if(demo != null)
					demo.GetComponent<FPSDemoMain>().current_sence=game_sence.fightVs;
				
			}
			#endregion	
			
			#region 设置套页换界面的按钮
				// Every branch in this block uses this_box as a page or slot index, so buttons
				// with this_box 0 never reach it.
				if (this_box != 0)
				{
					if(gameObject.tag == "buy")
					{
						// The buy id is the text between the first and second 'e' in the name,
						// parsed as an int, so a name such as "buye4" gives 4. A name with no 'e'
						// throws an index error, and a non-numeric piece throws a format error.
						int buy_id = int.Parse(gameObject.name.Split('e')[1]);
						BuyCtrl buyCtrl = transform.parent.GetComponent<BuyCtrl>();
						// This check is separate from the if/else chain below, so a buy-tagged
						// button whose name matches none of item_show, add, rec or buy also
						// reaches the final else and sets item_kind.
						buyCtrl.Buy(buy_id);
					}
					
					
					//如果按下了货架上的物品
					if (gameObject.name=="item_show")      //如果按下了货架上的物品 名字与脚本对应
					{
				
				
						// Selecting a shelf item copies its display data from child objects (name,
						// intro, cost_coin, cost_diamond, icon, skill) into handle_sence; the cost
						// labels must hold plain integers for Convert.ToInt32.
						handle_sence target_script=target.GetComponent<handle_sence>();
						target_script.item_sence_number=this_box;
						// select_item_number is the purchase quantity used by add, rec and buy,
						// and it starts from this_box here.
						target.GetComponent<handle_sence>().select_item_number=this_box;
						target.GetComponent<handle_sence>().select_item_name=gameObject.transform.FindChild("name").GetComponent<UILabel>().text;
						target.GetComponent<handle_sence>().select_item_intro=gameObject.transform.FindChild("intro").GetComponent<UILabel>().text;
						target.GetComponent<handle_sence>().select_item_cost_coin=System.Convert.ToInt32(gameObject.transform.FindChild("cost_coin").GetComponent<UILabel>().text);
						target.GetComponent<handle_sence>().select_item_cost_diamond=System.Convert.ToInt32(gameObject.transform.FindChild("cost_diamond").GetComponent<UILabel>().text);
						
						target.GetComponent<handle_sence>().select_item_id=this_id;
						target.GetComponent<handle_sence>().select_item_max_have=max_have;
						
						// Only ids 1001 to 1006 set gunTipsName; other items leave the previous
						// value in place.
						switch(this_id)
						{
						case 1001:
							target_script.gunTipsName = "guangnengqiang";
							break;
						
						case 1002:
							target_script.gunTipsName = "tujibuqiang";
							break;
						
						case 1003:
							target_script.gunTipsName = "dianzimaichong";
							break;
						
						case 1004:
							target_script.gunTipsName = "jiguangqiang";
							break;
						
						case 1005:
							target_script.gunTipsName = "fengbaomaichong";
							break;
						
						case 1006:
							target_script.gunTipsName = "sanguanlizi";
							break;
						}
						
						
						
						target.GetComponent<handle_sence>().select_item_icon=(Texture2D)gameObject.transform.FindChild("icon").GetComponent<UITexture>().mainTexture;
						target.GetComponent<handle_sence>().select_item_skill_icon=(Texture2D)gameObject.transform.FindChild("skill").GetComponent<UITexture>().mainTexture;


					}
					
					
					else if (gameObject.name=="add")      //如果按下了增加商品的按钮
					{
						// add and rec step the quantity by one and keep it between 1 and
						// select_item_max_have.
						if(target.GetComponent<handle_sence>().select_item_number<target.GetComponent<handle_sence>().select_item_max_have)
						{
							target.GetComponent<handle_sence>().select_item_number++;
						}
						
					}
					
					
					else if (gameObject.name=="rec")      //如果按下了减少商品的按钮
					{
						if(target.GetComponent<handle_sence>().select_item_number>1)
						{
							target.GetComponent<handle_sence>().select_item_number--;
						}
						
					}
					
					
					else if (gameObject.name=="buy")      //如果按下了购买的按钮
					{
						// Each total is quantity times unit price. For example, 3 units at 200
						// coin and 5 diamond cost 600 coin and 15 diamond, and both balances must
						// cover their totals.
						int cost_coin=target.GetComponent<handle_sence>().select_item_number*target.GetComponent<handle_sence>().select_item_cost_coin;  //商品的总价
						int cost_diamond=target.GetComponent<handle_sence>().select_item_number*target.GetComponent<handle_sence>().select_item_cost_diamond;  //商品的总价
						
						if(transform.root.GetComponent<SaveLoad>().coin_number>=cost_coin && transform.root.GetComponent<SaveLoad>().diamond_number>=cost_diamond)         //如果玩家的钱足够
						{
							// Both currencies are deducted before any items are credited.
							transform.root.GetComponent<SaveLoad>().coin_number=transform.root.GetComponent<SaveLoad>().coin_number-cost_coin;      //那么从玩家的钱里面减掉相应的价格
							transform.root.GetComponent<SaveLoad>().diamond_number=transform.root.GetComponent<SaveLoad>().diamond_number-cost_diamond;      //那么从玩家的钱里面减掉相应的价格
							
							// Every owned slot whose id matches the selection is credited; bundles
							// 2001 to 2006 also add fixed multiples to other slots by array index.
							for(int i=0;i<transform.root.GetComponent<SaveLoad>().have_shop_item.Length;i++)
							{
								if(transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().id==target.GetComponent<handle_sence>().select_item_id)
								{
									
									//如果是组合枪
									#region 组合枪
									if(target.GetComponent<handle_sence>().select_item_id == 2001)
									{
										// For 2001 with quantity 2: the matching slot gets +2,
										// slot 6 +6, slot 7 +2 and slot 8 +20.
										transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+=
											target.GetComponent<handle_sence>().select_item_number;	//默认的枪也+1
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[6].GetComponent<shop_item>().now_have+=
											target.GetComponent<handle_sence>().select_item_number*3;	//冰弹+3
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+=
											target.GetComponent<handle_sence>().select_item_number;
										
										
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have+=
											target.GetComponent<handle_sence>().select_item_number*10;
									}
									else if(target.GetComponent<handle_sence>().select_item_id == 2002)
									{
											// 2002 and 2003 differ only in their second slot (2 or
											// 3); both also add the quantity once to slots 7 and
											// 11.
											transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[2].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
									}
									else if(target.GetComponent<handle_sence>().select_item_id == 2003)
									{
											transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[3].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
											transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
									}
									else if(target.GetComponent<handle_sence>().select_item_id == 2004)
									{
										// 2004 adds the quantity to slots 4 and 7 and five times
										// it to slot 9.
										transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[4].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[9].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*5;
									}
									else if(target.GetComponent<handle_sence>().select_item_id == 2005)
									{
										// 2005 adds the quantity to slot 5, three times it to slot
										// 7 and five times it to slot 10.
										transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[5].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*3;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[10].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*5;
									}
									else if(target.GetComponent<handle_sence>().select_item_id == 2006)
									{
										// For 2006 with quantity 1: the matching slot gets +1,
										// slot 8 +10, slot 7 +3 and slot 11 +5.
										transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*10;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*3;
										
										transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have+= target.GetComponent<handle_sence>().select_item_number*5;
									}
									#endregion
									else
									{
										transform.root.GetComponent<SaveLoad>().have_shop_item[i].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number; //已经拥有的数量增加指定的值
									}
									
								}
								
							}
							
							#region 钻石道具所得
								// These items are checked after the loop and add on top of the
								// ordinary credit. 1013 gives 1000 coins per unit, so buying 2
								// adds 2000 coins after the price is deducted; the others add 3, 5
								// or 10 times the quantity to fixed slots.
								if (target.GetComponent<handle_sence>().select_item_id == 1013)
								{
									transform.root.GetComponent<SaveLoad>().coin_number+=1000*target.GetComponent<handle_sence>().select_item_number;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1308)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*3;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1508)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[7].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*5;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1509)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*5;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1109)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[8].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*10;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1512)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*5;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1112)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[11].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*10;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1307)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[6].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*3;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1107)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[6].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*10;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1510)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[9].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*5;
								}
								else if(target.GetComponent<handle_sence>().select_item_id == 1511)
								{
									transform.root.GetComponent<SaveLoad>().have_shop_item[10].GetComponent<shop_item>().now_have+=target.GetComponent<handle_sence>().select_item_number*10;
								}
							#endregion
							// The pack is saved only after a purchase that both balances cover,
							// and handle_sence then switches to page 3. A shortfall shows
							// BuyCtrl's fail tile and label and switches to page 2 without saving.
							transform.root.GetComponent<SaveLoad>().Save_pack();
							target.GetComponent<handle_sence>().item_sence_number=3;
							
						}
						else
						{
							BuyCtrl.Instance.buyFailTile.SetActive(true);
							BuyCtrl.Instance.buyFailLabel.SetActive(true);
							target.GetComponent<handle_sence>().item_sence_number=2;
							print ("钱不够");
							
						}
						
						
						
					}
					
					else  // 武器按钮
					{
						// Any other button on a page with a nonzero this_box counts as a weapon
						// tab and stores this_box as item_kind.
						target.GetComponent<handle_sence>().item_kind=this_box; //点击武器按钮返回武器ID
					}
		
				}
		#endregion
		
		
		#region 设置页面的按钮
			if (gameObject.name=="addSound")      //增加声音的按钮
			{
				// Sound and music volumes step by one within 0 to 10; each change updates its
				// label, then calls the matching AddRec method.
				if(SoundSet.Instance.soundVolume<10)
				{
					SoundSet.Instance.soundVolume++;
					SoundSet.Instance.soundVolumeLabel.text = SoundSet.Instance.soundVolume.ToString();
					SoundSet.Instance.AddRecSoundVolume();
				}
			}
			
			if (gameObject.name=="recSound")      //减小声音的按钮
			{
				if(SoundSet.Instance.soundVolume>0)
				{
					SoundSet.Instance.soundVolume--;
					SoundSet.Instance.soundVolumeLabel.text = SoundSet.Instance.soundVolume.ToString();
					SoundSet.Instance.AddRecSoundVolume();
				}
			}
			
			
			if (gameObject.name=="addMusic")      //增加音乐的按钮
			{
                if(SoundSet.Instance.musicVolume<10)
                {
					SoundSet.Instance.musicVolume++;
					SoundSet.Instance.musicVolumeLabel.text = SoundSet.Instance.musicVolume.ToString();
					SoundSet.Instance.AddRecMusicVolume();
				}
			}
			
			if (gameObject.name=="recMusic")      //减少音乐的按钮
			{
				if(SoundSet.Instance.musicVolume>0)
				{
					SoundSet.Instance.musicVolume--;
					SoundSet.Instance.musicVolumeLabel.text = SoundSet.Instance.musicVolume.ToString();
					SoundSet.Instance.AddRecMusicVolume();
				}
			}
		
		#endregion
		
	}
	
	void handle_down()             //按键在按下时调用的函数
	{
		
		// Only the Demo object is looked up on press; the tutorial lookup happens inside the
		// attack branch.
		GameObject demo=GameObject.FindGameObjectWithTag ("Demo");
		
		
		
		//修改开始
		if (target!=null)
		{
			if(target.name == "fight")
			{
			 //如果按下了攻击按键
				if (gameObject.name=="changeFight")      //如果按下了攻击按键
				{
                    int tuorialId = GameObject.FindGameObjectWithTag("UI").transform.FindChild(
                        "Camera").GetComponent<NewPlayerTuorial>().TuorialId;
                    // Attack presses work only at tutorial step 0 or 6; in either case the reward
                    // is closed and step 1 is reported before TryStart begins the attack.
                    if(tuorialId == 0 || tuorialId == 6)
                    {
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().CloseReward();
                        GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<NewPlayerTuorial>().DoTuorial(-1, 1);
                        demo.GetComponent<FPSDemoMain>().m_Demo.PlayerEventHandler.Attack.TryStart(true);
                    }					
				}
			}
			
		
		}
		//修改结束
	}
	


    void handle_Release()             //按键在松开时调用的函数
    {
        GameObject demo = GameObject.FindGameObjectWithTag("Demo");
        
		//修改开始
		if (target!=null)
		{
			if(target.name == "fight")
			{
				
				if (gameObject.name=="changeFight")      //如果松开了攻击按键
				{
					// Stopping has no tutorial gate, so a release calls TryStop even when the
					// matching press was ignored.
					demo.GetComponent<FPSDemoMain>().m_Demo.PlayerEventHandler.Attack.TryStop(true);
				}
					
			
			}
			
			
			
		}
		//修改结束
    }
	#endregion
	
	
	
	
	/// <summary>
	/// Prepares the load screen for the level in GameData.CurrentGameId. It clears enableLoadSence,
	/// resets each handle_sence named load, restores normal time and copies the id into
	/// load_sence_number. Callers set or increment CurrentGameId before calling it.
	/// </summary>
	private void InitSingleScene()
	{
		transform.root.GetComponent<UpdateNUI>().enableLoadSence = false;
		// FindObjectsOfType returns only active objects, so a load panel inactive at this moment
		// is not reset.
		handle_sence[] showObjs = FindObjectsOfType<handle_sence>();
		foreach (var handle in showObjs)
		{
			if (handle.name == "load")
			{
				handle.tempTime = 0;
				handle.showLight.SetActive(false);
			}
		}

		Time.timeScale = 1;
		transform.root.GetComponent<UpdateNUI>().load_sence_number = GameData.CurrentGameId;
	}
	
    /// <summary>
    /// A completed tap runs the button's action in handle_button_up, then handle_Release. Because
    /// OnPress(false) also calls handle_Release, one tap can reach TryStop twice.
    /// </summary>
    void OnClick()  //支持手机松开屏幕时激活
    {
        handle_button_up();   //处理按键松开的事情
        handle_Release();     //处理松开按键时的事情
    }
    /// <summary>
    /// A press runs handle_down and a release runs handle_Release, also when the finger slid off.
    /// </summary>
    void OnPress(bool isPressed) //支持手机按下时激活
    {
        if (isPressed) handle_down();
        else handle_Release();
    }
	
	
	
}
