/*
 * Drives the main camera, the crosshair and the screen fade for cut-scenes and shot views. Each
 * Show_CutScene_* method is called once per frame and returns true when its sequence is done. The
 * sequences step through timed stages kept in the shared first_1, first_2b, first_2d,
 * isStepComplete_* and timeToEndStep fields, so only one sequence should be in progress at a time.
 * The other methods place the camera directly: first-person at the bow position, the AI-shot
 * views, and following the arrow position from LevelMaster. A placement can parent the camera to
 * transformToParentCutSceneCameraTo when followTransformWithCutSceneCamera has been set through
 * the two setters.
 */
using UnityEngine;

public partial class CameraController : MonoBehaviour {

	/// <summary>
	/// Resets the field of view so an earlier zoom doesn't carry over, places the camera at a fixed
	/// local position, aims it at the LookAtTarget component's target, then moves cam_LookAtTarget
	/// to the given point.
	/// </summary>
	public void Show_CutScene_Opening(Vector3 passedLookAtTargetPosition)
	{
		new Message("showSplashScreen_PreGame_RightAway");
		
		camera_Main.fieldOfView=fieldOfView_Original;
		
		go_Camera_Main.transform.localPosition=new Vector3(3.0f,8.0f,-25.0f);
		go_Camera_Main.transform.LookAt(go_Camera_Main.GetComponent<LookAtTarget>().target);

		cam_LookAtTarget.position=passedLookAtTargetPosition;

	
	}
	
	/// <summary>
	/// Makes the next Show_CutScene_* call start its sequence again from the first stage.
	/// </summary>
	public void SetFirstTimeToTrue()
	{
		first_1=true;	
	}
	
