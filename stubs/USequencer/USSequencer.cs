// Stand-in for uSequencer (JaltaVan): a cut-scene sequence whose time runs while it plays; it plays no tracks.
using UnityEngine;

namespace JaltaVan
{
	public class USSequencer : MonoBehaviour
	{
		const float Duration = 10f;
		float runningTime;

		public bool IsPlaying { get; private set; }
		public float PlaybackRate { get; set; } = 1f;

		public void Play()
		{
			if (runningTime >= Duration) runningTime = 0f;
			IsPlaying = true;
		}

		public void Stop()
		{
			IsPlaying = false;
			runningTime = 0f;
		}

		void Update()
		{
			if (!IsPlaying) return;
			runningTime = Mathf.Clamp(runningTime + Time.deltaTime * PlaybackRate, 0f, Duration);
			if (runningTime >= Duration || (runningTime <= 0f && PlaybackRate < 0f)) IsPlaying = false;
		}
	}
}
