/*
 * Stores the player's diamonds, coins, per-item counts and story unlock list in PlayerPrefs, and
 * shares them through a found-or-cached singleton. Start either seeds a first-play state or loads
 * the saved one. The seeded currency is debug-sized when SDKController reports a positive debug
 * value. After that Save_pack runs every 15 seconds, when focus is lost and on quit. Item counts
 * live on the shop_item components of have_shop_item; they are copied into have_item_list before
 * saving and back onto the components when loading. Int arrays are stored as '|'-joined strings,
 * and pickup tips are tracked by one key for each pickup index.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Gameplay Persistance
/// </summary>
public class SaveLoad : MonoBehaviour {	

    /// <summary>
    /// 钻石
    /// </summary>
	public int diamond_number = 0;
    /// <summary>
    /// 金币
    /// </summary>
	public int coin_number = 0;
    /// <summary>
    /// 背包里武器id
    /// </summary>
    public int item_id;
    /// <summary>
    /// 情节id
    /// </summary>
	public int item_number;
    /// <summary>
    /// 背包
    /// </summary>
	public int[] have_item_list;
    /// <summary>
    /// 当前背包引用
    /// </summary>
	public GameObject[] have_shop_item;
    /// <summary>
    /// 情节列表
    /// </summary>
	public int[] have_level_list;

    //重生包
    private int rebornPack;

    private static  SaveLoad _instance;
    /// <summary>
    /// PlayerPrefs keys under which SetIntArray stores the item counts and the story list.
    /// </summary>
    private string item_list = "item";
    private string level_list = "level";
    private string pick_list = "pick";
    /// <summary>
    /// Key that keeps GameData.CurrentGameId across sessions.
    /// </summary>
    private string level_number_key="check_level_number";
    public static SaveLoad GetInstance()
    {
        if( _instance== null )
        {
            _instance=FindObjectOfType<SaveLoad>();
        }
        return _instance;
    }
    void Start()
    {
        _instance = gameObject.GetComponent<SaveLoad>();
        // firstPlay is written only at the end of this branch, so seeding runs once for each save.
        if(!PlayerPrefs.HasKey("firstPlay") )
        {
            int debugValue=SDKController.GetInstance().GetDebugValue();
            int mDiamond=0;
            int mCoin=0;
            // With a positive debug value, e.g. 100000 in the editor, both currencies take that
            // value and all five story entries start unlocked; otherwise the player gets 0
            // diamonds and 1000 coins.
            if(debugValue>0)
            {
                mDiamond = debugValue;
                mCoin = debugValue;
                have_level_list=new int[]{1,1,1,1,1};
            }
            else
            {
                mDiamond = 0;
                mCoin = 1000;
            }
            diamond_number = mDiamond;
            coin_number = mCoin;
            // Story entry 0 is unlocked either way, so on the non-debug path have_level_list must
            // already hold at least one element.
            have_level_list[0]=1;
            // Item 0 starts owned and all others are cleared, then items 6 and 11 are set to 2, so
            // have_shop_item needs at least 12 entries.
            have_shop_item[0].GetComponent<shop_item> ().now_have=1;

            for (int i = 1; i < have_shop_item.Length; i++)
            {
                have_shop_item[i].GetComponent<shop_item>().now_have = 0;
            }
            //初始武器
            have_shop_item[6].GetComponent<shop_item>().now_have = 2;
            have_shop_item[11].GetComponent<shop_item>().now_have = 2;
            // Writing the currencies here makes sure the keys exist, because Save_pack skips a
            // value equal to the stored one and a missing key reads as 0.
            PlayerPrefs.SetInt("coin_number", coin_number);
            PlayerPrefs.SetInt("diamond_number", diamond_number);
            PlayerPrefs.SetInt("firstPlay",1);
            PlayerPrefs.Save();
            Save_pack();
        }
        else
        {
            Load_pack();
        }
        // Autosave first runs 5 seconds after start and then every 15 seconds.
        InvokeRepeating( "Save_pack", 5, 15 );
    }
    void OnApplicationFocus(bool focusStatus)
    {
        // Only losing focus saves, as when the app goes to the background.
        if( !focusStatus )
        {
            Save_pack();
        }
    }
    void OnApplicationPause()
    {
    }
    void OnApplicationQuit()
    {
        //防止退出游戏时没有存储
        Save_pack();
    }
   

    public void Save_pack()
    {
        // A currency is written only when it differs from the stored one and is not negative, so a
        // negative balance never replaces the saved value.
        int diamond = PlayerPrefs.GetInt( "diamond_number", 0 );
        if( diamond != diamond_number && diamond_number >= 0 )
        {
            PlayerPrefs.SetInt("diamond_number",diamond_number);
        }
        int coin = PlayerPrefs.GetInt( "coin_number", 0 );
        if( coin != coin_number && coin_number >= 0 )
        {
            PlayerPrefs.SetInt("coin_number",coin_number);
        }
        UnityEngine.Debug.Log( "Temp diamond:" + diamond + " Temp Coin:" + coin );
        PlayerPrefs.SetInt( level_number_key, GameData.CurrentGameId );
        PlayerPrefs.Save();
        // have_item_list must be at least as long as have_shop_item, because it is filled from the
        // components by index.
        for(int i=0;i<have_shop_item.Length;i++)
        {
            have_item_list[i]=have_shop_item[i].GetComponent<shop_item>().now_have;
           
        }
        //保存武器信息
        SetIntArray(item_list,have_item_list);
        //保存情节信息
        SetIntArray(level_list,have_level_list);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 读取背包信息
    /// </summary>
    public void Load_pack()
    {
        // When no game id is stored, the current GameData value is saved as the default instead of
        // being overwritten.
        if( PlayerPrefs.HasKey( level_number_key ) )
        {
            GameData.CurrentGameId = PlayerPrefs.GetInt( level_number_key );
        }
        else
        {
            PlayerPrefs.SetInt( level_number_key, GameData.CurrentGameId );
            PlayerPrefs.Save();
        }
        // GetInt returns 0 for a missing currency key.
        diamond_number = PlayerPrefs.GetInt("diamond_number");
        coin_number = PlayerPrefs.GetInt("coin_number");
        UnityEngine.Debug.Log( string.Format( "Load Pack,Diamond :{0}, Coin:{1}", diamond_number, coin_number ) );
        have_item_list=GetIntArray(item_list);
        // Walks the saved array, so if fewer counts were saved than there are items, the remaining
        // items keep their current now_have.
        for(int i=0;i<have_item_list.Length ;i++ )
        {
            have_shop_item[i].GetComponent<shop_item>().now_have = have_item_list[i];
        }
        have_level_list=GetIntArray(level_list);
    }
    /// <summary>
    ///保存int数组
    /// </summary>
    public bool SetIntArray(string key, params int[] intArray)
    {
 
        // An empty array writes nothing and returns false, leaving any earlier value under key in
        // place.
        if (intArray.Length == 0)
            return false;
 
        StringBuilder sb = new StringBuilder();
        // Joins with '|' and no trailing separator, e.g. {2,0,1} becomes "2|0|1".
        for (int i = 0; i < intArray.Length - 1; i++)
        {
            sb.Append(intArray[i]).Append("|");
        }
        sb.Append(intArray[intArray.Length - 1]);
 
        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (Exception e)
        {
            print("bad" + e.Message);
            return false;
        }
        return true;
    }

    /// <summary>
    ///获取int数组信息
    /// </summary>
    public int[] GetIntArray(string key)
    {
        // Reverses SetIntArray, so "2|0|1" gives {2,0,1}; a missing key gives an empty array, and
        // Convert.ToInt32 throws on a non-numeric part.
        if (PlayerPrefs.HasKey(key))
        {
            string[] sArray = PlayerPrefs.GetString(key).Split('|');
            int[] intArray = new int[sArray.Length];
            for (int i = 0; i < sArray.Length; i++)
            {
                intArray[i] = Convert.ToInt32(sArray[i]);
            }
            return intArray;
        }
        else
        {
            return new int[0];
        }
    }
    /// <summary>
    /// 保存拾取物拾取信息
    /// </summary>
    /// <param name="i">拾取物类型枚举值</param>
    public void SavePickData(int i)
    {
        // The key is only the index as text, e.g. 2 becomes "2", and only whether the key exists
        // matters.
        StringBuilder key=new StringBuilder();
        key.Append( i );
        UnityEngine.Debug.Log( "Save Pic Data:" + key.ToString() );
        PlayerPrefs.SetInt( key.ToString(), 1 );
        PlayerPrefs.Save();
    }
    public bool GetPickState(int i)
    {
        bool state=false;
        StringBuilder key=new StringBuilder();
        key.Append(i);
        // True once SavePickData has run for this index; Target uses it to blank a pickup's tip
        // after the first showing.
        if( PlayerPrefs.HasKey( key.ToString() ) )
        {
            state = true;
        }
        else
        {
            state = false;
        }
        return state;
    }
    //获得重生包领取数量
    public int GetRebornPackCount()
    {
        return rebornPack;
    }
    //设定领取的数量
    public int SetRebornPackCount()
    {
        // Counts 1, 2 and then returns 3 on the third call while resetting to 0, so
        // GetRebornPackCount reads 0 after every third claim; the count lives only in memory.
        rebornPack++;
        if( rebornPack == 3 )
        {
            rebornPack = 0;
            return 3;
        }
        return rebornPack;
    }

}
