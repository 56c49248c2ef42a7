using UnityEngine;

/// <summary>
/// Component pairing a slot index with a serializable Player object.
/// </summary>
public class Properties_PlayerSlot : MonoBehaviour {
	
	public int playerSlotIndex;
	
	public Player player;
}
