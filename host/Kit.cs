using UnityEngine;

/// <summary>
/// Scene-building helpers for the host: what the Unity editor did when the scenes were made
/// (named objects, components, inspector bindings and tweens).
/// </summary>
public static class Kit
{
	public const string ClickMethod = "SendMessage_ButtonWasClicked";

	public static GameObject Go(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Go(name, parent).AddComponent<T>();
	}

	public static T Control<T>(string name, Component parent) where T : dfControl
	{
		return Add<T>(name, parent.transform);
	}

	public static dfLabel Label(string name, Component parent, string text = "")
	{
		dfLabel label = Control<dfLabel>(name, parent);
		label.Text = text;
		return label;
	}

	/// <summary>A button whose Click (or other mouse event) is bound to target.method, as the scenes wired them.</summary>
	public static dfButton Button(string name, Component parent, string text, Component target,
		string method = ClickMethod, string mouseEvent = "Click")
	{
		dfButton button = Control<dfButton>(name, parent);
		button.Text = text;
		Bind(button, mouseEvent, target, method);
		return button;
	}

	/// <summary>A captioned check box whose CheckChanged is bound to target.method.</summary>
	public static dfCheckbox Checkbox(string name, Component parent, string caption, Component target, string method)
	{
		dfCheckbox box = Control<dfCheckbox>(name, parent);
		Bind(box, "CheckChanged", target, method);
		Label(name + "_Label", box, caption);
		return box;
	}

	/// <summary>A container whose check boxes form one radio group.</summary>
	public static dfPanel RadioGroup(string name, Component parent)
	{
		dfPanel group = Control<dfPanel>(name, parent);
		group.gameObject.AddComponent<CheckboxGroup>();
		return group;
	}

	/// <summary>A panel with "fadeIn"/"fadeOut", hidden (Opacity 0) until its script fades it in.</summary>
	public static dfPanel Dialog(string name, Component parent)
	{
		dfPanel dialog = Control<dfPanel>(name, parent);
		Fades(dialog);
		dialog.Opacity = 0f;
		return dialog;
	}

	/// <summary>Prefabs live active under an inactive holder, so they never start; clones are active.</summary>
	public static GameObject PrefabHolder()
	{
		GameObject holder = Go("_prefabs");
		holder.SetActive(false);
		return holder;
	}

	public static dfEventBinding Bind(Component source, string eventName, Component target, string method)
	{
		dfEventBinding binding = source.gameObject.AddComponent<dfEventBinding>();
		binding.DataSource = new dfComponentMemberInfo { Component = source, MemberName = eventName };
		binding.DataTarget = new dfComponentMemberInfo { Component = target, MemberName = method };
		return binding;
	}

	public static dfTweenFloat Tween(Component on, string tweenName, Component target, string property,
		float from, float to, float length = 0.5f)
	{
		dfTweenFloat tween = on.gameObject.AddComponent<dfTweenFloat>();
		tween.TweenName = tweenName;
		tween.Target = new dfComponentMemberInfo { Component = target, MemberName = property };
		tween.StartValue = from;
		tween.EndValue = to;
		tween.Length = length;
		return tween;
	}

	/// <summary>The "fadeIn" (Opacity 0 to 1) and "fadeOut" (1 to 0) tweens, in that order, that the menus look up by name.</summary>
	public static dfTweenFloat[] Fades(dfControl control)
	{
		return new dfTweenFloat[] {
			Tween(control, "fadeIn", control, "Opacity", 0f, 1f),
			Tween(control, "fadeOut", control, "Opacity", 1f, 0f)
		};
	}

	/// <summary>Calls target.method when the tween completes (a TweenCompleted binding).</summary>
	public static void OnCompleted(dfTweenPlayableBase tween, Component target, string method)
	{
		Bind(tween, "TweenCompleted", target, method);
	}

	/// <summary>Blank placeholders, named like the fields, for the unset public AudioClip and Texture fields of a script.</summary>
	public static void Placeholders(Component script)
	{
		foreach (System.Reflection.FieldInfo field in script.GetType().GetFields())
		{
			if (field.GetValue(script) != null) continue;
			UnityEngine.Object blank = null;
			if (field.FieldType == typeof(AudioClip)) blank = new AudioClip();
			else if (field.FieldType == typeof(Texture)) blank = new Texture();
			if (blank == null) continue;
			blank.name = field.Name;
			field.SetValue(script, blank);
		}
	}

	/// <summary>A child object placed at a local position.</summary>
	public static GameObject Part(string name, Transform parent, Vector3 localPosition, string tag = null)
	{
		GameObject go = Go(name, parent, tag);
		go.transform.localPosition = localPosition;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>A box collider (local centre and size) on the object, optionally a trigger.</summary>
	public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A mesh part with its own blank materials, as the renderers whose materials the scripts change.</summary>
	public static T Mesh<T>(string name, Transform parent, int materials = 1) where T : Renderer
	{
		T renderer = Part(name, parent, Vector3.zero).AddComponent<T>();
		Material[] list = new Material[materials];
		for (int i = 0; i < materials; i++) list[i] = new Material();
		renderer.materials = list;
		return renderer;
	}
}

/// <summary>
/// Marks a container whose check boxes form one group, as DFGUI's check box GroupContainer: checking
/// one (the host's check command) clears the others, and a checked one stays checked.
/// </summary>
public class CheckboxGroup : MonoBehaviour
{
}
