using UnityEngine;

/// <summary>
/// Holds two integers as auto-properties, which Unity's serializer does not save.
/// </summary>
public class Properties_PlayerEditNameButton : MonoBehaviour {

	public int index
	{
		get;
		set;
	}
	
	public int playerMasterListIndex
	{
		get;
		set;
	}
}
