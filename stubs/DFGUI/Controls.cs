// Stand-in for the Daikon Forge GUI library: the concrete controls and the GUI manager (values kept, nothing drawn).
using UnityEngine;

public class dfInteractiveBase : dfControl
{
	public string BackgroundSprite { get; set; }
	public string DisabledSprite { get; set; }
}

public class dfButton : dfInteractiveBase
{
	public enum ButtonState { Default = 0, Hover = 2, Disabled = 4 }

	public string Text { get; set; } = "";
	public ButtonState State { get; set; }
}

public class dfCheckbox : dfControl
{
	bool isChecked;

	public event PropertyChangedEventHandler<bool> CheckChanged;

	public bool IsChecked
	{
		get { return isChecked; }
		set
		{
			if (value == isChecked) return;
			isChecked = value;
			if (CheckChanged != null) CheckChanged(this, value);
		}
	}
}

public class dfDropdown : dfInteractiveBase
{
	int selectedIndex = -1;

	public string[] Items = new string[0];
	public event PropertyChangedEventHandler<int> SelectedIndexChanged;

	public int SelectedIndex
	{
		get { return selectedIndex; }
		set
		{
			value = System.Math.Min(Items.Length - 1, System.Math.Max(-1, value));
			if (value == selectedIndex) return;
			selectedIndex = value;
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, value);
		}
	}

	public string SelectedValue { get { return selectedIndex < 0 ? null : Items[selectedIndex]; } }
}

public class dfTextbox : dfInteractiveBase
{
	string text = "";

	public event PropertyChangedEventHandler<string> TextChanged;

	public string Text
	{
		get { return text; }
		set
		{
			if (value == text) return;
			text = value;
			if (TextChanged != null) TextChanged(this, value);
		}
	}
}

public class dfLabel : dfControl
{
	public string Text { get; set; } = "";
	public string BackgroundSprite { get; set; }
	public bool Outline { get; set; }
	public Color32 OutlineColor { get; set; }
	public int OutlineSize { get; set; }
	public float TextScale { get; set; } = 1f;
}

public class dfPanel : dfControl
{
	public string BackgroundSprite { get; set; }
}

public class dfRichTextLabel : dfControl
{
	public string Text { get; set; } = "";

	// Scrolling only moves what is drawn; nothing is drawn here.
	public void ScrollToBottom() { }
}

/// <summary>
/// Empty here; the library's scroll panel and scrollbar have scrolling members, and this stub
/// neither stores nor moves any scroll position.
/// </summary>
public class dfScrollPanel : dfControl { }

public class dfScrollbar : dfControl { }

public class dfSprite : dfControl
{
	float fillAmount = 1f;

	public string SpriteName { get; set; }
	public float FillAmount { get { return fillAmount; } set { fillAmount = Mathf.Clamp01(value); } }
}

public class dfGUIManager : MonoBehaviour
{
	public float UIScale { get; set; } = 1f;
}
