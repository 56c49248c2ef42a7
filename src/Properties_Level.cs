using UnityEngine;

/// <summary>
/// Plain data class, not a component, holding a level number and three flags.
/// </summary>
public class Properties_Level {
	
	public int levelNumber;
	
	public bool movingTarget;
	public bool obsticles;
	public bool movingObsticles;
}
