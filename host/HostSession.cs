using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The Unity player's part: registers the scenes, starts at build index 0, runs frames on
/// simulated time and turns typed commands into what a player does and sees.
/// </summary>
public class HostSession
{
	/// <summary>How long click, tap and key run the game afterwards, so that fades and loads finish.</summary>
	const float SettleSeconds = 1f;

	dfControl pressed;

	public HostSession(string prefsFile = null)
	{
		Engine.Reset();
		typeof(Message).GetField("Broadcast", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		// A new start also starts the billing library anew, as a new process would.
		foreach (FieldInfo field in typeof(Unibiller).GetFields(BindingFlags.Static | BindingFlags.NonPublic)) field.SetValue(null, null);
		if (prefsFile != null) PlayerPrefs.FilePath = prefsFile;
		PlayerPrefs.Reload();
		Scenes.RegisterAll();
		Application.LoadLevel(0);
		for (int i = 0; i < 5; i++) Engine.Frame();
	}

	public bool HasQuit
	{
		get { return Engine.QuitRequested; }
	}

	/// <summary>Runs one command line and returns what it printed (empty, an error line, or the screen).</summary>
	public string Do(string commandLine)
	{
		string line = commandLine.Trim();
		if (line.Length == 0) return "";
		if (HasQuit) return "error: the app has quit\n";
		string verb = Word(line, out string rest);
		try
		{
			switch (verb)
			{
			case "wait": return Wait(rest);
			case "click": return Click(rest);
			case "press": return Press(rest);
			case "release": return Release();
			case "tap": return Tap();
			case "move": return Move(rest);
			case "key": return Key(rest);
			case "type": return Type(rest);
			case "select": return Select(rest);
			case "check": return Check(rest);
			case "show": return Show();
			case "quit": Application.Quit(); return "";
			default: return "error: unknown command " + verb + "\n";
			}
		}
		catch (Exception e)
		{
			while (e.InnerException != null) e = e.InnerException;
			string at = (e.StackTrace ?? "").Trim().Split('\n')[0].Trim();
			return "error: " + e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : "") + "\n";
		}
	}

	/// <summary>The visible controls nested as they are, with texts and states; a showing banner ad first.</summary>
	public string Show()
	{
		StringBuilder text = new StringBuilder();
		if (BannerShowing()) text.Append("[banner ad]\n");
		foreach (KeyValuePair<dfControl, int> entry in VisibleControls())
		{
			dfControl control = entry.Key;
			if (control is dfLabel && ((dfLabel)control).Text == "") continue;
			text.Append(new string(' ', 2 * entry.Value)).Append(control.name).Append(Describe(control)).Append('\n');
		}
		GameObject preview = Engine.AllGameObjects.FirstOrDefault(go => go.name == "playerModelPreview" && go.activeInHierarchy);
		if (preview != null)
		{
			text.Append("playerModelPreview");
			foreach (Transform part in preview.transform)
			{
				Renderer renderer = part.GetComponent<Renderer>();
				Texture texture = renderer == null ? null : renderer.materials[0].mainTexture;
				if (texture != null) text.Append(' ').Append(texture.name);
			}
			text.Append('\n');
		}
		return text.ToString();
	}

	static string Describe(dfControl control)
	{
		string text = null, sprite = null, extra = "";
		if (control is dfButton)
		{
			dfButton button = (dfButton)control;
			text = button.Text;
			sprite = Enabled(control) || string.IsNullOrEmpty(button.DisabledSprite) ? button.BackgroundSprite : button.DisabledSprite;
			if (button.State == dfButton.ButtonState.Hover) extra = " [highlighted]";
		}
		else if (control is dfLabel) text = ((dfLabel)control).Text;
		else if (control is dfTextbox) text = ((dfTextbox)control).Text;
		else if (control is dfRichTextLabel) text = ((dfRichTextLabel)control).Text;
		else if (control is dfPanel) sprite = ((dfPanel)control).BackgroundSprite;
		else if (control is dfSprite)
		{
			dfSprite image = (dfSprite)control;
			sprite = image.SpriteName;
			if (image.FillAmount < 1f) extra = " fill:" + image.FillAmount.ToString("0.00", CultureInfo.InvariantCulture);
		}
		else if (control is dfCheckbox) extra = ((dfCheckbox)control).IsChecked ? " [checked]" : " [unchecked]";
		else if (control is dfDropdown)
		{
			dfDropdown dropdown = (dfDropdown)control;
			text = dropdown.SelectedValue ?? "";
			extra = " {" + string.Join("|", dropdown.Items ?? new string[0]) + "}";
		}
		StringBuilder line = new StringBuilder();
		if (!string.IsNullOrEmpty(text)) line.Append(" \"").Append(text).Append('"');
		if (!string.IsNullOrEmpty(sprite)) line.Append(" sprite:").Append(sprite);
		line.Append(extra);
		if ((control is dfInteractiveBase || control is dfCheckbox) && !Enabled(control)) line.Append(" [disabled]");
		return line.ToString();
	}

