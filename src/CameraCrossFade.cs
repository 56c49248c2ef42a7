using UnityEngine;

/// <summary>
/// Captures one frame into a plane, then fades that plane out over 0.25 s, blending the old view
/// into the new.
/// </summary>
public class CameraCrossFade : MonoBehaviour 
{
	
	public GameObject crossFadeCover;
public bool grabScreenCapture;	
	
	float crossFadeAlpha = 1.0f;
	float timeCrossFadeStarted;
float timeToCrossFade=0.25f;
	float timeCrossFadeWillComplete;
	
	Color tempColor;
	Texture2D screenCap;
	
	/// <summary>
	/// Capture happens after the camera renders so ReadPixels copies the finished frame. The flag
	/// resets so only one frame is captured per request.
	/// </summary>
	void OnPostRender()
	{
		if(grabScreenCapture==true)
		{
			//Get a screenshot of the game as seen by the main camera, in place of the last one
			if(screenCap!=null) Destroy(screenCap);
			screenCap = new Texture2D(Screen.width,Screen.height);
			     
			     screenCap.ReadPixels(new Rect(0,0,(float)Screen.width,(float)Screen.height),0,0);
			     screenCap.Apply();
			//Adjust the plane so that it appears the same size, and set the texture to the screenshot
			     float screenRatio=(float)Screen.width/(float)Screen.height;
			     // Scales the plane's width by the aspect ratio to match the screen. For example,
			     // at 1920x1080 the ratio is 1.78 and the x scale is about 1.42.
			     float newScaleX = 0.8f * screenRatio;
			   crossFadeCover.transform.localScale=new Vector3(newScaleX,0.8f,1.0f);
			   crossFadeCover.GetComponent<Renderer>().material.mainTexture=screenCap;
			   crossFadeCover.GetComponent<Renderer>().enabled=true;
			grabScreenCapture=false;
		}
	}
	
	/// <summary>
	/// Call each frame. It returns true while the fade runs and false once alpha reaches 0, which
	/// also resets it for the next run. A zero completion time marks the start.
	/// </summary>
	public bool CrossFade()
	{		
		if(timeCrossFadeWillComplete==0.0f)//Crossfade just started
		{
			crossFadeAlpha=1.0f;
			timeCrossFadeStarted=Time.time;
			timeCrossFadeWillComplete=timeCrossFadeStarted+timeToCrossFade;
			
			tempColor = crossFadeCover.GetComponent<MeshRenderer>().materials[0].color;
			crossFadeCover.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r,tempColor.g,tempColor.b,1.0f);
			return true;
		}
		
		
		float elapsedTime = Time.time-timeCrossFadeStarted;
		
		float fractionElapsed = elapsedTime/timeToCrossFade;
		crossFadeAlpha=1.0f-fractionElapsed;
		
		if(crossFadeAlpha<0.0f)
		{
			crossFadeAlpha=0.0f;
		}
	
		//Set crossfade cover to crossFadeAlpha
		tempColor = crossFadeCover.GetComponent<MeshRenderer>().materials[0].color;
		crossFadeCover.GetComponent<MeshRenderer>().materials[0].color = new Color(tempColor.r,tempColor.g,tempColor.b,crossFadeAlpha);
	
		
		if(crossFadeAlpha<=0.0f)
		{
			crossFadeAlpha=1.0f;
			timeCrossFadeWillComplete=0;
			return false;
		}
		
		return true;
	}

}
