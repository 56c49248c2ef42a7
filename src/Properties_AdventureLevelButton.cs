/*
 * Component holding an adventure button's level number and star count.
 */
using UnityEngine;

public class Properties_AdventureLevelButton : MonoBehaviour {
	
	public int levelNumber;
	public int numStarsReached;
}
