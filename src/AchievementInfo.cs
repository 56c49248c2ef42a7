/// <summary>
/// Data holder for one achievement: its preference key, title, description, and main and overlay
/// icon names.
/// </summary>
public class AchievementInfo {
	public string prefKey;
	public string title;
	public string description;
	public string iconName_Main;
	public string iconName_Overlay;
	
	public AchievementInfo(string p_prefKey, string p_title, string p_description, string p_iconMain) {
		prefKey = p_prefKey;
		title = p_title;
		description = p_description;
		iconName_Main = p_iconMain;
		// Without an overlay argument, the overlay icon name is "blank".
		iconName_Overlay = "blank";
	}
	
	public AchievementInfo(string p_prefKey, string p_title, string p_description, string p_iconMain, string p_iconOverlay) {
		prefKey = p_prefKey;
		title = p_title;
		description = p_description;
		iconName_Main = p_iconMain;
		iconName_Overlay = p_iconOverlay;
	}
}
