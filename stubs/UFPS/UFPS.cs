// Stand-in for UFPS (the first-person kit): the player's events and activities, camera, input, weapons,
// the project's modified shooter, hitscan bullets, the AI shooter, timers and helpers the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace vp_FPS { }

/// <summary>Something the player does over time (attack, zoom): started, stopped, or held off for a while.</summary>
public class vp_Activity
{
	public bool Active;
	float nextAllowedStart;
	public event Action Started, Stopped;

	public bool TryStart(bool startIfAllowed)
	{
		if (Active || Time.time < nextAllowedStart) return false;
		Active = true;
		if (Started != null) Started();
		return true;
	}

	public bool TryStop(bool stopIfAllowed)
	{
		if (!Active) return false;
		Active = false;
		if (Stopped != null) Stopped();
		return true;
	}

	public bool TryStop2(bool stopIfAllowed) { return TryStop(stopIfAllowed); }

	public void Stop(float nextAllowedStartDuration)
	{
		TryStop(true);
		nextAllowedStart = Time.time + nextAllowedStartDuration;
	}

	public void Disallow(float duration) { nextAllowedStart = Time.time + duration; }
}

public class vp_Attempt
{
	public Func<bool> Try = delegate { return true; };
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
	public vp_Activity Attack = new vp_Activity();
	public vp_Activity Zoom = new vp_Activity();
	public vp_Activity SetWeapon = new vp_Activity();
	public vp_Attempt SetPrevWeapon = new vp_Attempt();
	public vp_Attempt SetNextWeapon = new vp_Attempt();
	public List<object> Listeners = new List<object>();
	public Dictionary<string, bool> States = new Dictionary<string, bool>();

	public void Register(object target) { if (!Listeners.Contains(target)) Listeners.Add(target); }
	public void Unregister(object target) { Listeners.Remove(target); }
	public void SetState(string state, bool enabled, bool recursive, bool includeDisabled) { States[state] = enabled; }
}

public class vp_FPController : MonoBehaviour { }

public class vp_FPInput : MonoBehaviour
{
	public Rect[] MouseCursorZones;
	public bool ForceCursor;
}

/// <summary>The first-person camera: offset, field of view that follows the zoom activity, shake speed.</summary>
public class vp_FPCamera : MonoBehaviour
{
	public Vector3 PositionOffset;
	public float RenderingFieldOfView = 60f;
	public float ZoomedFieldOfView = 30f;
	public float ShakeSpeed;
	public Action BobStepCallback;
	vp_FPPlayerEventHandler player;

	void Start()
	{
		player = transform.root.GetComponentInChildren<vp_FPPlayerEventHandler>();
		player.Zoom.Started += SnapZoom;
		player.Zoom.Stopped += SnapZoom;
	}

	public void SnapZoom()
	{
		if (player != null) camera.fieldOfView = player.Zoom.Active ? ZoomedFieldOfView : RenderingFieldOfView;
	}

	public void SnapSprings() { }
}

public class vp_FPWeapon : MonoBehaviour
{
	public bool Wielded;
	public void Wield(bool wield) { Wielded = wield; }
	public void SnapToExit() { Wielded = false; }
	public void SnapZoom() { }
	public void SnapSprings() { }
	public void SnapPivot() { }
}

/// <summary>Weapons are the vp_FPWeapon children in order, numbered from 1; 0 wields none.</summary>
public class vp_FPWeaponHandler : MonoBehaviour
{
	public vp_FPWeapon CurrentWeapon;
	public int CurrentWeaponID;

	public void SetWeapon(int i)
	{
		vp_FPWeapon[] weapons = GetComponentsInChildren<vp_FPWeapon>(true);
		if (CurrentWeapon != null) CurrentWeapon.Wield(false);
		CurrentWeapon = i >= 1 && i <= weapons.Length ? weapons[i - 1] : null;
		CurrentWeaponID = CurrentWeapon != null ? i : 0;
		if (CurrentWeapon != null) CurrentWeapon.Wield(true);
	}
}

public class vp_FPSDemoManager
{
	public vp_FPPlayerEventHandler PlayerEventHandler;
	public vp_FPCamera Camera;
	public vp_FPController Controller;
	public vp_FPInput Input;
	public vp_FPWeaponHandler WeaponHandler;
	public bool DrawCrosshair = true;
	public bool FirstFrame = true;
	public int ButtonSelection;
	public int CurrentScreen;

