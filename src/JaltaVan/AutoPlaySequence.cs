/*
 * Plays the assigned sequence once, after delay seconds of frame time have passed.
 */
using UnityEngine;

namespace JaltaVan
{
	public class AutoPlaySequence : MonoBehaviour
	{
		public float delay = 1f;
		public USSequencer sequence;
		private float currentTime;
		
		bool hasPlayed;
		
		void Start()
		{
			if(!sequence)
			{
				Debug.LogError("You have added an AutoPlaySequence, however you haven't assigned it a sequence", gameObject);
				return;
			}
		}
	
		void Update ()
		{
			if(hasPlayed)
				return;
			
			currentTime += Time.deltaTime;
			
			// Without a sequence, the timer keeps counting and nothing plays.
			if(currentTime >= delay && sequence)
			{
				sequence.Play();
				hasPlayed = true;
			}
		}
	}
}
