using UnityEngine;

/// <summary>
/// Component that carries one public integer index on its object.
/// </summary>
public class Properties_Index : MonoBehaviour {
	
	public int index;
}