	/// <summary>
	/// Shown controls in screen order with their nesting depth: a control shows when it and every
	/// control above it is visible, of non-zero opacity and on an active object. Siblings are in
	/// reading order of their positions (top to bottom, then left to right).
	/// </summary>
	static List<KeyValuePair<dfControl, int>> VisibleControls()
	{
		List<KeyValuePair<dfControl, int>> shown = new List<KeyValuePair<dfControl, int>>();
		foreach (GameObject root in Engine.AllGameObjects.Where(go => go.transform.parent == null).ToList())
		{
			Collect(root.transform, 0, shown);
		}
		return shown;
	}

	static void Collect(Transform node, int depth, List<KeyValuePair<dfControl, int>> shown)
	{
		if (!node.gameObject.activeInHierarchy) return;
		dfControl control = node.GetComponent<dfControl>();
		if (control != null)
		{
			if (!control.IsVisible || control.Opacity <= 0f) return;
			shown.Add(new KeyValuePair<dfControl, int>(control, depth));
			depth++;
		}
		List<Transform> children = new List<Transform>();
		foreach (Transform child in node) children.Add(child);
		foreach (Transform child in children.OrderBy(c => Position(c).y).ThenBy(c => Position(c).x))
		{
			Collect(child, depth, shown);
		}
	}

	static Vector3 Position(Transform node)
	{
		dfControl control = node.GetComponent<dfControl>();
		return control == null ? Vector3.zero : control.RelativePosition;
	}

	/// <summary>DFGUI's IsEnabled: the control's own flag and component, and those of every control above it.</summary>
	static bool Enabled(dfControl control)
	{
		for (dfControl c = control; c != null; c = c.Parent)
		{
			if (!c.IsEnabled || !c.enabled) return false;
		}
		return true;
	}

	/// <summary>
	/// The shown, enabled control of type T named by spec: "NAME", "NAME#N" (the N-th of that name
	/// on the screen) or, with text, the one whose text is that.
	/// </summary>
	static T Pick<T>(string spec, string text, out string error) where T : dfControl
	{
		string name = spec;
		int nth = 0;
		int hash = spec.LastIndexOf('#');
		if (hash > 0 && int.TryParse(spec.Substring(hash + 1), out nth)) name = spec.Substring(0, hash);
		List<T> found = VisibleControls().Select(e => e.Key as T)
			.Where(c => c != null && c.name == name && (text == "" || TextOf(c) == text)).ToList();
		int index = Math.Max(nth, 1) - 1;
		error = null;
		if (index < found.Count)
		{
			if (Enabled(found[index])) return found[index];
			error = "error: " + spec + " is disabled\n";
			return null;
		}
		string kind = typeof(T) == typeof(dfControl) ? "" : typeof(T).Name + " ";
		error = "error: no " + kind + spec + (text == "" ? "" : " \"" + text + "\"") + " on the screen\n";
		return null;
	}

	static string TextOf(dfControl control)
	{
		if (control is dfButton) return ((dfButton)control).Text;
		if (control is dfLabel) return ((dfLabel)control).Text;
		if (control is dfTextbox) return ((dfTextbox)control).Text;
		return "";
	}

