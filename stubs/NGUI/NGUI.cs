// Stand-in for the NGUI user-interface plug-in: widgets that hold what the scripts set, buttons
// that run what the scene wires them to, and UICamera, which turns the host's taps and drags into
// NGUI's touch messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100, height = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int spacingX;
	public bool autoResizeBoxCollider;

	public void ResizeCollider() { }
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public Material material;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UIScrollView : MonoBehaviour
{
	// Returns the view to its first child.
	public void ResetPosition()
	{
		foreach (var c in GetComponentsInChildren<UICenterOnChild>(true)) c.centeredObject = c.transform.GetChild(0).gameObject;
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject;
	bool recenter;

	// Once enabled it re-centres on the child shown (the first at the start) and, as the spring ends, reports it.
	void OnEnable() { recenter = true; }

	void Update()
	{
		if (!recenter) return;
		recenter = false;
		CenterOn(centeredObject != null ? centeredObject.transform : transform.GetChild(0));
	}

	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onFinished != null) onFinished();
	}
}

public static class NGUITools
{
	public static float soundVolume = 1;
}

// A call the scene wires to a button: a method of a script, with an optional argument.
[Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public string argument;

	EventDelegate() { }

	public EventDelegate(MonoBehaviour target, string methodName, string argument = null)
	{
		this.target = target;
		this.methodName = methodName;
		this.argument = argument;
	}

	internal void Execute()
	{
		if (target == null) return;
		var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		try
		{
			m.Invoke(target, argument == null ? null : new object[] { argument });
		}
		catch (TargetInvocationException e)
		{
			Debug.LogException(e.InnerException);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public bool isEnabled = true;

	// The sprite the button shows.
	public string normalSprite
	{
		get { return GetComponent<UISprite>().spriteName; }
		set { GetComponent<UISprite>().spriteName = value; }
	}

	void OnClick()
	{
		if (!isEnabled) return;
		var previous = current;
		current = this;
		foreach (var d in onClick.ToArray()) d.Execute();
		current = previous;
	}
}

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject current;
	}

	public static GameObject genericEventHandler;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static GameObject selectedObject;

	// An object takes touches unless its collider or its button is switched off.
	internal static bool Touchable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		var col = go.GetComponent<Collider>();
		var btn = go.GetComponent<UIButton>();
		return (col == null || col.enabled) && (btn == null || (btn.isEnabled && btn.enabled));
	}

	static void Notify(GameObject go, string message, object arg = null)
	{
		if (genericEventHandler != null && genericEventHandler != go) genericEventHandler.SendMessage(message, arg);
		if (go != null) go.SendMessage(message, arg);
	}

	// A tap: press and release on one object. Returns false where the touch was refused.
	internal static bool Tap(GameObject go)
	{
		if (!Touchable(go)) return false;
		Input.Press(go.transform.position);
		currentTouch = new MouseOrTouch { current = go };
		selectedObject = go;
		Notify(go, "OnPress", true);
		if (selectedObject != go) return false;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick");
		return true;
	}

	// A drag on one object held for the given seconds of frames.
	internal static bool Drag(GameObject go, float seconds)
	{
		if (!Touchable(go)) return false;
		currentTouch = new MouseOrTouch { current = go };
		Input.Press(go.transform.position);
		Notify(go, "OnDragStart");
		int frames = Math.Max(1, (int)Math.Round(seconds * 30));
		for (int i = 0; i < frames; i++)
		{
			Player.Frame();
			Input.held = true;
			Input.mousePosition += new Vector3(1, 0, 0);
			Notify(go, "OnDrag", new Vector2(1, 0));
		}
		Notify(go, "OnDragEnd");
		Input.Release();
		return true;
	}
}