	public vp_FPSDemoManager(GameObject player)
	{
		PlayerEventHandler = player.GetComponentInChildren<vp_FPPlayerEventHandler>();
		Camera = player.GetComponentInChildren<vp_FPCamera>();
		Controller = player.GetComponentInChildren<vp_FPController>();
		Input = player.GetComponentInChildren<vp_FPInput>();
		WeaponHandler = player.GetComponentInChildren<vp_FPWeaponHandler>();
	}

	public void ResetState() { PlayerEventHandler.States.Clear(); }
}

/// <summary>
/// Stands in for the project's modified shooter: while Attack is active and this weapon is wielded it fires at
/// its rate, only while the player's playerAIController can shoot and has bullets. A shot spends one bullet,
/// raises playerAIController.fire and spawns the projectile along the camera.
/// </summary>
public class vp_FPWeaponShooter : MonoBehaviour
{
	public GameObject ProjectilePrefab;
	public float ProjectileFiringRate = 0.1f;
	float nextShot;

	void Update()
	{
		vp_FPPlayerEventHandler player = transform.root.GetComponentInChildren<vp_FPPlayerEventHandler>();
		vp_FPWeaponHandler handler = transform.root.GetComponentInChildren<vp_FPWeaponHandler>();
		if (player == null || !player.Attack.Active || handler.CurrentWeapon != GetComponent<vp_FPWeapon>() || Time.time < nextShot)
			return;
		playerAIController shooter = transform.root.GetComponent<playerAIController>();
		if (!shooter.can_shoot || shooter.bullet_now <= 0)
			return;
		nextShot = Time.time + ProjectileFiringRate;
		shooter.bullet_now--;
		shooter.fire = true;
		Transform cam = transform.root.GetComponentInChildren<vp_FPCamera>().transform;
		Instantiate(ProjectilePrefab, cam.position, cam.rotation);
	}
}

/// <summary>Rays forward from where it is spawned and hands its Damage to what it hits.</summary>
public class vp_HitscanBullet : MonoBehaviour
{
	public float Damage = 1f;
	public float Range = 1000f;

	void Start()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
			hit.collider.SendMessageUpwards("Damage1", Damage, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}

/// <summary>An enemy's or tower's gun: shoots its target at its own rate.</summary>
public class vp_AIShooter : MonoBehaviour
{
	public float ProjectileFiringRate = 1f;
	float nextShot;

	public void OnMessage_CauseDamage2(Dictionary<string, object> args, Transform target)
	{
		if (target == null || Time.time < nextShot)
			return;
		nextShot = Time.time + ProjectileFiringRate;
		target.SendMessage("Damage", Convert.ToSingle(args["Damage"]), SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Calls back after a delay of game time.</summary>
public class vp_Timer : MonoBehaviour
{
	public delegate void Callback();

	public class Handle
	{
		internal Event ev;
		public bool Active { get { return ev != null && !ev.done; } }
		public void Cancel() { if (ev != null) ev.done = true; }
	}

	internal class Event { public Callback callback; public float at; public bool done; }

	static vp_Timer runner;
	readonly List<Event> events = new List<Event>();

	public static void In(float delay, Callback callback) { In(delay, callback, null); }
	public static void In(float delay, Callback callback, Handle timerHandle)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("vp_Timer");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<vp_Timer>();
		}
		Event e = new Event { callback = callback, at = Time.time + delay };
		runner.events.Add(e);
		if (timerHandle != null)
		{
			timerHandle.Cancel();
			timerHandle.ev = e;
		}
	}

	void Update()
	{
		foreach (Event e in events.ToArray())
			if (!e.done && Time.time >= e.at)
			{
				e.done = true;
				e.callback();
			}
		events.RemoveAll(e => e.done);
	}
}

public static class vp_Utility
{
	public static bool IsActive(GameObject obj) { return obj.activeInHierarchy; }
	public static void Activate(GameObject obj, bool activate) { obj.SetActive(activate); }
	public static UnityEngine.Object Instantiate(UnityEngine.Object original, Vector3 position, Quaternion rotation) { return UnityEngine.Object.Instantiate(original, position, rotation); }
	public static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
}