	string Click(string args)
	{
		string spec = Word(args, out string text);
		dfControl control = Pick<dfControl>(spec, text, out string error);
		if (control == null) return error;
		control.DoMouseDown();
		control.DoClick();
		control.DoMouseUp();
		Run(SettleSeconds);
		return "";
	}

	string Press(string args)
	{
		string spec = Word(args, out string text);
		dfControl control = Pick<dfControl>(spec, text, out string error);
		if (control == null) return error;
		Input.SetMouseButton(0, true);
		pressed = control;
		control.DoMouseDown();
		Engine.Frame();
		return "";
	}

	string Release()
	{
		Input.SetMouseButton(0, false);
		if (pressed != null)
		{
			pressed.DoMouseUp();
			pressed.DoClick();
		}
		pressed = null;
		Engine.Frame();
		return "";
	}

	string Tap()
	{
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Run(SettleSeconds);
		return "";
	}

	static string Wait(string args)
	{
		float seconds;
		if (!float.TryParse(args, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "error: wait takes seconds\n";
		Run(seconds);
		return "";
	}

	static string Move(string args)
	{
		float dx, dy;
		string x = Word(args, out string y);
		if (!float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
			|| !float.TryParse(y, NumberStyles.Float, CultureInfo.InvariantCulture, out dy)) return "error: move takes DX DY\n";
		Input.SetAxis("Mouse X", dx);
		Input.SetAxis("Mouse Y", dy);
		Engine.Frame();
		return "";
	}

	string Key(string args)
	{
		KeyCode key;
		if (!Enum.TryParse(args, true, out key)) return "error: no key " + args + "\n";
		Input.PressKey(key);
		Run(SettleSeconds);
		return "";
	}

	string Type(string args)
	{
		string spec = Word(args, out string text);
		dfTextbox box = Pick<dfTextbox>(spec, "", out string error);
		if (box == null) return error;
		box.Text = text;
		Engine.Frame();
		return "";
	}

	/// <summary>Opens the drop-down (its MouseDown and Click) and chooses the item at the index.</summary>
	string Select(string args)
	{
		string spec = Word(args, out string index);
		dfDropdown dropdown = Pick<dfDropdown>(spec, "", out string error);
		if (dropdown == null) return error;
		int item;
		if (!int.TryParse(index, out item) || item < 0 || item >= dropdown.Items.Length) return "error: no item " + index + " in " + spec + "\n";
		dropdown.DoMouseDown();
		dropdown.DoClick();
		dropdown.DoMouseUp();
		dropdown.SelectedIndex = item;
		Engine.Frame();
		return "";
	}

	/// <summary>Toggles a check box; in a CheckboxGroup it checks this one and clears the others.</summary>
	string Check(string args)
	{
		dfCheckbox box = Pick<dfCheckbox>(args, "", out string error);
		if (box == null) return error;
		Transform parent = box.transform.parent;
		if (parent != null && parent.GetComponent<CheckboxGroup>() != null)
		{
			if (box.IsChecked) return "";
			foreach (Transform sibling in parent)
			{
				dfCheckbox other = sibling.GetComponent<dfCheckbox>();
				if (other != null && other != box) other.IsChecked = false;
			}
			box.IsChecked = true;
		}
		else
		{
			box.IsChecked = !box.IsChecked;
		}
		Engine.Frame();
		return "";
	}

	/// <summary>Runs frames for that much real time, stopping once the app has quit.</summary>
	static void Run(float seconds)
	{
		int frames = Mathf.CeilToInt(seconds / Engine.FrameSeconds - 0.001f);
		for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
	}

	static bool BannerShowing()
	{
		FieldInfo field = typeof(GoogleMobileAdsScript).GetField("bannerView", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach (GameObject go in Engine.AllGameObjects)
		{
			GoogleMobileAdsScript ads = go.GetComponent<GoogleMobileAdsScript>();
			BannerView banner = ads == null ? null : (BannerView)field.GetValue(ads);
			if (banner != null && banner.IsShowing) return true;
		}
		return false;
	}

	static string Word(string text, out string rest)
	{
		text = text.Trim();
		int space = text.IndexOf(' ');
		rest = space < 0 ? "" : text.Substring(space + 1).Trim();
		return space < 0 ? text : text.Substring(0, space);
	}
}
