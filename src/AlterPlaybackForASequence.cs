/*
 * Lowers the sequence's playback rate by one per second, only during the first five seconds.
 */
using UnityEngine;

public class AlterPlaybackForASequence : MonoBehaviour
{
	public JaltaVan.USSequencer sequence;
	private float runningTime = 0f;
	void Update()
	{
		runningTime += Time.deltaTime;
		
		if(!sequence || runningTime > 5f)
			return;
		
		sequence.PlaybackRate -= Time.deltaTime * 1f;
	}
}
