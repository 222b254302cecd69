/*
 * Moves a hostage between two states: idle picks a random animator AIState from 0 to 2 every
 * delay_time seconds, and after beActive it switches to run. While running it sets AIState 3,
 * steers its NavMeshAgent toward target each frame, and destroys itself once it is within
 * destroy_distance.
 */
using UnityEngine;

public class hostage : MonoBehaviour
{
	public hostage_state current_state = hostage_state.idle;
	private NavMeshAgent navmeshagent;
	private Animator animator;
	public float run_speed=2f;
	
	public Transform target;
	
	public float delay_time=2f;
	/// <summary>
	/// Countdown for the idle animation change, refilled from delay_time each time it expires.
	/// </summary>
	private float temp_delay_time=0;
	public float destroy_distance=5f;
	
	// Use this for initialization
	void Start ()
	{
		current_state=hostage_state.idle;
		navmeshagent=gameObject.GetComponent<NavMeshAgent>();
		animator=gameObject.GetComponent<Animator>();
		temp_delay_time=delay_time;
	}
	
	public void beActive(){
		current_state=hostage_state.run;
	}
	// Update is called once per frame
	void Update ()
	{
		switch(current_state){
		case hostage_state.idle:
			// handle the idle state.
			handle_idle();
			break;
		case hostage_state.run:
			handle_run();
			break;
		}
	}
	// handle the state of idle.
	private void handle_idle(){
		// add some delay time.
		if(temp_delay_time>0){
			temp_delay_time-=Time.deltaTime;
		}else{
			temp_delay_time=delay_time;
			// The integer Range excludes the maximum, so the result is 0, 1 or 2; AIState 3 is
			// kept for running.
			int random_index=Random.Range(0,3);
			if(animator && animator.GetInteger("AIState")!=random_index)
				animator.SetInteger ("AIState",random_index);
		}
	}
	// handle the state of run
	private void handle_run()
	{
			if(animator && animator.GetInteger("AIState")!=3)
				animator.SetInteger ("AIState",3);
		if(target !=null)
		  {
			Vector3 pos = target.position; // 这里的Player表示玩家游戏对象
        	if (navmeshagent.enabled){
            navmeshagent.stoppingDistance = 0;
            navmeshagent.speed = run_speed;
			navmeshagent.SetDestination(pos);
			// Checked only while a target is set and the agent is enabled; with the default 5 the
			// hostage is removed within 5 units.
			if(Vector3.Distance(target.position,transform.position)<destroy_distance)
			  Destroy(this.gameObject);
			}
		}
		
	}
	public enum hostage_state
	{
		idle,
		run
	}
}
