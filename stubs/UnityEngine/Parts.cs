// Stand-in for the Unity engine: physics over the scene's colliders, navigation, cameras, renderers,
// textures, audio, animation, immediate-mode GUI and the web camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		protected virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				// The box is the local size times scale, placed at the transformed center. The
				// transform's rotation is ignored, so a rotated collider keeps an axis-aligned box
				// of its unrotated size; Unity's bounds enclose the rotated shape.
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one; protected override Vector3 LocalSize { get { return size; } } }
	public class SphereCollider : Collider { public float radius = 0.5f; protected override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } } }
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
	}
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		/// <summary>A force over one physics step: the body gains force / mass times the step.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity += force * Time.fixedDeltaTime / mass; }
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public Vector3 destination;
		public bool hasPath;
		bool stopped;
		public bool SetDestination(Vector3 target) { destination = target; hasPath = true; stopped = false; return true; }
		public void Stop() { stopped = true; }
		/// <summary>
		/// The agent moves in a straight line toward the destination at speed and ignores obstacles
		/// and any navigation mesh. Unity's agent follows a computed path instead.
		/// </summary>
		internal void Step(float dt)
		{
			if (!enabled || !hasPath || stopped || !gameObject.activeInHierarchy) return;
			Vector3 d = destination - transform.position;
			float dist = d.magnitude;
			if (dist <= stoppingDistance || dist < 1e-4f) return;
			float move = Math.Min(speed * dt, dist - stoppingDistance);
			transform.position += d / dist * move;
			Vector3 flat = new Vector3(d.x, 0, d.z);
			if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat, Vector3.up);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<long> touching = new HashSet<long>();

		static List<Collider> Live(int mask)
		{
			List<Collider> l = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && ((1 << c.gameObject.layer) & mask) != 0) l.Add(c);
			return l;
		}

		static bool Touches(Bounds b, Vector3 p, float r)
		{
			Vector3 q = Vector3.Min(Vector3.Max(p, b.min), b.max);
			return (q - p).sqrMagnitude <= r * r;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Live(layerMask).FindAll(c => Touches(c.bounds, position, radius)).ToArray();
		}
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = distance;
			foreach (Collider c in Live(layerMask))
			{
				// Rays hit each collider's axis-aligned bounds, so spheres, capsules and rotated
				// boxes are hit as boxes, unlike Unity, which tests the collider's own shape.
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float t;
				Vector3 n;
				if (Slab(b, origin, dir, out t, out n) && t <= best)
				{
					best = t;
					hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(Bounds b, Vector3 o, Vector3 d, out float tHit, out Vector3 normal)
		{
			float tmin = 0f, tmax = float.PositiveInfinity;
			normal = Vector3.zero; tHit = 0f;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < mn[i] || o[i] > mx[i]) return false; continue; }
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				Vector3 nn = Vector3.zero; nn[i] = t1 < t2 ? -1f : 1f;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; normal = nn; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			tHit = tmin;
			return true;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		/// <summary>Moves bodies and agents, then sends trigger and collision enter for pairs that just began to overlap.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
				if (!r.isKinematic)
				{
					if (r.useGravity) r.velocity += gravity * dt;
					// Velocity and gravity move the body with no contact response, so bodies pass
					// through colliders, unlike Unity, which resolves contacts.
					r.transform.position += r.velocity * dt;
				}
			foreach (NavMeshAgent a in Object.FindObjectsOfType<NavMeshAgent>()) a.Step(dt);

			// Only enter messages are sent. A pair that stops overlapping is just dropped from
			// touching, with none of the exit or stay messages Unity sends.
			List<Collider> all = Live(-1);
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !Overlap(a.bounds, b.bounds)) continue;
					long key = Math.Min(a.GetInstanceID(), b.GetInstanceID()) * 1000000L + Math.Max(a.GetInstanceID(), b.GetInstanceID());
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Trigger enter goes out even when neither object has a Rigidbody, unlike
					// Unity, which needs one on either side.
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Deliver(a.gameObject, "OnTriggerEnter", b);
						if (!b.destroyed) Engine.Deliver(b.gameObject, "OnTriggerEnter", a);
					}
					else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
					{
						Engine.Deliver(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						Engine.Deliver(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
					}
				}
			touching = now;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, depth;
		public static Camera main
		{
			get
			{
				// The enabled flag is not checked here, unlike Unity, whose main camera is the
				// first enabled camera tagged MainCamera.
				foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * (l.z == 0f ? 1e-4f : l.z);
			return new Vector3(Screen.width / 2f + l.x / f * Screen.height / 2f, Screen.height / 2f + l.y / f * Screen.height / 2f, l.z);
		}
	}

	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }

	public class WebCamDevice { public string name = "Camera 0"; public bool isFrontFacing; }
	public class WebCamTexture : Texture
	{
		/// <summary>
		/// There is always one fixed device, whatever hardware exists, unlike Unity, which lists
		/// the real cameras.
		/// </summary>
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice() }; } }
		public string deviceName;
		public int requestedFPS;
		public bool isPlaying { get; private set; }
		public WebCamTexture() { deviceName = devices[0].name; }
		public WebCamTexture(string deviceName, int width, int height, int fps) { this.deviceName = deviceName; this.width = width; this.height = height; requestedFPS = fps; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string property, Color c) { colors[property] = c; }
	}

	public class Renderer : Component
	{
		public bool enabled = true, castShadows = true, receiveShadows = true;
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public static class AudioListener { public static float volume = 1f; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;
		public float volume = 1f, pitch = 1f;
		public AudioClip lastOneShot;
		public int oneShots;
		float startedAt = -1f;
		public bool isPlaying
		{
			get { return startedAt >= 0f && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
		}
		// A disabled source, or one on an inactive object, plays nothing.
		bool Playable { get { return enabled && gameObject.activeInHierarchy; } }
		public void Play() { if (clip != null && Playable) startedAt = Time.realtimeSinceStartup; }
		public void Stop() { startedAt = -1f; }
		/// <summary>
		/// Nothing is heard: the clip is only recorded in lastOneShot and counted in oneShots.
		/// </summary>
		public void PlayOneShot(AudioClip c) { if (c != null && Playable) { lastOneShot = c; oneShots++; } }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			AudioSource s = g.AddComponent<AudioSource>();
			s.clip = clip;
			s.Play();
			Destroy(g, clip.length);
		}
	}

	public class AnimationClip : Object { public float length = 1f; }
	public class AnimationState
	{
		public string name;
		public float speed = 1f, length = 1f;
		internal float startedAt = -1f;
	}
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		public void AddClip(AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, length = clip.length }); }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool Play() { if (states.Count == 0) return false; return Play(states[0].name); }
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			// Other states keep playing, unlike Unity, whose Play by default stops the other
			// animations in the same layer.
			s.startedAt = Time.time;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) s.startedAt = -1f; }
		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.startedAt >= 0f && (Time.time - s.startedAt) * Math.Abs(s.speed) < s.length;
		}
		public bool isPlaying { get { return states.Exists(s => IsPlaying(s.name)); } }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
		public void SetInteger(string name, int value) { ints[name] = value; }
	}

	/// <summary>Draws nothing; a button answers true when the mouse was released inside it that frame.</summary>
	public static class GUI
	{
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static void BeginFrame() { groups.Clear(); }
		static Vector2 Offset { get { return groups.Count > 0 ? groups.Peek() : new Vector2(0, 0); } }
		public static bool Button(Rect r, string text)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector2 o = Offset;
			Vector2 m = new Vector2(Input.mousePosition.x - o.x, Screen.height - Input.mousePosition.y - o.y);
			return r.Contains(m);
		}
		public static void Label(Rect r, string text) { }
		public static void DrawTexture(Rect r, Texture t) { }
		public static void BeginGroup(Rect r) { Vector2 o = Offset; groups.Push(new Vector2(o.x + r.x, o.y + r.y)); }
		public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
	}
}
