/*
 * Turns broadcast messages into audio. Text messages apply the stored music and effects volumes,
 * play a UI or result clip on the shared camera effects source, or switch to the finale music.
 * Button-click messages play a click and step the stored volume for the four volume buttons. Each
 * step then raises a change message that this same handler applies. Levels are read from
 * PlayerPrefs with a default of 5 and divided by maxVolumeLevel to give AudioSource volume, so a
 * level of 7 gives 0.7.
 */
using UnityEngine;

public class SoundEffectsController : MonoBehaviour
{
		private float maxVolumeLevel = 10f;
		private float musicVolumeLevel;
		private float effectsVolumeLevel;
	
	

		public AudioSource audioSource_BackgroundMusic;
		public AudioSource audioSource_BackgroundMusicFinale;

		public AudioSource audioSource_EffectsAlwaysWithTheOnlyCamera;

		public AudioClip audioClipClickButtonSound1;
		public AudioClip audioClipClickCheckBoxSound1;
		public AudioClip audioClipUnClickCheckBoxSound1;
		public AudioClip audioClipDropDownBoxClicked;

		public AudioClip audioClipResult00;
		public AudioClip audioClipResult01;
		public AudioClip audioClipResult02;
		public AudioClip audioClipResult03;
		
		public AudioClip audioClipWin01;
		public AudioClip audioClipLose01;

		Message message;



		void Start ()
		{
				Message.Broadcast += OnBroadcast;
		
				// Raised after subscribing, so this object's own handler applies the stored music
				// level at startup, starting or muting the background music.
				new Message ("messageChangedMusicVolume");

				effectsVolumeLevel = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);

