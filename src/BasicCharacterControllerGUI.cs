/*
 * Draws the sample scene's fixed instructions with Unity's immediate-mode GUILayout, rebuilding
 * the same three text areas on every OnGUI call.
 */
using UnityEngine;

public class BasicCharacterControllerGUI : MonoBehaviour
{
	void OnGUI ()
	{
		GUILayout.TextArea("This is a small Sample Scene, showing how you might seamlessly transition from a Dynamic Gameplay camera into a cutscene.");
		GUILayout.Space(10f);
		GUILayout.TextArea("W, A, S and D : Move Character.");
		GUILayout.TextArea("Move into the RED trigger volume to trigger the small sequence.");
	}
}
