// Stand-in for iTween: Hash, ValueTo (onupdate each step, oncomplete at the end) and ShakePosition.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	bool shake;
	float elapsed, time;
	Vector3 origin, amount;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween t = target.AddComponent<iTween>();
		t.shake = true;
		t.amount = amount;
		t.time = time;
		t.origin = target.transform.localPosition;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		if (shake)
		{
			float k = 1f - p;
			transform.localPosition = origin + new Vector3(Random.Range(-amount.x, amount.x) * k, Random.Range(-amount.y, amount.y) * k, Random.Range(-amount.z, amount.z) * k);
			if (p >= 1f) { transform.localPosition = origin; Destroy(this); }
			return;
		}
		float value = Mathf.Lerp(System.Convert.ToSingle(args["from"]), System.Convert.ToSingle(args["to"]), p);
		if (args.ContainsKey("onupdate"))
			Target("onupdatetarget").SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
		if (p >= 1f)
		{
			Destroy(this);
			if (args.ContainsKey("oncomplete"))
				Target("oncompletetarget").SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	GameObject Target(string key) { return args.ContainsKey(key) ? (GameObject)args[key] : gameObject; }
}