				// Writing the value back saves the default of 5 when no effects level has been
				// stored yet.
				PlayerPrefs.SetInt ("prefsEffectsVolume", (int)effectsVolumeLevel);
		}


		void OnBroadcast (Message message)
		{
				switch (message.type) {
				case Message.MessageType.Text:
						HandleTextMessage (message);
						break;
				case Message.MessageType.ButtonClicked:
						// A ButtonClicked message is cast to Message_ButtonClicked to reach its
						// control and mouse event. Message types other than these two are ignored.
						OnClick_Button ((message as Message_ButtonClicked).control, (message as Message_ButtonClicked).mouseEvent);
						break;
			
				}
		}

		private void HandleTextMessage (Message message)
		{
				switch (message.text) {
				case "removeYourselfFromTheBroadcast":
						Message.Broadcast -= OnBroadcast;
						break;

				case "messageChangedMusicVolume":
						musicVolumeLevel = PlayerPrefs.GetInt ("prefsMusicVolume", 5);
						PlayerPrefs.SetInt ("prefsMusicVolume", (int)musicVolumeLevel);
			
						// A level of 0 stops the music outright instead of playing it at zero
						// volume.
						if (musicVolumeLevel == 0) {
								audioSource_BackgroundMusic.Stop ();
						} else {
								if (!audioSource_BackgroundMusic.isPlaying) {
										// A fresh start jumps to a random point in the clip: 0.25
										// of a 120 s clip starts at 30 s. If the music is already
										// playing, only its volume changes.
										float randomStart = Random.Range (0, 1.0f);
										audioSource_BackgroundMusic.time = (audioSource_BackgroundMusic.clip.length) * randomStart;
										audioSource_BackgroundMusic.Play ();
								}
								audioSource_BackgroundMusic.volume = (musicVolumeLevel / maxVolumeLevel);
						}
			
						break;
	
				case "messageChangedEffectsVolume":
						effectsVolumeLevel = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);
						PlayerPrefs.SetInt ("prefsEffectsVolume", (int)effectsVolumeLevel);
						
						// Playing the click at the new level makes the change audible; at level 0
						// nothing plays.
						if (effectsVolumeLevel > 0) {
				
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipClickButtonSound1, effectsVolumeLevel / maxVolumeLevel);
						}
			
						break;
		

				case "messageCheckBoxClicked":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipClickCheckBoxSound1, effectsVolumeLevel / maxVolumeLevel);
						}
			
						break;


				case "messageCheckBoxUnClicked":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipUnClickCheckBoxSound1, effectsVolumeLevel / maxVolumeLevel);
						}
			
						break;



				case "messageDropDownBoxClicked":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipDropDownBoxClicked, effectsVolumeLevel / maxVolumeLevel);
						}
			
						break;
		

				// Zero and Bad share the lowest result clip, and Good, Great and Excellent use the
				// next three in order.
				case "displayLastHitScore_Zero":
				case "displayLastHitScore_Bad":
						if (effectsVolumeLevel > 0) {
				
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipResult00, effectsVolumeLevel / maxVolumeLevel);
						}
						break;

				case "displayLastHitScore_Good":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipResult01, effectsVolumeLevel / maxVolumeLevel);
						}
						break;

				case "displayLastHitScore_Great":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipResult02, effectsVolumeLevel / maxVolumeLevel);
						}
						break;

				case "displayLastHitScore_Excellent":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipResult03, effectsVolumeLevel / maxVolumeLevel);
						}
						break;
		
				case "messageHumanPlayerWon":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipWin01, effectsVolumeLevel / maxVolumeLevel);
						}
						break;
		

				case "messageHumanPlayerLost":
						if (effectsVolumeLevel > 0) {
								
								audioSource_EffectsAlwaysWithTheOnlyCamera.Stop ();
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipLose01, effectsVolumeLevel / maxVolumeLevel);
						}
						break;

				case "messageShowFinale":
						// Background music stops whatever the level. The finale source is
						// activated, and it starts after a 3 s delay only when the music level is
						// above zero and it is not already playing. musicVolumeLevel holds the
						// last value applied by messageChangedMusicVolume.
						audioSource_BackgroundMusic.Stop ();
						Debug.Log ("---received: messageShowFinale");
						if (musicVolumeLevel > 0) {
								Debug.Log ("---musicVolumeLevel > 0");
								audioSource_BackgroundMusicFinale.gameObject.SetActive (true);
								audioSource_BackgroundMusicFinale.volume = (musicVolumeLevel / maxVolumeLevel);
								if (!audioSource_BackgroundMusicFinale.isPlaying) {
										Debug.Log ("---!audioSource_BackgroundMusicFinale.isPlaying");
										audioSource_BackgroundMusicFinale.PlayDelayed (3);
								}
						}
						break;
				}
		}


		void OnClick_Button (dfControl control, dfMouseEventArgs mouseEvent)
		{
						
			
				// Every button except the zoom and draw-bow HUD buttons clicks when the effects
				// level is above zero.
				if (effectsVolumeLevel > 0) {
						if (mouseEvent.Source.name != "hud_Button_Zoom" && mouseEvent.Source.name != "hud_Button_DrawBow") {
								audioSource_EffectsAlwaysWithTheOnlyCamera.GetComponent<AudioSource> ().PlayOneShot (audioClipClickButtonSound1, effectsVolumeLevel / maxVolumeLevel);

						}
				}

			
				// Each volume button reads the stored level, steps it by one within 0 to 10, saves
				// it and raises a change message. At a limit, such as plus at 10, nothing is saved
				// or sent.
				switch (mouseEvent.Source.name) {
				case "button_music_volume_plus":
						int tempMusicVolumeLevelPlus = PlayerPrefs.GetInt ("prefsMusicVolume", 5);
						if (tempMusicVolumeLevelPlus < 10) {	
								tempMusicVolumeLevelPlus = tempMusicVolumeLevelPlus + 1;
								PlayerPrefs.SetInt ("prefsMusicVolume", tempMusicVolumeLevelPlus);
					
								// Creating the message is what broadcasts it.
								new Message ("messageChangedMusicVolume");
						}
				
						break;
	
				case "button_music_volume_minus":
						int tempMusicVolumeLevelMinus = PlayerPrefs.GetInt ("prefsMusicVolume", 5);
						if (tempMusicVolumeLevelMinus > 0) {	
								tempMusicVolumeLevelMinus = tempMusicVolumeLevelMinus - 1;
								PlayerPrefs.SetInt ("prefsMusicVolume", tempMusicVolumeLevelMinus);
					
								new Message ("messageChangedMusicVolume");
						}
						break;
		
	
				// The messageChangedEffectsVolume case above applies this change. SheepController
				// also rereads the same key when it receives that message.
				case "button_effects_volume_plus":
						int tempEffectsVolumeLevelPlus = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);
						if (tempEffectsVolumeLevelPlus < 10) {	
								tempEffectsVolumeLevelPlus = tempEffectsVolumeLevelPlus + 1;
								PlayerPrefs.SetInt ("prefsEffectsVolume", tempEffectsVolumeLevelPlus);
					
								new Message ("messageChangedEffectsVolume");
						}
						break;
	
				case "button_effects_volume_minus":
						int tempEffectsVolumeLevelMinus = PlayerPrefs.GetInt ("prefsEffectsVolume", 5);
						if (tempEffectsVolumeLevelMinus > 0) {	
								tempEffectsVolumeLevelMinus = tempEffectsVolumeLevelMinus - 1;
								PlayerPrefs.SetInt ("prefsEffectsVolume", tempEffectsVolumeLevelMinus);
					
								new Message ("messageChangedEffectsVolume");
						}
						break;
					
				}
		}
}
