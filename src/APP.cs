/*
 * Turns numeric command strings into player actions: attacking, refilling bullets, weapon
 * handling, hiding, zoom toggling and throwing. Player and Demo objects are found by tag when a
 * command needs them, and the zoom field keeps the toggle state between calls. A recursive child
 * search by name and a fire-delay step sit alongside.
 */
using Ionic.Zip;
using JsonFx.Json;
using UnityEngine;



public class APP : MonoBehaviour{
	public int action_number;
	private float temp_fire_time = 0.0f;	//	开火动作的持续时间
	private GameObject demo;
	private GameObject player;
	private bool zoom = false;
	public float fire_time = 0.5f;
	private string temp = "123";
	public APP() : base() {
	}

	void Start() {
	}


	/// <summary>
	/// Commands arrive as numeric strings; text that is not an integer reads as 0, and numbers
	/// without a case, such as 6, do nothing.
	/// </summary>
	public void sdk_comm(	string comm_number){
		int comm;
		int.TryParse (comm_number, out comm);
		switch (comm) {
		case 0:
			break;
		case 1:
			UnityEngine.Debug.Log (" app click");
			// The attack goes through the FPSDemoMain on this same object, not the one tagged
			// Demo.
			GetComponent<FPSDemoMain> ().m_Demo.PlayerEventHandler.Attack.TryStart (true);
			
			break;

		case 2:
			player = GameObject.FindGameObjectWithTag ("Player");
			// Sets bullet_now to bullet_max, so 3 of 30 becomes 30, then plays change_bullet.
			player.GetComponent<playerAIController> ().bullet_now = player.GetComponent<playerAIController> ().bullet_max;
			player.GetComponent<playerAIController> ().play_voice (player.GetComponent<playerAIController> ().change_bullet);
			break;
		case 3:
			player = GameObject.FindGameObjectWithTag ("Player");
			player.GetComponent<playerAIController> ().handle_weapon ();
			break;
		case 4:
			player = GameObject.FindGameObjectWithTag ("Player");
			player.GetComponent<playerAIController> ().hide ();
			break;
		case 5:
			demo = GameObject.FindGameObjectWithTag("Demo");
			// The flag flips even when no Demo object is found, so the next command 5 does the
			// opposite action.
			zoom = !zoom;
			if(demo!=null){
				if (zoom) demo.GetComponent<FPSDemoMain> ().m_Demo.PlayerEventHandler.Zoom.TryStart (true);
				else demo.GetComponent<FPSDemoMain> ().m_Demo.PlayerEventHandler.Zoom.TryStop (true);
			}
			break;
		case 7:
			player = GameObject.FindGameObjectWithTag("Player");
			player.GetComponent<playerAIController> ().throw_shoulei();
			break;
		default:
			break;
		}

	}

		void handle_fight_delay(){
			// While temp_fire_time is above zero, fire_time counts down by frame time; otherwise
			// the Demo attack is stopped if a Demo object exists.
			if (temp_fire_time > 0) {
				fire_time -= Time.deltaTime;
			} else {
				demo = GameObject.FindGameObjectWithTag("Demo");
				if(demo!=null){
					demo.GetComponent<FPSDemoMain> ().m_Demo.PlayerEventHandler.Attack.TryStop(true);
				}
			}
		}

		UnityEngine.Transform FindButton (UnityEngine.Transform target, string name) {
		// Depth-first: each child is checked before its own descendants, and the target itself is
		// never compared; null means no match anywhere below it.
		foreach (UnityEngine.Transform child in target) {
			if (child.name == name) {
				return child;
			}
			UnityEngine.Transform found = FindButton (child, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}
}
