/*
 * Drives a bow-aiming rig: each frame the owner calls OnControlledUpdate, which reads touch,
 * mouse, accelerometer or gyroscope input (chosen by UpdateControlType from PlayerPrefs and device
 * support) to turn this transform, then advances the bow-draw and camera-zoom state machines.
 * Holding the draw input raises bowDraw_Percent over time; releasing it fires through LevelMaster
 * with speed scaled by that percent, then starts a short reload. Zooming narrows the camera's
 * field of view and shrinks and fades in the crosshair in step. HUD buttons and broadcast text
 * messages set the shared flags these steps read, and SetToRelaxed puts everything back to rest.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Camera-Control/Mouse Look")]

public class ArrowBotControls : MonoBehaviour {
	
	// rotate control
	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 5F;
    public float sensitivityY = 5F;
	
    public float minimumX = -15F;
    public float maximumX = 45F;
	
    public float minimumY = -20F;
    public float maximumY = 20F;
	
	float rotationX = 0F;
	float rotationY = 0F;
	float deltaX = 0F;
	float deltaY = 0F;
	
	float inputGetAxisMouseX = 0;
	float inputGetAxisMouseY = 0;
	
	// draw bow
	public float old_bowDraw_Percent = 0;
	/// <summary>
	/// Draw progress, kept in 0..1; it scales both the shot speed and, for touch aiming, how much
	/// finer the rotation becomes.
	/// </summary>
	public float bowDraw_Percent = 0;
	public float bowDraw_Duration_Human = 1;
	public float bowDraw_Duration_AI = 1;
	public float bowDraw_Duration_FastAI;
	
	float bowDraw_TimeStart;
	
	public dfSprite strengthBar_Filled;

	public bool onlyWhenMouseIsDown = true;
	
	private bool currentPlayerIsHuman;
	
	
	// reload
	public float reload_Percent = 1;
	/// <summary>
	/// A full reload takes this many seconds; drawing is blocked until reload_Percent reaches 1.
	/// </summary>
	float reload_Duration = .3f;
	
	public bool reloading = false;
	
	
	// zoom
	public bool does_ZoomOnTarget = true;
	public float zoom_Target = 50;
	public float zoom_Current = 50;
	
	float zoom_TimeStart;
	public bool zoomingOut = false;
	public bool zoomingIn = false;
	float zoomIn_Duration = 1.5f;
	float zoomOut_Duration = 0.3f;
	
	float zoomInValue = 15;
	float zoomOutValue = 50;
	
	float zoom_PercentComplete = 0;
	
	/// <summary>
	/// Crosshair scale when fully zoomed in and fully out; it is interpolated with
	/// zoom_PercentComplete just as the field of view runs from zoomOutValue to zoomInValue.
	/// </summary>
	float crossHair_Zoom_InValue = 0.105f;
	float crossHair_Zoom_OutValue = 0.5f;
	float crossHair_Zoom_Current = 0.5f;
	
	/// <summary>
	/// The zoom level reached on the last zoom-in frame; zoom-out starts from it and scales its
	/// duration by it.
	/// </summary>
	float zoomIn_PercentComplete_Previous = 0;
	
	float crossHairRatio = 0.0035f;
	
	Color tempColor;
	
	private bool shouldZoomIn = false;
	private bool shouldDrawBow = false;
	
	public dfButton buttonDrawBow;
	public dfButton buttonZoom;
	
	private bool useDrawBowButton = true;
	
	private bool button_DrawBow_IsMouseDown = false;
	private bool button_Zoom_IsMouseDown = false;
	
	Quaternion camDirWhenFirstClicked;
	
	Message tempMessage;
	
	LevelMaster lm;
	
	int currentFirePoint = 0;
	List<Transform> firePoints = new List<Transform>();
	/// <summary>
	/// Count of children under "FirePoints"; advanceFirePoint wraps currentFirePoint at this value.
	/// </summary>
	int numFirePoints = 1;
	
	Transform crossHair;
	public Texture crossHair01;
	public Texture crossHair02;
	public Texture crossHair03;
	
	public Camera theCamera;
	
	public bool drawingBow = false;
	
	float reload_TimeStart;
	
	float fireStrength_Max = 45;
	
	/// <summary>
	/// Holds one of the Types zoom constants (zoomingIn, zoomedAllTheWayIn, zoomingOut,
	/// zoomedAllTheWayOut), set by Update_ZoomOnTarget.
	/// </summary>
	int state_BowZoom = 0;
	
	private ScoreKeeper scoreKeeper;
	
	private int controlType;
	
	
	public GameObject levelMaster;
	
	
	
	// Low pass filter
  private float accelerometerUpdateInterval = 1.0f / 60.0f;
  // The greater the value of LowPassKernelWidthInSeconds, the slower the
  // filtered value will converge towards current input sample (and vice versa).
  private float lowPassKernelWidthInSeconds = 1.0f;
  /// <summary>
  /// Fraction of the gap to the new accelerometer reading closed on each call; with the values
  /// above it is 1/60.
  /// </summary>
  float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	
	private GyroController gyroController;
	
	private Gyroscope gyro;
	
	private Quaternion rotFix;
	
	
	/// <summary>
	/// Not a Unity message, so it runs only when another component calls it. Every path sets
	/// shouldDrawBow and shouldZoomIn before Update_BowDrawPercent and Update_ZoomOnTarget run,
	/// because those two read the flags on the same frame.
	/// </summary>
	public void OnControlledUpdate () {
		
		if( useDrawBowButton == false ) {
			if( onlyWhenMouseIsDown == true ) {
				if( Input.GetMouseButton(0) ) {
					shouldDrawBow = true;
					shouldZoomIn = true;
					
					Update_MouseRotation();
				}
				else {
					shouldDrawBow = false;
					shouldZoomIn = false;
				}
			}
			else {
				shouldDrawBow = true;
				shouldZoomIn = true;
				
				Update_MouseRotation();
			}
			
			Update_BowDrawPercent();
			Update_ZoomOnTarget();
		}
		else {
			// Touch: a finger held anywhere turns the view unless it started on the draw button;
			// lifting every finger clears both button flags, because under touch leaving the draw
			// button does not clear it.
			if( controlType == Types.controlType_Touch ) {
				if( Input.GetMouseButton(0) ) {
					
					if( button_DrawBow_IsMouseDown == false ) {
						
						Update_MouseRotation();
					}
				}
				else {
					shouldDrawBow = false;
					shouldZoomIn = false;
					
					button_DrawBow_IsMouseDown = false;
					button_Zoom_IsMouseDown = false;
				}
				
				
				if( button_DrawBow_IsMouseDown == true ) {
					shouldDrawBow = true;
					shouldZoomIn = true;
					
					Update_MouseRotation();
				}
				
				Update_BowDrawPercent();
				Update_ZoomOnTarget();
			}
			else {
				// Reattaches the gyro when a shot has detached it, resetting the camera first so
				// aiming starts from a known rotation.
				if( controlType == Types.controlType_Gyroscope && gyroController.IsGyroAttached() == false ) {
					gyroController.DetachGyro();
					gyroController.ResetCameraRotation();
					gyroController.AttachGyro();
				}
				
				Update_MouseRotation();
				
				if( button_DrawBow_IsMouseDown == true ) {
					shouldDrawBow = true;
				}
				else {
					shouldDrawBow = false;
				}
				
				if( button_Zoom_IsMouseDown == true ) {
					shouldZoomIn = true;
				}
				else {
					shouldZoomIn = false;
				}
				
				
				Update_BowDrawPercent();
				Update_ZoomOnTarget();
			}
			
			
			// A pressed button is hidden (opacity 0) and shown again on release.
			if( button_DrawBow_IsMouseDown == true ) {
				buttonDrawBow.Opacity = 0;
			}
			else {
				buttonDrawBow.Opacity = 1;
			}
			
			if( button_Zoom_IsMouseDown == true ) {
				buttonZoom.Opacity = 0;
			}
			else {
				buttonZoom.Opacity = 1;
			}
			
		}
		
	}//end OnControlledUpdate
	
	
	public void SetScoreKeeper(ScoreKeeper sc) {
		scoreKeeper = sc;
	}
	
	
	/// <summary>
	/// lm must be found before SetToRelaxed runs, since that method does nothing while lm is null.
	/// Fire-point children must be named "0", "1", … in order, or the FindChild lookup fails.
	/// </summary>
	void Start() {
		
		Message.Broadcast += OnBroadcast;
		
		lm = (LevelMaster)GameObject.FindWithTag("GameController").GetComponent("LevelMaster");
		
		Transform firePointsTransform = transform.FindChild("FirePoints");
		
		numFirePoints = firePointsTransform.childCount;
		
		for( int i=0 ; i<numFirePoints ; i++ ) {
			firePoints.Add( firePointsTransform.FindChild(i.ToString()).transform );
		}
		
		
		crossHair = transform.FindChild("CrossHair");
		
		// Default 1; a stored value other than 1, 2 or 3 leaves the material's texture unchanged.
		int theChosen = PlayerPrefs.GetInt("crossHairChosen", 1);
		switch( theChosen ) {
			case 1 :
				crossHair.GetComponent<Renderer>().materials[0].SetTexture( "_MainTex", crossHair01 );
				break;
			case 2 :
				crossHair.GetComponent<Renderer>().materials[0].SetTexture( "_MainTex", crossHair02 );
				break;
			case 3 :
				crossHair.GetComponent<Renderer>().materials[0].SetTexture( "_MainTex", crossHair03 );
				break;
		}
		
		
		
		
		if ( rigidbody ) {
        	rigidbody.freezeRotation = true;
      	}
		
		
		// gyroController stays null on devices without a gyroscope; UpdateControlType never
		// selects the gyroscope mode there.
		if( SystemInfo.supportsGyroscope ) {
			gyroController = GetComponent<GyroController>();
		}
		
		
		SetToRelaxed();
		
		UpdateControlType();
	}//end Start
	
	void OnBroadcast(Message message) {
		switch( message.type ) {
	    	case Message.MessageType.Text:
				HandleTextMessage( message );
				break;
			case Message.MessageType.ButtonClicked:
				OnClick_Button( ((Message_ButtonClicked)message).control, ((Message_ButtonClicked)message).mouseEvent );
				break;
		}
	}//end OnBroadcast
	
	private void HandleTextMessage( Message message ) {
		switch( message.text ) {
			// Unsubscribes so this component no longer receives broadcasts.
			case "removeYourselfFromTheBroadcast" :
				Message.Broadcast -= OnBroadcast;
				break;
			case "controlTypeChanged" :
				UpdateControlType();
				break;
			
			case "setBowToRelaxed" :
				SetToRelaxed();
				break;
				
			// Refreshes the human flag, which decides whether the strength bar follows the draw.
			case "switchToNextPlayer" :
				currentPlayerIsHuman = scoreKeeper.GetIsCurrentPlayerHuman();
				break;
			
			case "messageRestartedFromQuittingDuringAGame" :
				currentPlayerIsHuman = scoreKeeper.GetIsCurrentPlayerHuman();
				break;
		}
	}//end HandleTextMessage
	
	
	/// <summary>
	/// Only the press is recorded here; the MouseUp and MouseLeave handlers below and
	/// OnControlledUpdate clear the flags.
	/// </summary>
	public void OnClick_Button( dfControl control, dfMouseEventArgs mouseEvent ) {
		switch( mouseEvent.Source.name ) {
			case "hud_Button_DrawBow" :
				button_DrawBow_IsMouseDown = true;
				break;
			case "hud_Button_Zoom" :
				button_Zoom_IsMouseDown = true;
				break;
		}
	}//end OnClick_Button
	
	/// <summary>
	/// Cycles the index, e.g. with 3 fire points it goes 0, 1, 2, 0.
	/// </summary>
	private void advanceFirePoint() {
		currentFirePoint++;
		if( currentFirePoint >= numFirePoints ) {
			currentFirePoint = 0;
		}
	}//end advanceFirePoint
	
	
	public void Button_DrawBow_OnMouseUp( dfControl control, dfMouseEventArgs mouseEvent ) {
		button_DrawBow_IsMouseDown = false;
	}//end Button_DrawBow_OnMouseUp
	
	/// <summary>
	/// Under touch, sliding off the draw button keeps the bow drawn; OnControlledUpdate clears the
	/// flag once the touch ends.
	/// </summary>
	public void Button_DrawBow_OnMouseLeave( dfControl control, dfMouseEventArgs mouseEvent ) {
		if( controlType == Types.controlType_Touch ) {
			
		}
		else {
			button_DrawBow_IsMouseDown = false;
		}
	}//end Button_DrawBow_OnMouseLeave
	
	
	public void Button_Zoom_OnMouseUp( dfControl control, dfMouseEventArgs mouseEvent ) {
		button_Zoom_IsMouseDown = false;
	}//end Button_Zoom_OnMouseUp
	
	public void Button_Zoom_OnMouseLeave( dfControl control, dfMouseEventArgs mouseEvent ) {
		button_Zoom_IsMouseDown = false;
	}//end Button_Zoom_OnMouseLeave
	
	
	/// <summary>
	/// Four-way state machine checked in order: draw while held and not full, hold at full, fire on
	/// release if any draw exists, otherwise advance the reload. While reloading only the last
	/// branch runs.
	/// </summary>
	private void Update_BowDrawPercent() {
		if( shouldDrawBow == true && bowDraw_Percent < 1 && reloading == false ) {
			if( drawingBow == false ) {
				new Message("startingToDrawBow");
				bowDraw_TimeStart = Time.time;
				drawingBow = true;
				
				// The level state number is passed through as given.
				lm.SetLevelState ( 12 );
				
				lm.StartingToDrawBow();
			}
			
			float startValue = 1;
			float timeDiff = Time.time - bowDraw_TimeStart;
			float duration = bowDraw_Duration_Human;
			float tempB = 0;
			
			// Linear ramp from the start time, e.g. duration 1 and 0.4 s held gives 0.4; it is
			// capped at 1 below.
			bowDraw_Percent = startValue * timeDiff / ( duration ) + tempB;
			
			if( bowDraw_Percent > 1 ) {
				bowDraw_Percent = 1;
			}
			
			if( currentPlayerIsHuman == true ) {
				strengthBar_Filled.FillAmount = bowDraw_Percent;
			}
		}
		else if( shouldDrawBow == true && reloading == false ) {
			drawingBow = false;
		}
		else if( shouldDrawBow == false && bowDraw_Percent > 0 && reloading == false ) {
			// The gyro is detached for the shot; OnControlledUpdate reattaches it on the next
			// non-touch frame.
			if( controlType == Types.controlType_Gyroscope ) {
				gyroController.DetachGyro();
			}
			
			fireArrow();
			
			bowDraw_Percent = 0;
			drawingBow = false;
			reloading = true;
			reload_Percent = 0;
			
			reload_TimeStart = Time.time;
		}
		else if( reloading == true ) {
			float startValue = 1;
			float timeDiff = Time.time - reload_TimeStart;
			float duration = reload_Duration;
			float tempB = 0;
			
			// E.g. 0.15 s into the 0.3 s reload gives 0.5.
			reload_Percent = startValue * timeDiff / ( duration ) + tempB;
			
			if( reload_Percent >= 1 ) {
				reload_Percent = 1;
				reloading = false;
			}
		}
	}//end Update_BowDrawPercent
	
	private void fireArrow() {
		Vector3 firePos = transform.position;
		Quaternion fireRot = transform.rotation;
		
			// Velocity is forward times 45 times the draw, e.g. half draw gives speed 22.5.
			lm.FireProjectile(
				0,
				transform.forward * fireStrength_Max * bowDraw_Percent,
				firePos,
				fireRot,
				Projectile.smartType_Dumb,
				Vector3.zero,
				0, 0
			);
		
		advanceFirePoint();
	}//end fireArrow
	
	public float GetFireStrengthMax() {
		return fireStrength_Max;
	}//end GetFireStrengthMax
	
	
	
	/// <summary>
	/// Zoom-in runs over 1.5 s from the moment it starts; zoom-out runs back down from the level
	/// reached. A press during zoom-out is ignored until zoom-out finishes, because the first two
	/// branches need zoomingOut false.
	/// </summary>
	private void Update_ZoomOnTarget() {
		if( does_ZoomOnTarget == false ) {
			return;
		}
		
		if( shouldZoomIn == true && zoomingOut == false && zoom_PercentComplete < 1 ) {
			if( zoomingIn == false ) {
				zoom_TimeStart = Time.time;
				zoomingIn = true;
			}
			
			float startValue = 1;
			float timeDiff = Time.time - zoom_TimeStart;
			float duration = zoomIn_Duration;
			float tempB = 0;
			
			zoom_PercentComplete = startValue * timeDiff / ( duration ) + tempB;
			
			if( zoom_PercentComplete > 1 ) {
				zoom_PercentComplete = 1;
			}
			
			// E.g. 0.6 s into zoom-in: percent 0.4, field of view 50 - 35 × 0.4 = 36, crosshair
			// scale 0.5 - 0.395 × 0.4 = 0.342.
			zoom_Current       = zoomOutValue       - ( zoomOutValue       - zoomInValue       ) * zoom_PercentComplete;
			theCamera.fieldOfView = zoom_Current;
			
			
			
			crossHair_Zoom_Current       = crossHair_Zoom_OutValue       - ( crossHair_Zoom_OutValue       - crossHair_Zoom_InValue       ) * zoom_PercentComplete;
			crossHair.localScale = new Vector3(crossHair_Zoom_Current, crossHair_Zoom_Current, 1);
			
			
			tempColor = crossHair.GetComponent<MeshRenderer>().materials[0].color;
			// Crosshair opacity equals the zoom percent, so it is invisible when fully zoomed out.
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color( tempColor.r, tempColor.g, tempColor.b, zoom_PercentComplete );
			
			
			if( state_BowZoom != Types.zoomingIn ) {
				state_BowZoom = Types.zoomingIn;
			}
			
			zoomIn_PercentComplete_Previous = zoom_PercentComplete;
		}
		else if( shouldZoomIn == true && zoomingOut == false ) {
			zoomingIn = false;
			
			state_BowZoom = Types.zoomedAllTheWayIn;
		}
		else if( zoom_PercentComplete > 0 ) {
			zoomingIn = false;
			
			if( zoomingOut == false ) {
				zoom_TimeStart = Time.time;
				zoomingOut = true;
			}
			
			float startValue = 1 * zoomIn_PercentComplete_Previous;
			
			float timeDiff = Time.time - zoom_TimeStart;
			
			float duration = zoomOut_Duration * zoomIn_PercentComplete_Previous;
			
			float tempB = 0;
			
			// Scaling both the start and the duration by the previous level keeps the zoom-out
			// rate at one full range per 0.3 s. E.g. from 0.5 the duration is 0.15 s, and after
			// 0.075 s the percent is 0.5 - 0.5 × 0.075 / 0.15 = 0.25.
			zoom_PercentComplete = startValue - ( startValue * timeDiff / ( duration ) + tempB );
			
			if( zoom_PercentComplete < 0 ) {
				zoom_PercentComplete = 0;
				zoomIn_PercentComplete_Previous = 0;
			}
			
			zoom_Current       = zoomOutValue       - ( zoomOutValue       - zoomInValue       ) * zoom_PercentComplete;
			theCamera.fieldOfView = zoom_Current;
			
			
			
			crossHair_Zoom_Current       = crossHair_Zoom_OutValue       - ( crossHair_Zoom_OutValue       - crossHair_Zoom_InValue       ) * zoom_PercentComplete;
			crossHair.localScale = new Vector3(crossHair_Zoom_Current, crossHair_Zoom_Current, 1);
			
			
			tempColor = crossHair.GetComponent<MeshRenderer>().materials[0].color;
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color( tempColor.r, tempColor.g, tempColor.b, zoom_PercentComplete );
			
			
			if( zoom_PercentComplete == 0 ) {
				zoomingOut = false;
				
				if( state_BowZoom != Types.zoomedAllTheWayOut ) {
					state_BowZoom = Types.zoomedAllTheWayOut;
				}
			}
			else {
				if( state_BowZoom != Types.zoomingOut ) {
					state_BowZoom = Types.zoomingOut;
				}
			}
			
		}
		else if( state_BowZoom != Types.zoomedAllTheWayOut ) {
			state_BowZoom = Types.zoomedAllTheWayOut;
		}
	}//end Update_ZoomOnTarget
	
	
	private void UpdateControlType() {
		// Defaults to the gyroscope. An unsupported choice falls back to the other sensor, then to
		// touch, and the fallback is saved so later reads agree.
		controlType = PlayerPrefs.GetInt("controlTypeChosen",Types.controlType_Gyroscope);
		
		
		if( controlType == Types.controlType_Gyroscope && !SystemInfo.supportsGyroscope ) {
			if( !SystemInfo.supportsAccelerometer ) {
				controlType = Types.controlType_Touch;
			}
			else {
				controlType = Types.controlType_Accelerometer;
			}
			
			PlayerPrefs.SetInt("controlTypeChosen", controlType);
		}
		else if( controlType == Types.controlType_Accelerometer && !SystemInfo.supportsAccelerometer ) {
			if( !SystemInfo.supportsGyroscope ) {
				controlType = Types.controlType_Touch;
			}
			else {
				controlType = Types.controlType_Gyroscope;
			}
			
			PlayerPrefs.SetInt("controlTypeChosen", controlType);
		}
		
		// Input.gyro must be enabled before gyroscope readings are produced.
		if( SystemInfo.supportsGyroscope && controlType == Types.controlType_Gyroscope ) {
			if( Input.gyro.enabled == false ) {
				Input.gyro.enabled = true;
			}
		}
	}//end UpdateControlType
	
	
	
	
	private void Update_MouseRotation() {
		if( controlType == Types.controlType_Touch ) {
			if( axes == RotationAxes.MouseXAndY ) {
				// Read the mouse input axis
				
				if( bowDraw_Percent == 0 && useDrawBowButton == false ) {
					rotationX = 0;
					rotationY = 0;
				}
				else {
					inputGetAxisMouseY = Input.GetAxis("Mouse Y");
					inputGetAxisMouseX = Input.GetAxis("Mouse X");
					// Sensitivity falls from 3 at no draw to 0.6 at full draw (3 - 2.4 × percent),
					// so aim gets finer as the bow is drawn. Vertical mouse movement feeds pitch
					// and horizontal feeds yaw.
					deltaX = inputGetAxisMouseY * (1 * 3 - 0.8f * 3 * bowDraw_Percent);
					deltaY = inputGetAxisMouseX * (1 * 3 - 0.8f * 3 * bowDraw_Percent);
					
					
					// Limits each frame's turn to 5 degrees on each axis.
					if( deltaY > 5 ) {
						deltaY = 5;
					}
					else if( deltaY < -5 ) {
						deltaY = -5;
					}
					
					if( deltaX > 5 ) {
						deltaX = 5;
					}
					else if( deltaX < -5 ) {
						deltaX = -5;
					}
					
					rotationX += deltaX;
					
					rotationY += deltaY;
				}
				
				// Pitch is negated so that moving up tilts the view upward.
				transform.localEulerAngles = new Vector3(-rotationX, rotationY, 0);
			}
			else if (axes == RotationAxes.MouseX)
	        {
	            rotationX += Input.GetAxis("Mouse Y") * sensitivityX;
	
	            transform.localEulerAngles = new Vector3(-rotationX, 0, 0);
	        }
			else
			{
				rotationY += Input.GetAxis("Mouse X") * sensitivityY;
				
				transform.localEulerAngles = new Vector3(0, rotationY, 0);
			}
		}
		else if( controlType == Types.controlType_Accelerometer ) {
			if( bowDraw_Percent == 0 && useDrawBowButton == false ) {
				rotationX = 0;
				rotationY = 0;
			}
			else {
				lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
				lowPassValue.x = Mathf.Lerp( lowPassValue.x, Input.acceleration.x, lowPassFilterFactor );
				lowPassValue.z = Mathf.Lerp( lowPassValue.z, Input.acceleration.z, lowPassFilterFactor );
				
				// Tilt is mapped linearly to angle, e.g. a filtered z of -0.5 gives rotationX -45,
				// so the pitch applied is 45 degrees.
				rotationX = 90 * lowPassValue.z;
				
				rotationY = 90 * lowPassValue.x;
			}
			
			transform.localEulerAngles = new Vector3( -rotationX, rotationY, 0 );
			
			
		}
		else if( controlType == Types.controlType_Gyroscope ) {
			// definitely use gyro!
			gyroController.OnControlledUpdate();
		}
	}//end Update_MouseRotation
	
	/// <summary>
	/// Clears draw and zoom progress, faces straight ahead, widens the view fully and hides the
	/// crosshair. It leaves reload and zoomIn_PercentComplete_Previous as they were.
	/// </summary>
	public void SetToRelaxed() {
		
		if( lm == null ) {
			return;
		}
		
		zoomingIn = false;
		zoomingOut = false;
		
		zoom_Current = zoomOutValue;
		zoom_Target = zoom_Current;
		
		drawingBow = false;
		bowDraw_Percent = 0;
		
		zoom_PercentComplete = 0;
		
		// The strength bar is left untouched while the level is paused.
		if( lm.isPaused == false ) {
			strengthBar_Filled.FillAmount = 0;
		}
		
		rotationX = 0;
		rotationY = 0;
		
		transform.localEulerAngles = new Vector3(0, 0, 0);
		
		
		
		theCamera.fieldOfView = zoom_Current;
		
		
		
		// With the percent just set to 0 this gives the zoomed-out scale 0.5, and the alpha below
		// becomes 0.
		crossHair_Zoom_Current       = crossHair_Zoom_OutValue       - ( crossHair_Zoom_OutValue       - crossHair_Zoom_InValue       ) * zoom_PercentComplete;
		crossHair.localScale = new Vector3(crossHair_Zoom_Current, crossHair_Zoom_Current, 1);
		
		
		tempColor = crossHair.GetComponent<MeshRenderer>().materials[0].color;
		crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color( tempColor.r, tempColor.g, tempColor.b, zoom_PercentComplete );
	}//end SetToRelaxed
	
}
