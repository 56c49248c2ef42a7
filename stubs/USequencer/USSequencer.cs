// Stand-in for uSequencer (JaltaVan): a cut-scene sequence whose time runs while it plays; it plays no tracks.
using UnityEngine;

namespace JaltaVan
{
	public class USSequencer : MonoBehaviour
	{
		public float Duration = 10f;

		public bool IsPlaying { get; private set; }
		public float PlaybackRate { get; set; } = 1f;
		public float RunningTime { get; private set; }

		public void Play()
		{
			if (RunningTime >= Duration) RunningTime = 0f;
			IsPlaying = true;
		}

		public void Stop()
		{
			IsPlaying = false;
			RunningTime = 0f;
		}

		void Update()
		{
			if (!IsPlaying) return;
			RunningTime = Mathf.Clamp(RunningTime + Time.deltaTime * PlaybackRate, 0f, Duration);
			if (RunningTime >= Duration || (RunningTime <= 0f && PlaybackRate < 0f)) IsPlaying = false;
		}
	}
}
