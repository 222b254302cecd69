// Stand-in for NGUI and its HUDText add-on: the widgets, camera marker and helpers the scripts call.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UISlicedSprite : UISprite { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

/// <summary>Marks the UI camera; the host delivers touches to widgets under it as OnPress and OnClick.</summary>
public class UICamera : MonoBehaviour { }

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

/// <summary>Keeps the widget at the screen position of its target.</summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		if (target != null && Camera.main != null)
		{
			Vector3 p = Camera.main.WorldToScreenPoint(target.position);
			transform.localPosition = new Vector3(p.x, p.y, 0f);
		}
	}
}

public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}

/// <summary>Floating texts; each entry stays for its own time.</summary>
public class HUDText : MonoBehaviour
{
	public class Entry { public string text; public Color color; public float until; }
	public List<Entry> entries = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		entries.Add(new Entry { text = obj.ToString(), color = c, until = Time.time + stayDuration });
	}

	void Update() { entries.RemoveAll(e => Time.time > e.until); }
}
