/*
 * Models a breakable lock that ignores damage until SetSuoState arms it and shows a tip. After
 * that, the first Damage1 call spawns the death effect and plays the death sound. It then sends
 * function_name to every object in active_list, deactivates itself and destroys itself five
 * seconds later.
 */
using UnityEngine;

public class SuoTouManager : MonoBehaviour {

	public GameObject[] active_list;
	/*
	 * Audio
	 */
	protected AudioSource m_Audio;
	public AudioClip DeathSound = null;
	
	public GameObject DeathEffect = null;
	
	public UILabel tipText;
	
	public bool canBeAttack = false;
	
	public string function_name = "beActive";
	
	// Use this for initialization
	void Start () {
		m_Audio = audio;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetSuoState()
	{
		canBeAttack = true;
		tipText.text = "Break the lock to save scientists!!";
	}
	
	public virtual void Damage1(float damage)
	{
		// The damage amount is never read, so once the lock is armed any hit breaks it at once.
		if (!canBeAttack)
			return;
		
		if (!enabled)
			return;
		
		if (!vp_Utility.IsActive(gameObject))
			return;

		if (DeathEffect != null)
		{
			vp_Utility.Instantiate(DeathEffect, transform.position, transform.rotation);
		}
		
		// play the specified audio source
		if (m_Audio != null)
		{
			// Matching pitch to Time.timeScale makes the sound slow down along with slowed game
			// time.
			m_Audio.pitch = Time.timeScale;
			m_Audio.PlayOneShot(DeathSound);
		}
		foreach(GameObject _one in active_list)
		{
			_one.SendMessage(function_name);
		}
		this.gameObject.SetActive(false);
		Invoke("ToDelete", 5);
	}
	public void ToDelete()
	{
		Destroy(this.gameObject);
	}
}