	public bool Show_CutScene_Score(Vector3 focusPoint, int scoreType)
	{
		// The first call of a run resets every stage flag and both one-shot timers and records the
		// start time; with length_StepOne at 1.5, the camera move ends 1.5 s after this frame.
		if(first_1==true)
		{
			first_1=false;
			first_2b=true;
			first_2d=true;
			
			isStepComplete_2a=false;
			isStepComplete_2b=false;
			isStepComplete_2c=false;
			isStepComplete_2d=false;
			
			length_StepOne=1.5f;
			timeStepOneEnds = Time.time+length_StepOne;
			
			currentTime=Time.time;
			// These two values are equal here, and the stage below sets currentTime to the same
			// Time.time in this frame, which is how the gradual move detects its first call and
			// captures its starting values.
			timeStartingMovingCamera=currentTime;
		} 
		
		// Stage 1 runs every frame until timeStepOneEnds, fading the crosshair and easing the
		// camera toward its goal.
		if(Time.time <= timeStepOneEnds)
		{
			FadeOutCrossHairs();
			// Updated before the move, so each frame passes its own time.
			currentTime=Time.time;
			MoveCutSceneCameraToViewTargetBasedOnRound_Gradual(focusPoint, currentTime, timeStartingMovingCamera, timeStepOneEnds);
		}	
		else if(isStepComplete_2a==false)
		{
			// Stage 2a only marks itself done, which costs one frame.
			isStepComplete_2a=true;
		}		
		else if(isStepComplete_2b==false)
		{
			// The wait's end time is set once, on the stage's first frame, so later frames don't
			// push it back.
			if(first_2b==true)
			{
				first_2b=false;
				timeToEndStep = Time.time+0.5f;
			}
			
			if(Time.time >= timeToEndStep)//get to target, and wait a sec to admire the arrow in target
			{
				isStepComplete_2b=true;
			}
		}
		else if(isStepComplete_2c==false)
		{
			// A scoreType that matches none of the cases shows no score message, but the HUD
			// update is still sent.
			switch(scoreType)
			{
				case Types.scoreType_Zero:
					new Message("displayLastHitScore_Zero");
					break;
				case Types.scoreType_Bad:
					new Message("displayLastHitScore_Bad");
					break;
				case Types.scoreType_Normal:
					new Message("displayLastHitScore_Normal");
					break;
				case Types.scoreType_Good:
					new Message("displayLastHitScore_Good");
					break;
				case Types.scoreType_Great:
					new Message("displayLastHitScore_Great");
					break;
				case Types.scoreType_Excellent:
					new Message("displayLastHitScore_Excellent");
					break;
			}			
			
			new Message("updateHUD");
			isStepComplete_2c=true;
		}
		else if(isStepComplete_2d==false)
		{
			if(first_2d==true)
			{
				first_2d=false;
				timeToEndStep = Time.time+2.3f;
			}
			
			if(Time.time >= timeToEndStep)//wait in cut-scene a wee bit to admire the arrow in the target
			{
				isStepComplete_2d=true;
			}
		}	
		else
		{
			// Resetting first_1 lets the next call start a fresh run; with the waits, a run lasts
			// about 1.5 + 0.5 + 2.3 = 4.3 s, plus the frames spent on 2a, 2c and this final frame.
			first_1=true;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Runs the same stages as the score cut-scene, but after a 1 s crosshair fade the camera snaps
	/// instead of easing, and the normal score message is shown. first_1 is not reset on finishing,
	/// so every later call returns true until SetFirstTimeToTrue is called.
	/// </summary>
	public bool Show_CutScene_GameOver(Vector3 focusPoint)
	{
		if(first_1==true)
		{
			first_1=false;
			first_2b=true;
			first_2d=true;
			
			isStepComplete_2a=false;
			isStepComplete_2b=false;
			isStepComplete_2c=false;
			isStepComplete_2d=false;
			
			length_StepOne=1.0f;
			timeStepOneEnds = Time.time+length_StepOne;
		} 
		
		//Fade out the crosshair, perhaps the first  1 second, so the crosshair doesn't cover the bow!
		if(Time.time <= timeStepOneEnds)
		{
			FadeOutCrossHairs();
		}	//First move the camera to the target		
		else if(isStepComplete_2a==false)
		{
			MoveCutSceneCameraToViewTargetBasedOnRound(focusPoint);
			isStepComplete_2a=true;
		}		
		//Then wait a bit to admire the view
		else if(isStepComplete_2b==false)
		{
			if(first_2b==true)
			{
				first_2b=false;
				timeToEndStep = Time.time+0.5f;
			}
			
			if(Time.time >= timeToEndStep)//get to target, and wait a sec to admire the arrow in target
			{
				isStepComplete_2b=true;
			}
		}
		else if(isStepComplete_2c==false)
		{
			new Message("displayLastHitScore_Normal");	
			isStepComplete_2c=true;
		}
		else if(isStepComplete_2d==false)
		{
			if(first_2d==true)
			{
				first_2d=false;
				timeToEndStep = Time.time+2.3f;
			}
			
			if(Time.time >= timeToEndStep)//wait in cut-scene a wee bit to admire the arrow in the target
			{
				isStepComplete_2d=true;
			}
		}	
		else
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// The first call sets the end time to the current time and returns false. A call on a later
	/// frame finds Time.time past it, resets first_1 and returns true. Two calls within one frame
	/// both return false, because Time.time is equal to the end time, not greater.
	/// </summary>
	public bool Show_CutScene_Score_FastAI(Vector3 focusPoint)
	{
		if(first_1==true)
		{
			first_1=false;
			
			length_StepOne=0.0f;//don't wait, because it's just the fast AI move!!!
			timeStepOneEnds = Time.time+length_StepOne;
		} else
		{
			if(Time.time > timeStepOneEnds)
			{
				first_1=true;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Each call multiplies the crosshair alpha by 0.8 and snaps it to zero once it falls below
	/// 0.1; from 1.0, eleven calls reach about 0.086, the twelfth sets 0, and later calls return at
	/// once.
	/// </summary>
	void FadeOutCrossHairs()
	{
		//Adjust crosshairs alpha
		tempColor = crossHair.GetComponent<MeshRenderer>().materials[0].color;
		if(tempColor.a==0.0f)
		{
			return;
		}
		else if(tempColor.a<0.1f)
		{
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r,tempColor.g,tempColor.b,0.0f);
		} else
		{
			crossHair.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r,tempColor.g,tempColor.b,tempColor.a*0.8f);
		}
	}
	
	public void SetFollowTransformWithCutSceneCamera (bool passedBool)
	{
		followTransformWithCutSceneCamera=passedBool;		
	}
	
	public void SetTransformToParentCutSceneCameraTo (Transform passedTransform)
	{
		transformToParentCutSceneCameraTo=passedTransform;
	}
	
	/// <summary>
	/// Updates at most once per updateDelay (0.015 s). Each update aims at the arrow and moves the
	/// camera 10% of the distance to it, so 20 units away moves it 2. A narrowed field of view
	/// closes 6% of its gap to fieldOfView_Original, so 30 becomes 31.2.
	/// </summary>
	public void MoveFirstPersonCamera_TowardsArrowInFlight()
	{
		if(Time.time<timeOfNextUpdate)
		{
			return;
		}
				
		timeOfNextUpdate = Time.time+updateDelay;
		
		Vector3 locationOfArrowInFlight=lm.GetArrowInFlight_Position();
		go_Camera_Main.transform.LookAt(locationOfArrowInFlight);
		float distanceToArrow=Vector3.Distance (locationOfArrowInFlight, go_Camera_Main.transform.position);
		go_Camera_Main.transform.Translate(Vector3.forward*distanceToArrow*0.1f);

		float temp;
		float sub;
			
		temp = camera_Main.fieldOfView;
		if(temp < fieldOfView_Original)
		{
			sub = fieldOfView_Original-temp;
			camera_Main.fieldOfView	= temp +sub*0.06f;
		}
	}
	
	/// <summary>
	/// Snaps the camera to the focus point, or the followed transform, plus the round's offset at a
	/// fixed angle, and turns LookAtTarget off so it doesn't re-aim. The move happens only when the
	/// camera is more than 1 unit from that spot, so repeat calls leave it in place.
	/// </summary>
	public void MoveCutSceneCameraToViewTargetBasedOnRound(Vector3 focusPoint)
	{
		go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
		
		camera_Main.fieldOfView=fieldOfView_Original;
		
		Vector3 offset = GetOffsetFromTargetForCurrentRound();

		if(followTransformWithCutSceneCamera==true)
		{
			// Once parented, the camera moves with the followed transform; the world position set
			// afterward puts it at the computed spot.
			go_Camera_Main.transform.parent=transformToParentCutSceneCameraTo;
			
			if(Vector3.Distance(go_Camera_Main.transform.position,(transformToParentCutSceneCameraTo.position+offset))>1.0f)
			{
				go_Camera_Main.transform.eulerAngles=new Vector3(10f,-15f,0f);
				go_Camera_Main.transform.position=transformToParentCutSceneCameraTo.position+offset;
			}
		} else
		{
			go_Camera_Main.transform.parent=null;
			
			if(Vector3.Distance(go_Camera_Main.transform.position,(focusPoint+offset))>1.0f)
			{
				go_Camera_Main.transform.eulerAngles=new Vector3(10f,-15f,0f);
				go_Camera_Main.transform.position=focusPoint+offset;
			}			
		}
	}
	
	/// <summary>
	/// Blends field of view, Euler angles and position from values captured on the first call
	/// (currentTime equal to timeStarted) toward fieldOfView_Original, goal_CameraAngle and a fixed
	/// (3,3,-4) offset from the focus. If no call has currentTime equal to timeStarted, the initial
	/// and delta values are left over from the previous move.
	/// </summary>
	public void MoveCutSceneCameraToViewTargetBasedOnRound_Gradual(Vector3 focusPoint, float currentTime, float timeStarted, float timeFinished)
	{
		if(currentTime==timeStarted)
		{
			go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
	
			initial_FieldOfView=camera_Main.fieldOfView;
			delta_FieldOfView=fieldOfView_Original-initial_FieldOfView;
			
			initial_CameraAngle=go_Camera_Main.transform.eulerAngles;
			
			// Wrapping each delta into (-180,180) makes the rotation take the short way round: a
			// yaw of 300 against a goal of -30 gives -330, which becomes 30.
			delta_CameraAngle=goal_CameraAngle-initial_CameraAngle;
			if(delta_CameraAngle.x<=(-180.0f))
			{
				delta_CameraAngle.x=delta_CameraAngle.x+360.0f;
			} else if(delta_CameraAngle.x>=180.0f)
			{
				delta_CameraAngle.x=delta_CameraAngle.x-360.0f;			
			}
			
			if(delta_CameraAngle.y<=(-180.0f))
			{
				delta_CameraAngle.y=delta_CameraAngle.y+360.0f;
			} else if(delta_CameraAngle.y>=180.0f)
			{
				delta_CameraAngle.y=delta_CameraAngle.y-360.0f;			
			}
			
			if(delta_CameraAngle.z<=(-180.0f))
			{
				delta_CameraAngle.z=delta_CameraAngle.z+360.0f;
			} else if(delta_CameraAngle.z>=180.0f)
			{
				delta_CameraAngle.z=delta_CameraAngle.z-360.0f;			
			}
			
			initial_CameraPosition=go_Camera_Main.transform.position;
			if(followTransformWithCutSceneCamera==true)
			{
				go_Camera_Main.transform.parent=transformToParentCutSceneCameraTo;
				
				Vector3 offset = new Vector3(3.0f,3.0f,-4.0f);
				goal_CameraPosition=transformToParentCutSceneCameraTo.position+offset;
			} else
			{
				go_Camera_Main.transform.parent=null;
				
				Vector3 offset = new Vector3(3.0f,3.0f,-4.0f);
				goal_CameraPosition=focusPoint+offset;			
			}
			delta_CameraPosition=goal_CameraPosition-initial_CameraPosition;
		}

		
		//Now modify the camera's field of view, position, and angle, all at the same time, depending on the % of time [0,1] that has elapsed towards completion
		float animationTimeElapsed = currentTime - timeStarted;
		// The elapsed share of the span is clamped to [0,1], so 0.75 s into 1.5 s gives 0.5; it is
		// then reshaped by the easing function before all three properties are blended with it.
		float percentComplete = Mathf.Clamp01( animationTimeElapsed / (timeFinished-timeStarted) );
		
		percentComplete = easingFunction(0.0f, 1.0f, percentComplete);
		
		camera_Main.fieldOfView = initial_FieldOfView + (delta_FieldOfView*percentComplete);
		
		go_Camera_Main.transform.eulerAngles = initial_CameraAngle + (delta_CameraAngle*percentComplete);
		
		go_Camera_Main.transform.position = initial_CameraPosition + (delta_CameraPosition*percentComplete);
	}
	
	/// <summary>
	/// Snaps with a steeper angle (30,-30) and offset (3,4,-4); the position comes from focusPoint
	/// whether or not the camera is parented.
	/// </summary>
	void MoveCutSceneCameraToViewSpecialTarget(Vector3 focusPoint)
	{
		go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
		
		camera_Main.fieldOfView=fieldOfView_Original;
		
		if(followTransformWithCutSceneCamera==true)
		{
			go_Camera_Main.transform.parent=transformToParentCutSceneCameraTo;	
		} else
		{
			go_Camera_Main.transform.parent=null;		
		}

		go_Camera_Main.transform.eulerAngles=new Vector3(30f,-30f,0f);
			
		Vector3 offset = new Vector3(3.0f,4.0f,-4.0f);
		go_Camera_Main.transform.position=focusPoint+offset;
	}
	
	/// <summary>
	/// Runs the same stages with a 0.5 s crosshair fade and the special-target snap. Stage 2c sends
	/// no message, and as in the game-over cut-scene, first_1 stays false on finishing.
	/// </summary>
	public bool Show_CutScene_HitSpecialTarget(Vector3 focusPoint)
	{
		if(first_1==true)
		{
			first_1=false;
			first_2b=true;
			first_2d=true;
			
			isStepComplete_2a=false;
			isStepComplete_2b=false;
			isStepComplete_2c=false;
			isStepComplete_2d=false;
			
			length_StepOne=0.5f;
			timeStepOneEnds = Time.time+length_StepOne;
		} 
		
		//Fade out the crosshair, perhaps the first  1 second, so the crosshair doesn't cover the bow!
		if(Time.time <= timeStepOneEnds)
		{
			FadeOutCrossHairs();
		}	//First move the camera to the target		
		else if(isStepComplete_2a==false)
		{
			MoveCutSceneCameraToViewSpecialTarget(focusPoint);
			isStepComplete_2a=true;
		}		
		//Then wait a bit to admire the view
		else if(isStepComplete_2b==false)
		{
			if(first_2b==true)
			{
				first_2b=false;
				timeToEndStep = Time.time+0.5f;
			}
			
			if(Time.time >= timeToEndStep)//get to target, and wait a sec to admire the arrow in target
			{
				isStepComplete_2b=true;
			}
		}
		else if(isStepComplete_2c==false)
		{
			isStepComplete_2c=true;
		}
		else if(isStepComplete_2d==false)
		{
			if(first_2d==true)
			{
				first_2d=false;
				timeToEndStep = Time.time+2.3f;
			}
			
			if(Time.time >= timeToEndStep)//wait in cut-scene a wee bit to admire the arrow in the target
			{
				isStepComplete_2d=true;
			}
		}	
		else
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Parenting to cam_FirstPerson_Position and zeroing the local position and rotation make the
	/// camera match that transform and follow it.
	/// </summary>
	public void MoveCameraToFirstPersonView()
	{	
		camera_Main.fieldOfView=fieldOfView_Original;
		go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
		
		//Set the camera's position to the end of the bow!
		go_Camera_Main.transform.parent=cam_FirstPerson_Position.transform;
		go_Camera_Main.transform.localPosition=Vector3.zero;
		go_Camera_Main.transform.localRotation=Quaternion.identity;
	}
	
	/// <summary>
	/// Unparents the camera, places it at a fixed world offset from the first-person position and
	/// aims it at focusPoint.
	/// </summary>
	public void MoveCameraToWatchSlowAIShoot(Vector3 focusPoint)
	{
		go_Camera_Main.transform.parent=null;
		
		camera_Main.fieldOfView=fieldOfView_Original;
		go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
		
		Vector3 offset = new Vector3(4.0f,1.5f,-10.0f);
		go_Camera_Main.transform.position=cam_FirstPerson_Position.transform.position+offset;
		go_Camera_Main.transform.LookAt(focusPoint);
	}
	
	/// <summary>
	/// Only re-aims at the arrow; the camera's position is left unchanged.
	/// </summary>
	public void FollowArrowShotBySlowAI()
	{
		Vector3 locationOfArrowInFlight=lm.GetArrowInFlight_Position();
		go_Camera_Main.transform.LookAt(locationOfArrowInFlight);
	}
	
	/// <summary>
	/// Clearing this flag also makes later cut-scene moves use focusPoint rather than the followed
	/// transform.
	/// </summary>
	public void MoveCameraToWatchFastAIShoot(Vector3 focusPoint)
	{
		followTransformWithCutSceneCamera=false;
		
		go_Camera_Main.transform.parent=null;
		
		camera_Main.fieldOfView=fieldOfView_Original;
		go_Camera_Main.GetComponent<LookAtTarget>().useLookAtTarget=false;
		
		Vector3 offset = GetOffsetFromTargetForCurrentRound();
		go_Camera_Main.transform.eulerAngles=new Vector3(10f,-15f,0f);
		go_Camera_Main.transform.position=focusPoint+offset;
	}
	
	/// <summary>
	/// The sprite name picks the cover's color. The tween starts only when it isn't already
	/// playing, so calling a fade every frame doesn't restart it; every fade method below follows
	/// this pattern.
	/// </summary>
	public void FadeToWhite()
	{
		fadeCoverSprite.SpriteName="color04";
		if(fadeInCover.IsPlaying==false)
		{
			fadeInCover.Play();
		}
	}
	
	public void FadeFromWhite()
	{
		fadeCoverSprite.SpriteName="color04";
		if(fadeOutCover.IsPlaying==false)
		{
			fadeOutCover.Play();
		}
	}
	
	public void FadeToBlack()
	{
		fadeCoverSprite.SpriteName="color03";
		if(fadeInCover.IsPlaying==false)
		{
			fadeInCover.Play();
		}
	}
	
	public void FadeFromBlack()
	{
		fadeCoverSprite.SpriteName="color03";
		if(fadeOutCover.IsPlaying==false)
		{
			fadeOutCover.Play();
		}
	}
	
	public void FadeToTan()
	{
		fadeCoverSprite.SpriteName="color02";
		if(fadeInCover.IsPlaying==false)
		{
			fadeInCover.Play();
		}
	}
	
	public void FadeFromTan()
	{
		fadeCoverSprite.SpriteName="color02";
		if(fadeOutCover.IsPlaying==false)
		{
			fadeOutCover.Play();
		}
	}
}
