// Stand-in for the Daikon Forge GUI library: the base control (values kept, mouse events raised by the host).
using UnityEngine;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);
public delegate void PropertyChangedEventHandler<T>(dfControl control, T value);

[System.Flags]
public enum dfAnchorStyle
{
	Right = 8,
	CenterHorizontal = 64
}

public class dfControlEventArgs
{
	public dfControlEventArgs(dfControl source) { Source = source; }
	public dfControl Source { get; private set; }
}

public class dfMouseEventArgs : dfControlEventArgs
{
	public dfMouseEventArgs(dfControl source) : base(source) { }
}

public abstract class dfControl : MonoBehaviour
{
	float opacity = 1f;

	public event MouseEventHandler MouseDown;
	public event MouseEventHandler Click;
	public event MouseEventHandler MouseUp;

	/// <summary>
	/// These setters only store their values: none of them raises the library's change events, such
	/// as IsVisibleChanged or SizeChanged, and Anchor moves nothing.
	/// </summary>
	public bool IsVisible { get; set; } = true;
	public bool IsEnabled { get; set; } = true;
	public bool IsInteractive { get; set; } = true;
	public float Opacity { get { return opacity; } set { opacity = Mathf.Clamp01(value); } }
	public Color32 Color { get; set; }
	public int ZOrder { get; set; }
	public Vector3 RelativePosition { get; set; }
	public float Width { get; set; }
	public float Height { get; set; }
	public dfAnchorStyle Anchor { get; set; }

	public dfControl Parent
	{
		get { Transform parent = transform.parent; return parent == null ? null : parent.GetComponent<dfControl>(); }
	}

	public void Enable() { IsEnabled = true; }
	public void Disable() { IsEnabled = false; }

	public void AddControl(dfControl child)
	{
		child.transform.parent = transform;
	}

	public T AddControl<T>() where T : dfControl
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.parent = transform;
		return go.AddComponent<T>();
	}

	public void DoMouseDown() { if (MouseDown != null) MouseDown(this, new dfMouseEventArgs(this)); }
	public void DoClick() { if (Click != null) Click(this, new dfMouseEventArgs(this)); }
	public void DoMouseUp() { if (MouseUp != null) MouseUp(this, new dfMouseEventArgs(this)); }
}
