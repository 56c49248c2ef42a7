/*
 * Plays a random bleat with an open-mouth face at random intervals, and on any collision shows a
 * shocked face and plays voice and hit sounds. Each face change is reset to normal by a delayed
 * Invoke. Volume is the stored effects level (0 to 10) divided by maxVolumeLevel, and it is reread
 * when a broadcast text message reports a change.
 */
using UnityEngine;
using System.Collections;


public class SheepController : MonoBehaviour
{

		private const float maxVolumeLevel = 10f;

		private Animator animator;
		public Texture face_Normal;
		public Texture face_Shocked;
		public Texture face_OpenedMouth;

		public GameObject face;
		public AudioSource audioSource_Voice;
		public AudioSource audioSource_HitSound;
		public AudioClip audioClip_Shocked;
		public AudioClip audioClip_SheepBleat1;
		public AudioClip audioClip_SheepBleat2;
		public AudioClip audioClip_SheepBleat3;
		public AudioClip audioClip_HitSound;


		/// <summary>
		/// Starts at zero, so the first bleat plays as soon as Time.time passes it and no voice
		/// clip is playing.
		/// </summary>
		private float timeOfNextSound;
		private float randomDelay;
		private float randomDelayMin = 2;
		private float randomDelayMax = 11;

		private float effectsVolumeLevel;


		//	*************** ADDED functions START ************************

		void Start ()
		{
				Message.Broadcast += OnBroadcast;

				effectsVolumeLevel = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);
		}

		void OnEnable ()
		{
		}

		public void Update ()
		{
				// Returning while the voice source plays keeps a new bleat from starting over the
				// shocked sound or an earlier bleat.
				if (audioSource_Voice.isPlaying) {
						return;
				}

				if (Time.time > timeOfNextSound) {

						// Integer Random.Range excludes the upper bound, so this gives 1, 2 or 3,
						// one for each bleat clip.
						int bleatNumber = Random.Range (1, 4);
						switch (bleatNumber) {
						case 1:
								audioSource_Voice.PlayOneShot (audioClip_SheepBleat1, effectsVolumeLevel / maxVolumeLevel);
								break;
						case 2:
								audioSource_Voice.PlayOneShot (audioClip_SheepBleat2, effectsVolumeLevel / maxVolumeLevel);
								break;
						case 3:
								audioSource_Voice.PlayOneShot (audioClip_SheepBleat3, effectsVolumeLevel / maxVolumeLevel);
								break;
						}

						face.renderer.material.SetTexture ("_MainTex", face_OpenedMouth);
						
						Invoke ("ChangeFaceTextureToNormal", 0.8f);
						

						// A float range, so a value such as 4.7 s is added to the current time and
						// the next bleat waits between 2 and 11 s.
						randomDelay = Random.Range (randomDelayMin, randomDelayMax);

						timeOfNextSound = Time.time + randomDelay;

				}

		}



		void OnBroadcast (Message message)
		{
				switch (message.type) {
				case Message.MessageType.Text:
						HandleTextMessage (message);
						break;
				
				}
		}

		private void HandleTextMessage (Message message)
		{
				switch (message.text) {
				case "removeYourselfFromTheBroadcast":
						Message.Broadcast -= OnBroadcast;
						break;
		
				case "messageChangedEffectsVolume":
						effectsVolumeLevel = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);
						break;

				}
		}

		public void OnCollisionEnter ()
		{
				face.renderer.material.SetTexture ("_MainTex", face_Shocked);
				StartCoroutine (PlayOneShot ("shocked"));
				
				audioSource_Voice.PlayOneShot (audioClip_Shocked, effectsVolumeLevel / maxVolumeLevel);
				audioSource_HitSound.PlayOneShot (audioClip_HitSound, effectsVolumeLevel / maxVolumeLevel);
				// A pending Invoke from an earlier bleat still runs, so it can restore the normal
				// face before these 0.6 s pass.
				Invoke ("ChangeFaceTextureToNormal", 0.6f);
		}


		/// <summary>
		/// Sets an animator bool to true for one frame and then back to false, so the state machine
		/// reacts once. The Animator is looked up and cached on first use; if there is none,
		/// nothing happens.
		/// </summary>
		public IEnumerator PlayOneShot (string paramName)
		{
				if (animator == null) {
						animator = GetComponent<Animator> ();
				}
				if (animator != null) {
						animator.SetBool (paramName, true);
						yield return null;
						animator.SetBool (paramName, false);
				}
		}


		private void ChangeFaceTextureToNormal ()
		{
				face.renderer.material.SetTexture ("_MainTex", face_Normal);
		}


		//	*************** ADDED functions END ************************
}
