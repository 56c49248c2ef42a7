/*
 * Pooled arrow whose state lives in its tag: "inFlight", "inGround", "stopped" and "ready". In
 * flight, FixedUpdate ages it, applies wind, can retarget it once, points it along its velocity
 * and records each new position. It then asks LevelMaster whether the segment since the last step
 * crossed a target; on a hit it reports, freezes, embeds itself and schedules its return to the
 * pool. Physics collisions with anything else go to OnCollisionEnter, which backtracks the
 * recorded path for an exact entry point. changeTagToReady deactivates it and wipes its per-flight
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class Projectile : MonoBehaviour {
	
	/// <summary>
	/// Located in Start through the object tagged GameController; every report goes through it, so
	/// that object must exist.
	/// </summary>
	private LevelMaster lm;
	
	public int projectileType;
	public static int projectileType_Arrow = 0;
	public GameObject model;
	
	Vector3 target;
	int smartType;
	/// <summary>
	/// In the shown code only smartType_Readjusts changes flight; other values fly unassisted.
	/// </summary>
	public static int smartType_Dumb = 0;
	public static int smartType_Readjusts = 1;
	public static int smartType_HeatSeeker = 2;
	
	/// <summary>
	/// Readjustment fires at 80% of this, so a prediction of 1.5 s retargets at 1.2 s.
	/// </summary>
	float predictedAgeAtImpact;
	bool readjustedOnce;
	
	float ageInAir;
	float ageInGround;
	
	Transform oldParent;
	
	Vector3 lastPosition;
	
	Vector3 nonTargetIntersectPoint;
	Vector3 nonTargetLastPoint;
	
	/// <summary>
	/// How far past the surface an arrow sits once stuck.
	/// </summary>
	float embedDistance = 0.25f;
	float lifeSpanInAir = 2.5f;
	float lifeSpanInGround = 20f;
	
	/// <summary>
	/// Distinct positions, one per fixed step that moved; collision backtracking reads its tail.
	/// </summary>
	List<Vector3> allPositions = new List<Vector3>();
	
	private Vector3 wind_Vector3 = Vector3.zero;
	
	/// <summary>
	/// -1 stops a target hit from scheduling the return to the pool; the in-ground expiry still
	/// schedules it.
	/// </summary>
	public int numSecondsBeforeReuse = 5;
	
	void Start () 
	{
		lm = (LevelMaster)GameObject.FindWithTag("GameController").GetComponent("LevelMaster");
		projectileType = projectileType_Arrow;
	}
	
	void OnEnable()
	{
		// Pooled objects keep field values, so ages are reset on every activation.
		ageInAir = 0;
		ageInGround = 0;
		// A reused arrow starts fresh: a return to the pool scheduled for its last flight would
		// otherwise stop this one.
		CancelInvoke("changeTagToReady");
	}
	
	public void FixedUpdate () 
	{
		// After 2.5 s in flight without a hit, the arrow is frozen, pooled and reported as dead in
		// the air.
		if(tag == "inFlight" && ageInAir >= lifeSpanInAir)
		{
			tag = "stopped";
			
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			GetComponent<BoxCollider>().enabled = false;
			
			// This deactivates the object at once; the lines after it still run in this call.
			changeTagToReady();
			
			ageInAir = 0;
			ageInGround = 0;
			
			lm.ReportProjectileDiedInAir(gameObject);
			
			return;
		}
		
		// Stuck arrows expire here; the Invoke afterwards runs on an object already made inactive,
		// unless the pool reuses it first, which cancels it.
		if(tag == "inGround" && ageInGround >= lifeSpanInGround)
		{
			tag = "stopped";
			
			changeTagToReady();
			
			ageInAir = 0;
			ageInGround = 0;
			
			Invoke("changeTagToReady",numSecondsBeforeReuse);
			
			return;
		}
		
		if(tag == "inFlight")
		{
			// Inside FixedUpdate, Time.deltaTime returns the fixed step.
			ageInAir += Time.deltaTime;
			
			if(wind_Vector3.magnitude > 0f)
			{
				// Acceleration mode ignores mass, so wind bends every arrow equally.
				rigidbody.AddForce(wind_Vector3, ForceMode.Acceleration);
			}
			
			// Keeps the speed but aims it straight at the target: at 30 units/s, velocity is
			// zeroed, the arrow turns to the target and gets 30 along its forward. The flag limits
			// this to once per flight.
			if(smartType == smartType_Readjusts && ageInAir >= predictedAgeAtImpact*.8f && !readjustedOnce)
			{
				Vector3 savedVelocity = rigidbody.velocity;
				
				rigidbody.velocity = Vector3.zero;
				
				transform.LookAt(target);
					
				Vector3 newForce = transform.forward*savedVelocity.magnitude;
					
				rigidbody.AddForce(newForce,ForceMode.VelocityChange);
					
				readjustedOnce = true;
			}
			
			// Points the arrow along its current velocity so it follows the arc.
			transform.LookAt(transform.position + rigidbody.velocity);
			
			float result_Z = 0;
			
			result_Z = model.transform.localRotation.eulerAngles.z;
			
			// Adds 4 degrees of roll to the model each fixed step, flipped 180 degrees about Y;
			// ten steps give 40 degrees.
			model.transform.localRotation = Quaternion.Euler(0, 180, result_Z + 4);
		}
		
		if(tag == "inGround")
		{
			ageInGround += Time.deltaTime;
		}
		
		// Seeds the history so the indexing below always has a last element.
		if(allPositions.Count == 0)
			allPositions.Add(transform.position);
		
		// Make sure it is different by one value or don't add another position
		if(transform.position != allPositions[allPositions.Count-1])
			allPositions.Add(transform.position);
		
		if(lastPosition != transform.position)
		{
			// Ray normalizes its direction, so GetPoint treats hitDelta as a distance from
			// lastPosition.
			Ray newRay = new Ray(lastPosition,transform.position-lastPosition);
			
			bool hitOccured = false;
			float hitDelta = -1; // times new Vector3 + from - lastPosition = actual location of hit...
			int hitIndex = -1;
			
			lm.CheckLineAndAllTargetsIntersect(lastPosition,transform.position,out hitOccured,out hitDelta,out hitIndex);
			
			if(hitOccured)
			{
				Vector3 intersectPoint = newRay.GetPoint(hitDelta);
				
				lm.ReportProjectileHit(gameObject,hitIndex,intersectPoint,rigidbody.velocity);
				
				tag = "stopped";
				
				if(!rigidbody.isKinematic)
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					rigidbody.isKinematic = true;
				}
				
				rigidbody.useGravity = false;
				
				GetComponent<BoxCollider>().enabled = false;
				
				// Moves embedDistance past the intersection along the travel direction: an
				// intersection at z 10 with the arrow at z 11 puts it at z 10.25.
				Vector3 embedOffset = (transform.position - intersectPoint).normalized*embedDistance;
				
				transform.position = intersectPoint + embedOffset;
				
				if(numSecondsBeforeReuse != -1)
				{
					Invoke("changeTagToReady",numSecondsBeforeReuse);
				}
				
				lastPosition = transform.position;
				
				// Disabling the component stops further FixedUpdate steps for this stuck arrow.
				this.enabled = false;
			}
			else
			{
				lastPosition = transform.position;
			}
		}
	}
	
	public void Set_Wind_Vector3(Vector3 passedV3)
	{
		wind_Vector3 = passedV3;
	}
	
	public void Set_Smart (int p_smartType,Vector3 p_target,float p_predictedAgeAtImpact,
		float p_fireStrength_Max)
	{
		smartType = p_smartType;
		target = p_target;
		predictedAgeAtImpact = p_predictedAgeAtImpact;
		readjustedOnce = false;
	}
	
	void Draw_AllPositionsLine()
	{
		int i = 0;
		int j = 0;
		for(i = 0; i < allPositions.Count-1; i++)
		{
			if(j > 2) j = 0;
			switch(j)
			{
			case 0: Debug.DrawRay(allPositions[i],allPositions[i+1]-allPositions[i],Color.red); break;
			case 1: Debug.DrawLine(allPositions[i],allPositions[i+1],Color.green); break;
			case 2: Debug.DrawLine(allPositions[i],allPositions[i+1],Color.blue); break;
			}
			
			j++;
		}
	}
	
	public void Draw_HitLine()
	{
		Debug.DrawLine(nonTargetLastPoint + new Vector3(.1f,0,0),
				nonTargetIntersectPoint + new Vector3(.1f,0,0),Color.magenta);
	}
	
	public void ReuseThisProjectile()
	{
		// Returns the arrow to the pool immediately instead of waiting for a timer.
		changeTagToReady();
	}
	
	void changeTagToReady()
	{
		// Detaches it from any object it was stuck in before it goes back to the pool.
		transform.parent = null;
		
		tag = "ready";
		
		gameObject.SetActive(false);
		
		// Resetting the last position and history keeps the next flight from testing segments or
		// backtracking across the previous one.
		lastPosition = Vector3.zero;
		transform.position = Vector3.zero;
		
		allPositions.Clear();
	}
	
	void OnCollisionEnter (Collision collision)
	{
		// Only the first collision is handled; later ones while stuck are ignored.
		if(tag == "inGround") return;
		
		tag = "inGround";
		
		bool cIntersects = false;
		Vector3 iPoint = Vector3.zero;
		Vector3 lastBeforeC;
		
		FindIntersectPointWithCollider(collision.collider,out cIntersects,out iPoint,out lastBeforeC);
		
		nonTargetLastPoint = lastBeforeC;
		
		if(!cIntersects)
		{
			// If no recorded segment crosses the collider, the first physics contact point is used
			// and the arrow is not repositioned.
			iPoint = collision.contacts[0].point;
		}
		else
		{
			nonTargetIntersectPoint = iPoint;
			// Steps back to the last point before the hit, faces the entry point, then sits
			// embedDistance beyond it along that line.
			transform.position = lastBeforeC;
			Vector3 embedOffset = (iPoint - transform.position).normalized*embedDistance;
			transform.LookAt(iPoint);
			transform.position = iPoint + embedOffset;
		}
		
		// Parenting makes the arrow move with whatever it hit.
		transform.parent = collision.gameObject.transform;
		
		// Only a still-dynamic body freezes and reports, so a collision on an already kinematic
		// arrow sends no report.
		if(!rigidbody.isKinematic)
		{
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			rigidbody.isKinematic = true;
			rigidbody.useGravity = false;
			GetComponent<BoxCollider>().enabled = false;
			lm.ReportProjectileHitANonTarget(gameObject,iPoint,collision.collider.name,
				collision.collider.transform,collision.collider.tag);
		}
	}
	
	// These two methods are used get an accurate collision depth...
	
	void FindIntersectPointWithCollider(Collider c,out bool hitOccured, out Vector3 intersectPoint,
		out Vector3 lastPointBeforeHit)
	{
		int i = 0;
		// Searches at most the last 8 segments, newest first. With 5 positions, passes test [3,4],
		// [2,3], [1,2] and [0,1], and the fifth pass reaches index -1 and returns no hit.
		int compareNumber = 8;
		
		Vector3 fP_Used;
		Vector3 sP_Used;
		
		int fP_Index;
		int sP_Index;
		
		bool hitOccuredInLoop = false;
		Vector3 intersectPointInLoop = Vector3.zero;
		
		hitOccured = false;
		intersectPoint = Vector3.zero;
		
		for(i = 0; i < compareNumber; i++)
		{
			fP_Index = allPositions.Count - 2 - i;
			sP_Index = fP_Index + 1;
			
			if(fP_Index < 0)
			{
				hitOccured = false;
				
				intersectPoint = Vector3.zero;
				lastPointBeforeHit = Vector3.zero;
				
				return;
			}
			
			fP_Used = allPositions[fP_Index];
			sP_Used = allPositions[sP_Index];
			
			FindLineAndColliderIntersectPoint(fP_Used,sP_Used,c,out hitOccuredInLoop,
				out intersectPointInLoop);
			
			if(hitOccuredInLoop)
			{
				hitOccured = true;
				intersectPoint = intersectPointInLoop;
				lastPointBeforeHit = allPositions[fP_Index];
				
				return;
			}
		}
		
		hitOccured = false;
		intersectPoint = Vector3.zero;
		lastPointBeforeHit = Vector3.zero;
	}
	
	void FindLineAndColliderIntersectPoint(Vector3 firstPoint, Vector3 secondPoint, 
		Collider c, out bool hitOccured, out Vector3 intersectPoint)
	{
		float distance = Vector3.Distance(firstPoint,secondPoint);
		
		Ray newRay = new Ray(firstPoint,secondPoint-firstPoint);
		
		RaycastHit hit;
		
		// Raycasts against this collider only, limited to the segment length; on a miss hit.point
		// keeps its default value.
		hitOccured = c.Raycast(newRay,out hit,distance);
		
		intersectPoint = hit.point;
	}
}
