using UnityEngine;
using System.Collections.Generic;

public partial class CameraController : MonoBehaviour 
{
	LevelMaster lm;	
	public GameObject go_Camera_Main;
	public Camera camera_Main;				//Cached scene camera:Main Camera		
	public Transform cam_FirstPerson_Position;//The position of the camera when you want to show the first person perspective
	public Transform cam_LookAtTarget;		//The position of the LookAtTarget when you want to show the first person perspective

	GameObject fadeCover;
	dfSprite fadeCoverSprite;
	dfTweenFloat[] fadeCoverTweens;
	dfTweenFloat fadeInCover;
	dfTweenFloat fadeOutCover;
	
	/// <summary>
	/// Every cut-scene and first-person view restores this angle. The arrow follow eases back
	/// toward it.
	/// </summary>
	float fieldOfView_Original=50.0f;
	
	///Vars for moving the target towards the target
	float length_StepOne;
	float timeStepOneEnds;
	
	bool isStepComplete_2a = false;
	bool isStepComplete_2b = false;
	bool isStepComplete_2c = false;
	bool isStepComplete_2d = false;
	
	//for 2b and 2d
	float timeToEndStep;
	
	/// <summary>
	/// first_* flags are true while a step is waiting for its first frame to set its timers.
	/// </summary>
	bool first_1=true;
	bool first_2b=true;
	bool first_2d=true;
	
	//used to load level-specific data (how many planks are being used which helps determine the perfect camera position)
	LevelPropArranger levelPropArranger;
	static Dictionary<string,int> db;
	
	float currentTime;
	float timeStartingMovingCamera;

	Message tempMessage;
	
	//Used to fade out CROSSHAIR WHEN CAMERA IS CLOSE TO TARGET
	public GameObject crossHair;
	Color tempColor;
	
	//Used to move our camera towards the first person view
	float updateDelay=0.015f;

	//Used to follow an arrow in flight
	float timeOfLastUpdate;
	/// <summary>
	/// Gate for MoveFirstPersonCamera_TowardsArrowInFlight, pushed forward by updateDelay on each
	/// update.
	/// </summary>
	float timeOfNextUpdate;
	
	Transform transformToParentCutSceneCameraTo;
	bool followTransformWithCutSceneCamera;
	
	//Used to gradually move the camera towards its goal
	float initial_FieldOfView;
	float delta_FieldOfView;
	
	Vector3 initial_CameraAngle=Vector3.zero;
	/// <summary>
	/// Angle the gradual move eases toward, and the same angle that
	/// MoveCutSceneCameraToViewSpecialTarget snaps to.
	/// </summary>
	Vector3 goal_CameraAngle=new Vector3(30f,-30f,0f);
	Vector3 delta_CameraAngle=Vector3.zero;
	
	Vector3 initial_CameraPosition=Vector3.zero;
	Vector3 goal_CameraPosition=Vector3.zero;
	Vector3 delta_CameraPosition=Vector3.zero;
	
	dfEasingType easingType=dfEasingType.QuadEaseInOut;//SineEaseInOut and QuadEaseInOut are my favorites
	dfEasingFunctions.EasingFunction easingFunction;
	
	void OnEnable()
	{
		// Requires an object tagged GameController that has a LevelMaster component when the
		// controller is enabled.
		lm = (LevelMaster)GameObject.FindWithTag("GameController").GetComponent("LevelMaster");
		
		// Subscribes on every enable and leaves on disable, or on removeYourselfFromTheBroadcast.
		Message.Broadcast+=OnBroadcast;
		easingFunction = dfEasingFunctions.GetFunction(easingType);
		
		//MOVED FROM VIEWHITMANAGER
		fadeCover=GameObject.Find("fadeCover");
		fadeCoverTweens = fadeCover.GetComponents<dfTweenFloat>();
			// Tweens are told apart by TweenName. Without a "fadeIn" or "fadeOut" tween the
			// matching field stays null and the fade calls will throw.
			foreach(dfTweenFloat tween in fadeCoverTweens)
			{
				if(tween.TweenName=="fadeIn")
				{
					fadeInCover = tween;
				} else if(tween.TweenName=="fadeOut")
				{
					fadeOutCover = tween;
				}
			}
		fadeCoverSprite = fadeCover.GetComponent<dfSprite>();
	}
	
	void OnDisable()
	{
		Message.Broadcast-=OnBroadcast;
	}
	
	void OnBroadcast(Message message)
	{
		switch(message.type)
		{	
			case Message.MessageType.Text:
				switch(message.text)
				{
					case "removeYourselfFromTheBroadcast":
						Message.Broadcast-=OnBroadcast;
						break;
						
					case "fadeOutCrossHairs":
						FadeOutCrossHairs();						
						break;
						
					default:
						
						break;
				}//end OTHER
						
				break;
							
			default:
				
				break;
		}
	}
}
