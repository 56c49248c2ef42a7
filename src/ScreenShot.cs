using UnityEngine;
using System.Collections;

/// <summary>
/// Saves a PNG of the current frame each time the k key goes down; each capture runs as its own
/// coroutine.
/// </summary>
public class ScreenShot : MonoBehaviour
{
	private int count = 0;

	void Update()
	{
		if (Input.GetKeyDown ("k")) {
			StartCoroutine (ScreenshotEncode ());
		}
	}

	IEnumerator ScreenshotEncode()
	{
		// wait for graphics to render
		yield return new WaitForEndOfFrame();

		// create a texture to pass to encoding
		Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

		// put buffer into texture
		texture.ReadPixels(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), 0, 0);
		texture.Apply();

		// wait for frame to finish
		yield return 0;

		// encode texture into PNG
		byte[] bytes = texture.EncodeToPNG();

		// save texture to file
		System.IO.File.WriteAllBytes(Application.dataPath + "/../testscreen-"+count+".png", bytes);
		// Only counts within this session, so a restart starts again at 0 and overwrites earlier
		// files of the same name.
		count++;
		// cleanup
		DestroyObject (texture);
	}
}
