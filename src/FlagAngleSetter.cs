/*
 * Holds a level rules object and a flag angle, with no logic.
 */
using UnityEngine;

public class FlagAngleSetter : MonoBehaviour
{
	public GameObject levelRules;
	public float flagAngle;
	
}
