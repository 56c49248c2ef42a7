using UnityEngine;

/// <summary>
/// Component holding a level button's index and its level number.
/// </summary>
public class Properties_LevelButton : MonoBehaviour {
	
	public int indexNumber;
	public int levelNumber;
}
