using UnityEngine;

/// <summary>
/// Item data read by playerAIController. now_have is the live stock that play increments and
/// decrements.
/// </summary>
public class shop_item : MonoBehaviour {
    public string item_name = "";
	
    public string item_intro = "介绍"; 
    public int id;
    public int item_kind_index;//道具类型的id
    public int base_attack;//攻击力
    public int bullet_number;//子弹数量
    public int demage_range;//破坏范围
    public int addition_blood;//生命值
    /// <summary>
    /// For the armor item this is the armor capacity.
    /// </summary>
    public int skill_index;//技能加成
    public int last_time;//时长
    public int now_have;//现有
    public int max_have;//最大上限
    public int cost_coin_number;//价格（金币）
    public int cost_diamond_number;//价格（钻石）
    public int attack_delay;//攻击延迟时间
    public int attack_icon;//攻击图片图标

    public GameObject bullet_mesh;//武器的子弹模型
    public GameObject skill_item;//消耗的技能道具

    public Texture2D item_icon;//道具图片
    public Texture2D item_skill_icon;//技能道具图片
    
	

}
