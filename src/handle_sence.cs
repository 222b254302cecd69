/*
 * Drives several menu screens from one behaviour, choosing what to do each frame from the
 * GameObject's name: "shop" redraws the store, "load" runs a timed loading screen, "single"
 * redraws the level-select buttons, and "fight" does nothing. Start resets the shop tab and
 * sub-screen, then load_data copies the current game id and the unlocked-level list through
 * components on the root transform. Shop state sits in public fields such as item_chick_number,
 * item_sence_number and the select_item_* values, which are re-read every frame, so changing them
 * changes what is drawn on the next frame. The loading path counts tempTime up to loadTime, then
 * starts an asynchronous level load in a coroutine that clears the static level_name when it
 * finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

public class handle_sence : MonoBehaviour
{
    /// <summary>
    /// One entry per shop tab; load_pack reads the check_list item_list of the entry at
    /// item_chick_number, so that index must stay inside this array.
    /// </summary>
    public GameObject[] Chick_list;
	/// <summary>
	/// Indexed in parallel with have_level_list, so it needs at least as many entries as that list
	/// has.
	/// </summary>
	public GameObject[] show_level_btn;
	public int item_chick_number;
	public GameObject item_show;
	public Transform item_parent;

	private GameObject[] show_item;
	private int diamond_number;
	private int coin_number;
	public GameObject diamond_label;
	public GameObject coin_label;
	public GameObject diamond_label_s;
	public GameObject coin_label_s;
	public GameObject buy_sence;
	public GameObject tip_sence;
	public GameObject charge_sence;
  	public GameObject succeed_sence;
	/// <summary>
	/// Read every frame by load_level; any value above -1 makes it load level_list at that index.
	/// </summary>
	public int item_kind=-1;
	public int select_item=0;
	public GameObject tip_number;
	public GameObject tip_info;
	public int select_item_id;
	public int select_item_cost_coin;
	public int select_item_cost_diamond;
	public int select_item_max_have;
	/// <summary>
	/// Selects the shop sub-screen: 0 buy, 1 purchase tip, 2 charge, 3 purchase succeeded; any
	/// other value leaves the four panels as they were.
	/// </summary>
	public int item_sence_number;
	
	/// <summary>
	/// Per-level state, where 0 is locked and 1 or 2 is unlocked with a different sprite suffix; it
	/// is replaced by the SaveLoad array in load_data and load_single, so the size 5 only matters
	/// before then.
	/// </summary>
	public int[] have_level_list=new int[5];
	
	public string select_item_name=string.Empty;
	public string select_item_intro=string.Empty;
	public string gunTipsName=string.Empty;
	public int select_item_number=1;
	public Texture2D select_item_icon;
	public Texture2D select_item_skill_icon;
	public GameObject[] item_chick_list;
	public float loadTime=19;
  
	private AsyncOperation async ;
	public  string[] level_list;
	private int select_sence = -1;
	/// <summary>
	/// Static, so it is shared by every instance and kept across scene loads; while it is non-empty
	/// a load is pending and load_sence will not start another.
	/// </summary>
	public static string level_name ;
	
	private float progress;
	public float tempTime;
    public GameObject showLight;
    public GameObject bloodSlider;
	/// <summary>
	/// Makes the story sound play once per loading cycle; it is reset when the level load starts.
	/// </summary>
	private bool isPlayAudio=false;
	// Use this for initialization
	void Start () {
		// Only "shop" resets the tab and sub-screen to 0; other names keep the inspector values.
		switch(gameObject.name)
		{
		case "shop":
			item_chick_number=0;
			item_sence_number=0;
			break;
		case "load":
			break;

		}

		load_data();	
	}
	public void load_data(){
		transform.root.GetComponent<UpdateNUI>().currentGameId=GameData.CurrentGameId;
		have_level_list=transform.root.GetComponent<SaveLoad>().have_level_list;
	}

	// handle the user interface
	void  Update (){
		// The name must match exactly; "fight" and any unmatched name do nothing each frame.
		switch (gameObject.name) {
		case "shop":
				load_pack();
				break;
			case "load":
                load_sence();
				break;
			case "single":
				load_single();
				break;
		case "fight":
			
			break;
		}

	}


	/// <summary>
	/// Re-reads SaveLoad every frame, so unlocks and balance changes show without any refresh call.
	/// </summary>
	void load_single(){
		have_level_list=transform.root.GetComponent<SaveLoad>().have_level_list;
		diamond_number=transform.root .GetComponent<SaveLoad>().diamond_number;
		coin_number=transform.root .GetComponent<SaveLoad>().coin_number;
		if (diamond_label_s!=null&&coin_label_s!=null) {
			diamond_label_s.GetComponent<UILabel>().text=diamond_number.ToString();
			coin_label_s.GetComponent<UILabel>().text=coin_number.ToString();
		}
		// Example: have_level_list {2,1,0,...} with CurrentGameId 2 gives button 1
		// "misson-button-no1-2" with back "select1", button 2 "misson-button-no2-1" with back
		// "select2", and button 3 the lock sprite with its click collider disabled.
		for (int i=0; i<have_level_list.Length; i++) {
			switch (have_level_list[i])
			{   
			case 0:
				show_level_btn[i].transform.FindChild("level_number").gameObject.GetComponent<UISprite>().spriteName="misson-icon-lock";
				// The collider sits on the button's parent; disabling it makes the locked level
				// unclickable.
				show_level_btn[i].transform.parent.GetComponent<BoxCollider>().enabled=false;
				break;
			case 1:
				show_level_btn[i].transform.parent.GetComponent<BoxCollider>().enabled=true;
				show_level_btn[i].transform.FindChild("level_number").gameObject.GetComponent<UISprite>().spriteName="misson-button-no"+(i+1)+"-1";
				break;
			case 2:
				show_level_btn[i].transform.parent.GetComponent<BoxCollider>().enabled=true;
				show_level_btn[i].transform.FindChild("level_number").gameObject.GetComponent<UISprite>().spriteName="misson-button-no"+(i+1)+"-2";
				break;
			}
			// Locked levels keep whatever back sprite they already had.
			if(have_level_list[i]!=0){
				// Level ids are 1-based while list indices are 0-based.
				if((i+1)==GameData.CurrentGameId)
                    show_level_btn[i].transform.FindChild("level_back").gameObject.GetComponent<UISlicedSprite>().spriteName="misson-button-select2";
				else
                    show_level_btn[i].transform.FindChild("level_back").gameObject.GetComponent<UISlicedSprite>().spriteName="misson-button-select1";
			}
		}
	}
	void load_pack(){
		diamond_number=transform.root .GetComponent<SaveLoad>().diamond_number;
		coin_number=transform.root .GetComponent<SaveLoad>().coin_number;

		// set up the value(diamond and coin)
		if (diamond_label!=null&&coin_label!=null) {
			diamond_label.GetComponent<UILabel>().text=diamond_number.ToString();
			coin_label.GetComponent<UILabel>().text=coin_number.ToString();
		}
		
		// The sub-screen switch runs only when all four panels are assigned; the item slots below
		// are still filled either way.
		if (buy_sence != null && tip_sence != null && charge_sence != null && succeed_sence != null) {
	
			switch (item_sence_number)
			{// item_sence_number 界面切换
			case 0:
				// 商店购买界面 item_sence_number=0
				buy_sence.SetActive(true);
				tip_sence.SetActive(false);
				charge_sence.SetActive(false);
				succeed_sence.SetActive(false);
				// active check
				for (int i=0; i<item_chick_list.Length; i++) {
					// The selected tab gets the "tab2" sprite and every other tab gets "tab1".
					if(i==item_chick_number)
					{
						item_chick_list[i].transform.FindChild("Animation/checkShow").gameObject.GetComponent<UISprite>().spriteName="shop-button-tab2";
					}
					else
					{
						item_chick_list[i].transform.FindChild("Animation/checkShow").gameObject.GetComponent<UISprite>().spriteName="shop-button-tab1";
					}
				}
				
				break;
			case 1:
				// 购买提示
				buy_sence.SetActive(false);
				tip_sence.SetActive(true);
				charge_sence.SetActive(false);
				succeed_sence.SetActive(false);
				// select item change (设置购买信息)
				if (tip_number != null && tip_info != null) {
					GameObject tipsGo=tip_info.transform.FindChild("tips").gameObject;
					GameObject costGo=tip_info.transform.FindChild("cost").gameObject;

					
					// Ids 1001 to 1006 show a tip texture loaded from Resources under
					// Textures/NewGunTips by gunTipsName, hide the quantity panel and move the
					// cost block; other ids show the quantity instead.
					if(select_item_id>=1001&&select_item_id<=1006){
						tipsGo.SetActive(true);
						tip_number.SetActive(false);
						costGo.transform.localPosition=new Vector3(20.4f,-0.23487f,-1.431349f);
						Texture2D tipMaxTex=Resources.Load("Textures/NewGunTips/"+gunTipsName) as Texture2D;
						tipsGo.GetComponent<UITexture>().mainTexture=tipMaxTex;
					}
					else{
						// 设置数量
					tip_number.SetActive(true);
					costGo.transform.localPosition=new Vector3(19.3f,-0.23487f,-1.431349f);
					tipsGo.SetActive(false);
					}
					GameObject countGo=tip_number.transform.FindChild("count").gameObject;
					
					countGo.GetComponent<UILabel>().text=select_item_number.ToString();
					// 设置消耗
					tip_info.transform.FindChild("cost/cost_coin").gameObject.GetComponent<UILabel>().text=(select_item_number*select_item_cost_coin).ToString();
					tip_info.transform.FindChild("cost/cost_diamond").gameObject.GetComponent<UILabel>().text=(select_item_number*select_item_cost_diamond).ToString();
					// 信息
					tip_info.transform.FindChild("name").gameObject.GetComponent<UILabel>().text=select_item_name;
					tip_info.transform.FindChild("intro").gameObject.GetComponent<UILabel>().text=select_item_intro;
					tip_info.transform.FindChild("icon").gameObject.GetComponent<UITexture>().mainTexture=select_item_icon;
				}
				break;
			
			case 2:
				// 充值界面
				buy_sence.SetActive(false);
				tip_sence.SetActive(false);
				charge_sence.SetActive(true);
				succeed_sence.SetActive(false);
				break;
			case 3:
				// 购买成功界面
				buy_sence.SetActive(false);
				tip_sence.SetActive(false);
				charge_sence.SetActive(false);
				succeed_sence.SetActive(true);
				break;
			}	
		}

		// set up the items
		show_item=Chick_list[item_chick_number].GetComponent<check_list>().item_list;
		// Each child of item_parent is a reusable slot: the first show_item.Length slots are
		// filled, the rest are hidden, and items beyond the slot count are not shown.
		for (int i=0; i<item_parent.childCount; i++) {
			if(i<show_item.Length){
				Transform cur_parent=item_parent.GetChild(i);
				cur_parent.gameObject.SetActive(true);
				cur_parent.GetComponent<handle_button>().this_id=show_item[i].GetComponent<shop_item>().id;
				// name
				GameObject cur_obj=cur_parent.FindChild("name").gameObject;
				cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().item_name;

				// cost
				if(show_item[i].GetComponent<shop_item>().now_have>=show_item[i].GetComponent<shop_item>().max_have)
				{
					cur_parent.GetComponent<handle_button>().this_box=0;
					cur_obj=cur_parent.FindChild("cost_coin").gameObject;
					cur_obj.GetComponent<UILabel>().text="";
					
					cur_obj=cur_parent.FindChild("cost_diamond").gameObject;
					cur_obj.GetComponent<UILabel>().text="";
					
					cur_obj=cur_parent.FindChild("yet").gameObject;
					cur_obj.GetComponent<UILabel>().text="Owned";

				}
				else{
					cur_parent.GetComponent<handle_button>().this_box=1;
                        // 设置最大携带数量
					cur_parent.GetComponent<handle_button>().max_have=show_item[i].GetComponent<shop_item>().max_have;
					
					cur_obj=cur_parent.FindChild("cost_coin").gameObject;
					cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().cost_coin_number.ToString();
					
					cur_obj=cur_parent.FindChild("cost_diamond").gameObject;
					cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().cost_diamond_number.ToString();
					cur_obj=cur_parent.FindChild("yet").gameObject;
					cur_obj.GetComponent<UILabel>().text=string.Empty;
				}
				// demage
				cur_obj=cur_parent.FindChild("demage").gameObject;
				cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().base_attack.ToString();
				// 判断如果是   0  就不显示
				//compare
				
				if(cur_obj.GetComponent<UILabel>().text=="0")
				{
					cur_obj.GetComponent<UILabel>().text=string.Empty;
				}else
				{
					cur_obj.GetComponent<UILabel>().text="Power:"+show_item[i].GetComponent<shop_item>().base_attack.ToString();
					
				}
				// icon
				cur_obj=cur_parent.FindChild("icon").gameObject;
				// With a null icon the slot keeps its previous texture, which may come from
				// another tab, because slots are reused.
				if(show_item[i].GetComponent<shop_item>().item_icon!=null)
				{
					cur_obj.GetComponent<UITexture>().mainTexture=show_item[i].GetComponent<shop_item>().item_icon;
				}
				// tips
				cur_obj=cur_parent.FindChild("intro").gameObject;
				cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().item_intro;
				// have
				cur_obj=cur_parent.FindChild("have").gameObject;
				cur_obj.GetComponent<UILabel>().text=show_item[i].GetComponent<shop_item>().now_have.ToString();
				//更改配件
				if(item_chick_number==1)
				{
					//目镜
					if(i==2||i==3)
					{
						cur_obj.GetComponent<UILabel>().text=show_item[1].GetComponent<shop_item>().now_have.ToString();
					}
					if(i==5||i==6)
					{
						cur_obj.GetComponent<UILabel>().text=show_item[4].GetComponent<shop_item>().now_have.ToString();
					}
					if(i==8||i==9)
					{
						cur_obj.GetComponent<UILabel>().text=show_item[7].GetComponent<shop_item>().now_have.ToString();
					}
				}
				// In tab 2, slots 1–2, 4 and 6 show the counts of items 0, 3 and 5 in the same
				// way.
				if(item_chick_number==2)
				{
					//目镜
					if(i==1||i==2)
					{
						cur_obj.GetComponent<UILabel>().text=show_item[0].GetComponent<shop_item>().now_have.ToString();
					}
					else if (i==4)
						cur_obj.GetComponent<UILabel>().text=show_item[3].GetComponent<shop_item>().now_have.ToString();
					else if (i==6)
						cur_obj.GetComponent<UILabel>().text=show_item[5].GetComponent<shop_item>().now_have.ToString();
				}
				//skill
				if(show_item[i].GetComponent<shop_item>().skill_item!=null)
				{
					cur_obj=cur_parent.FindChild("skill").gameObject;
					cur_obj.GetComponent<UITexture>().mainTexture=show_item[i].GetComponent<shop_item>().skill_item.GetComponent<shop_item>().item_icon;
					cur_obj.SetActive(true);
				}else
				{
					cur_obj=cur_parent.FindChild("skill").gameObject;
					cur_obj.SetActive(false);
				}

			}else
			{
				// active false 
				item_parent.GetChild(i).gameObject.SetActive(false);
				
			}
		}
	}

	/// <summary>
	/// The slider shows tempTime/loadTime, e.g. 9.5 of 19 seconds gives 0.5; the story sound index
	/// is load_sence_number + 25 and plays on the first counting frame.
	/// </summary>
	void load_sence(){
        if (tempTime < loadTime) {
            tempTime+= Time.deltaTime;
            
            bloodSlider.GetComponent<UISlider>().sliderValue=tempTime/loadTime;

			if(!isPlayAudio){
				isPlayAudio=true;
                transform.root.GetComponent<UpdateNUI>().PlayStorySound((transform.root.GetComponent<UpdateNUI>().load_sence_number+25));
			}
        }
        else
        {	
			// After the timer runs out, a load starts only when none is pending; a CurrentGameId
			// of 0 or less starts nothing, and this branch is retried every frame.
			if(string.IsNullOrEmpty(level_name))
			{
				UpdateNUI.GetInstance().enableLoadSence=true;
				select_sence=GameData.CurrentGameId-1;
				if(select_sence>-1){
					level_name=GameData.GetInstance().GetLevelName();
					StartCoroutine(loadScene());
					isPlayAudio=false;
				}
			}
			
            // Shown on every frame after the timer has finished, including while the load runs.
            if (showLight != null)
                showLight.SetActive(true);
        }
	}
	
	/// <summary>
	/// Waits for the async load, then clears level_name and tempTime so a later loading cycle can
	/// count and load again.
	/// </summary>
	IEnumerator loadScene(){
        async = Application.LoadLevelAsync(level_name);
        yield return async;
        level_name = string.Empty;
        tempTime = 0f;
	}
	
	/// <summary>
	/// Flushes PlayerPrefs to disk.
	/// </summary>
	private void SaveData(){
		
		PlayerPrefs.Save();
	}

}
