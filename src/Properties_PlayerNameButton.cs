using UnityEngine;

/// <summary>
/// Carries a name button's index, name, master list index, face and outfit, as auto-properties that
/// Unity does not serialize.
/// </summary>
public class Properties_PlayerNameButton : MonoBehaviour {
	
	public int index
	{
		get;
		set;
	}
	
	public string playerButtonName
	{
		get;
		set;
	}
	
	public int playerMastListIndex
	{
		get;
		set;
	}
	
	public int faceNumber
	{
		get;
		set;
	}
	
	public int outfitNumber
	{
		get;
		set;
	}
}
