/*
 * Holds the data for one shot: positions, rotations, wind, target and obstacle motion, firing
 * delay, draw settings and velocity, with no logic of its own.
 */
using UnityEngine;

public class Description_Shot : MonoBehaviour 
{
	public bool fire;
	
	public Vector3 playerLocation;
	public Vector3 targetLocation;
	
	public Quaternion playerRotation; 
	public Quaternion targetRotation;  

	public float predictedAgeAtImpact;  
	
	public float windSpeed;    
	public Quaternion windDirection;  

	public bool movingTarget;
	public bool movingObsticles;

	public float timeToWaitToFire;
	
	public float targetDrawPercent;
	public float timeToGetToTargetDrawPercent; 
	public float idealInitialVelocity;


}
