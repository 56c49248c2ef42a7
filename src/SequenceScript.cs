	using UnityEngine;

/// <summary>
/// Has no behaviour of its own; Start is empty, so adding it to an object changes nothing.
/// </summary>
public class SequenceScript : MonoBehaviour {

		// Use this for initialization
	void Start () {

		}

	}
