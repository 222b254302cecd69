using UnityEngine;
using UnityEngine.SocialPlatforms;


/// <summary>
/// A breakable pickup that spins, shows a label facing the player, and grants current_kind to the
/// player when its health runs out.
/// </summary>
public class pick : MonoBehaviour
{
	// 区分道具种类
	public pick_kind current_kind= pick_kind.blood;
	public Texture2D reborn_text;
	public Texture2D blood_text;
	public Texture2D skill_text;
	public Texture2D hide_text;
	
	 public float MinDeathDelay ;       // minimum time a "dead" object will remain before it is destroyed
    public float MaxDeathDelay ;       // maximum time a "dead" object will remain before it is destroyed

   
    public float MaxHealth = 10f;      // how much health the object starts with

    public float ImpactDamageThreshold = 2f;      // per-frame threshold of the velocity magnitude below which there will be no impact damage to us whatsoever
    public float ImpactDamageMultiplier ;      // we take damage equal to the impact velocity magnitude multiplied by this factor

    public float m_CurrentHealth;               // how much health the object currently has

	// death
	public float dead_delay;
	public float delay_time=1f;
	private float temp_delay_time=0;
    public float speed = 10;
    public string tipLabelStr = string.Empty;
    public bool AlwayShow = false;
    public Texture2D Bar_bg;
    public Texture2D Bar_hp;
    public bool show_blood=false;
	
	public float armorNumber=200f;
	public GameObject DeathEffect;              // a particle emitter that is emitted from this object when it dies
	public GameObject DemageEffect;              // a particle emitter that is emitted from this object when it takes damage

    protected AudioSource m_Audio;// a reference to our AudioSource, which is used to trigger our death sound
    public AudioClip DeathSound;                // sound played when we die
    public Transform tipRoot;
    private UILabel tipLabel;
    public GameObject playerGo;

    private int object_index = 0;
    // Use this for initialization
    void Start ()
	{
		// A texture replaces the material's own only when one is assigned for that kind.
		switch(current_kind)
		{
		case pick_kind.blood:
			if(blood_text!=null)
			{
				renderer.material.mainTexture=blood_text;
			}
			break;
		case pick_kind.hide:
			if(hide_text!=null)
			{
				renderer.material.mainTexture=hide_text;
			}
			break;
		case pick_kind.reborn:
			if(reborn_text!=null)
			{
				renderer.material.mainTexture=reborn_text;
			}
			break;
		case pick_kind.skill:
			if(skill_text!=null)
			{
				renderer.material.mainTexture=skill_text;
			}
			break;
		}
		m_CurrentHealth = this.MaxHealth;
		temp_delay_time=delay_time;
        // A UILabel child is required; tipRoot is always replaced by the label's parent, whatever
        // the inspector holds.
        tipLabel = gameObject.GetComponentInChildren<UILabel>();
        tipRoot = tipLabel.transform.parent;
        if (!string.IsNullOrEmpty(tipLabelStr))
            tipLabel.text = tipLabelStr;

        // Falls back to the object tagged "Player" when none is assigned.
        if(playerGo==null){
			playerGo=GameObject.FindGameObjectWithTag("Player");
		}
	}
	// Update is called once per frame
	void Update ()
	{
        tipRoot.LookAt(playerGo.transform);
        this.transform.Rotate(Vector3.up * Time.deltaTime * speed);
        // 判断距离 如果大于50，不显示
        float tempDistance = Vector3.Distance(tipRoot.position, playerGo.transform.position);
        // The label is hidden beyond 50 units.
        tipLabel.enabled = tempDistance <= 50;
        // 大于50一定时间销毁
        if (tempDistance > 50 && !IsInvoking("DestroyThis"))
        {
            Invoke("DestroyThis", 50);
        }
	}


    void DestroyThis(){
        Destroy(gameObject);
    }

    public virtual void Damage1(float damage)
    {

        // only proceed if the object has a limited health and is still "alive"

        if (!enabled)
            return;

        if (!vp_Utility.IsActive(gameObject))
            return;

        // Ignoring hits at zero health means Die is scheduled only once per pickup.
        if (m_CurrentHealth <= 0)
            return;
        //play effect
        if (DemageEffect != null)
        {
            vp_Utility.Instantiate(this.DemageEffect, transform.position, transform.rotation);
        }
        // apply the damage
        m_CurrentHealth = Mathf.Min(m_CurrentHealth - damage, MaxHealth); //加上累计值

        // see if we ran out of health units
        if (m_CurrentHealth <= 0)
        {
            // play the death sound if we have one
            if (m_Audio != null)
            {
                m_Audio.pitch = Time.timeScale;
                m_Audio.PlayOneShot(DeathSound);
            }
            // Die runs after dead_delay seconds through vp_Timer.
            vp_Timer.In(dead_delay, new vp_Timer.Callback(Die));
            return;
        }
    }


    public virtual void Die()
    {
		Invoke("DeleteObject",0.5f);
        // Each broken pickup adds one to the fight report's hit count.
        FightReport.Instance.hitCount++;
    	vp_Utility.Activate(gameObject, false);

        //播放特效

        if (DeathEffect != null)
        {
            vp_Utility.Instantiate(this.DeathEffect, transform.position, transform.rotation);
        }
        AudioSource.PlayClipAtPoint(DeathSound, transform.position);
     

        Dead_pick();
    }
	
	private void DeleteObject(){
		Destroy(gameObject);
	}

    private void Dead_pick()
    {
        GameObject temp_player_obj=GameObject.FindGameObjectWithTag("Player");
        // Needs an object tagged "Player" with playerAIController; armorNumber (200 by default)
        // goes along with the kind.
        temp_player_obj.GetComponent<playerAIController>().add_pick(current_kind, armorNumber);
		 
    }

    ///	<summary> this wipes out bullet impact decals when availbe ( if a melee object dies only ) </summary> 
    protected virtual void RemoveBulletHoles()
    {
		
        // Passing true includes inactive children.
        vp_HitscanBullet[] bullets = GetComponentsInChildren<vp_HitscanBullet>(true);

        for (int i = 0; i < bullets.Length; i++)
        {
            vp_Utility.Destroy(bullets[i].gameObject);
        }
    }

	public void beActive(){
		show_blood=true;
	}	
	
	/// <summary>
	/// Takes effect only if called before Start, which copies it into the label.
	/// </summary>
	public void SetTipLabelStr(string str) {
        tipLabelStr = str;
    }

    /// <summary>
    /// 这里更新，所有橱椅替换成NGUItext
    /// </summary>
    /// <returns></returns>
    public UILabel GetTipLabel() {
        // Looks the label up lazily, so this works before Start has run.
        if (tipLabel == null)
            tipLabel = gameObject.GetComponentInChildren<UILabel>();
        return tipLabel;
    }
}
