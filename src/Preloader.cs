/*
 * Loads build scene index 1 as soon as this component starts.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {
	
	void Start () 
	{
		Application.LoadLevel(1);
	}
}
