/*
 * Aims an AI opponent's shot at an archery target or a dartboard. GetNextShot picks a point on the
 * target face for the requested score, with GetShotLocationForArcheryScore or
 * GetShotLocationForDartsScore. Below skill 11 it scatters that point with MoveTargetBasedOnSkill.
 * It then solves pitch and yaw with Physics_Projectile, leads a moving target and raycasts to
 * decide whether to fire. timeWhenWeMustShoot persists between calls, so a shot held back by an
 * obstruction is forced once maxTimePerShot seconds have passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_Archery_Darts : MonoBehaviour {
	public LevelRules_ThreeArrows_Targets lr;
	
	private readonly float maxTimePerShot = 6.0f;
	/// <summary>
	/// Zero means no deadline is armed; the first call of an attempt sets it, and every call that
	/// fires resets it to zero.
	/// </summary>
	private float timeWhenWeMustShoot;
	
	/// <summary>
	/// Dartboard number to sector angle in degrees, 18 apart; with the cos/sin placement below, 20
	/// at 90 degrees lands on +y.
	/// </summary>
	private readonly Dictionary<int, int> dartAnglesStoredByScore = new Dictionary<int, int>() {{6, 0}, {13, 18}, {4, 36}, {18, 54}, {1, 72}, {20, 90}, {5, 108}, {12, 126}, {9, 144}, {14, 162}, {11, 180}, {8, 198}, {16, 216}, {7, 234}, {19, 252}, {3, 270}, {17, 288}, {2, 306}, {15, 324}, {10, 342}};
	
	public Description_Shot GetNextShot(Vector3 shootingPosition, Vector3 targetPosition, Vector3 targetCenterPosition, int targetType, int gameType, float shotVelocity, float g, float wind, int skillLevel, int playerScore, int nextIdealScore_Base, int nextIdealScore_Modifier, float targetRadius, Vector3 targetVelocity, Vector3 targetAcceleration, ArcheryTarget archeryTarget) {
		
		Description_Shot ds = new Description_Shot();
		
		// A base score of zero asks for no shot, and the deadline is left untouched.
		if(nextIdealScore_Base == 0) {
			ds.fire = false;
			return ds;
		}
		
		if(timeWhenWeMustShoot == 0) {
			timeWhenWeMustShoot = Time.time + maxTimePerShot;
		}
		
		Vector3 target = (targetPosition - shootingPosition) + targetCenterPosition;
		Vector3 finalShotLocationInTargetInNewCoords = Vector3.zero;

		if(targetType == Types.target_Archery) {
			// Types.highest becomes 10, which the archery formula places 0.05 radius from the
			// centre.
			if(nextIdealScore_Base == Types.highest) {
				nextIdealScore_Base = 10;
			}
			
			finalShotLocationInTargetInNewCoords = GetShotLocationForArcheryScore(targetRadius, nextIdealScore_Base);
		}else if(targetType == Types.target_Darts) {
			finalShotLocationInTargetInNewCoords = GetShotLocationForDartsScore(targetRadius, nextIdealScore_Base, nextIdealScore_Modifier);
		}
				
		target += finalShotLocationInTargetInNewCoords;
				
		float distanceToTarget = target.magnitude;
		
		bool isTargetMoving = false;
		if(targetVelocity.magnitude > 0 || targetAcceleration.magnitude > 0) {
			isTargetMoving = true;
		}
		
		if(skillLevel != 11) {
			target = MoveTargetBasedOnSkill(target, targetType, skillLevel, targetRadius, distanceToTarget, isTargetMoving);
		}
		
		float firstAngle = 0f;
		float secondAngle = 0f;
		
		// Pitch is solved from forward distance z and height -y of the scattered target.
		firstAngle = Physics_Projectile.GetAngleOfCannon(g, shotVelocity, target.z, -target.y);
		float shotVelocityZ = Mathf.Cos(firstAngle * Mathf.Deg2Rad) * (shotVelocity);
		
		// Travel time uses straight-line distance over horizontal speed, and the lead uses
		// velocity only; acceleration only sets isTargetMoving.
		float travelTime = target.magnitude / shotVelocityZ;
		Vector3 adjustedLocationOfTarget = targetVelocity * travelTime;
		
		Vector3 newTargetInfluencedByMovementStats = target + adjustedLocationOfTarget;
	
		//check if we shoot any obstructions
		Ray rayForShot = new Ray(shootingPosition, newTargetInfluencedByMovementStats);
		
		RaycastHit h = new RaycastHit();
		
		// The shot fires if the ray hits nothing or hits a collider named like the target's
		// transform.
		bool b = Physics.Raycast(rayForShot, out h);
		
		if(b) {
			if(h.collider.name == archeryTarget.transform.name) {
				timeWhenWeMustShoot = 0;
				ds.fire = true;
			}else {
				// When something else blocks the ray, a declined shot returns with fire false and
				// keeps the deadline running.
				ds.fire = ShouldWeTakeABadShot(skillLevel);
				if(ds.fire == false) {
					return ds;
				}
				
				timeWhenWeMustShoot = 0;
			}
		}else {
			timeWhenWeMustShoot = 0;
			ds.fire = true;
		}
		
		// Yaw reuses the projectile solver with negative wind as the sideways acceleration and the
		// led lateral offset as the height.
		secondAngle = Physics_Projectile.GetAngleOfCannon(-wind, shotVelocity, target.z, target.x + adjustedLocationOfTarget.x);

		ds.playerRotation = Quaternion.Euler(firstAngle, secondAngle, 0);
		
		return ds;
	}
		
	Vector3 MoveTargetBasedOnSkill(Vector3 target, int targetType, int skillLevel, float targetRadius, float distanceToTarget, bool isTargetMoving) {
		if(skillLevel == 11) {
			//expert, no adjustments
			return target;
		}
		
		// A larger adjuster shrinks both the distance term and the moving-target term.
		float adjuster = Types.skillLevelAdjuster[skillLevel];
		float multiplier = 0.1f;
		
		float base_placementMultiplier = 0;
		
		float base_placementMultiplier_DistanceModifier = 0;
		float applyMovement_DistanceModifier = 0;
		if(isTargetMoving)	{
			applyMovement_DistanceModifier = (2/adjuster);
		}
		
		base_placementMultiplier_DistanceModifier = (distanceToTarget/10)/adjuster;
		
		if(targetType == Types.target_Darts) {
			//darts, more forgiving
			base_placementMultiplier = 0.1f + base_placementMultiplier_DistanceModifier + applyMovement_DistanceModifier;
			// This equals base*(1 - adjuster/17.5); e.g. distance 10, adjuster 2.5, still target:
			// base 0.1+0.4=0.5, multiplier ≈0.43.
			multiplier = base_placementMultiplier - (base_placementMultiplier/7) * (adjuster/2.5f);			
		}else {
			//archery, less forgiving
			base_placementMultiplier = 0.6f + base_placementMultiplier_DistanceModifier + applyMovement_DistanceModifier;
			multiplier = base_placementMultiplier - (base_placementMultiplier/7) * (adjuster/2.5f);
		}
		
		// Each axis is jittered independently by up to ±radius*multiplier, so the spread is a box,
		// and z jitter also changes the range.
		float v = Random.Range(-targetRadius*multiplier, targetRadius*multiplier);
		target.x += v;
		v = Random.Range(-targetRadius*multiplier, targetRadius*multiplier);
		target.y += v;
		v = Random.Range(-targetRadius*multiplier, targetRadius*multiplier);
		target.z += v;
		
		return target;	
	}
	
	/*
	 * There will be occasions when the AI determines, based upon our shot,
	 * that there's no way we will reach the desired score.
	 * For these times, the AI decides, depending on its skill level,
	 * whether to discard the shot or shoot as normal
	 */
	bool ShouldWeTakeABadShot(int skillLevel) {
		// Once the deadline has passed, the shot is taken at any skill.
		if(timeWhenWeMustShoot < Time.time) {
			return true;
		}
		
		//anything above this they will not take badshots
		if(skillLevel >= 7) {
			return false;
		}
		
		// The integer Range excludes its upper bound, giving 1–9, so <=3 is 3 in 9 and <=5 is 5 in
		// 9.
		int randomNumber = Random.Range(1,10);
		
		//anything above this level will take 'badshots' a third of the time
		if(skillLevel >= 4) {
			if(randomNumber <= 3) {
				return true;
			}
			
			return false;
		}
		
		//anything below will take badshots about half of the time
		if(randomNumber <= 5) {
			return true;
		}
		
		return false;
	}
	
	private Vector3 GetShotLocationForArcheryScore(float targetRadius, int nextIdealScore_Base) {
		Vector3 finalShotLocationInTargetInNewCoords = Vector3.zero;
		
		float randomScreenDegrees = Random.Range(0f, 360f);
		
		float angleInRadians = randomScreenDegrees * Mathf.Deg2Rad;
		
		float cosOfAngle = Mathf.Cos(angleInRadians);
		float sinOfAngle = Mathf.Sin(angleInRadians);
		
		float hypotenuse = 0;
		
		float score = (float)nextIdealScore_Base;
		
		// The distance shrinks 0.1 radius per score point plus 0.05; score 7 gives 0.35*radius at
		// a random angle.
		hypotenuse = targetRadius * (1-(score/10.0f) + 0.05f);
		
		finalShotLocationInTargetInNewCoords.x = hypotenuse * cosOfAngle;
		finalShotLocationInTargetInNewCoords.y = hypotenuse * sinOfAngle;
		
		return finalShotLocationInTargetInNewCoords;
	}
	
	private Vector3 GetShotLocationForDartsScore(float targetRadius, int nextIdealScore_Base, int nextIdealScore_Modifier) {
		// The ring fractions below apply to 85% of the given radius; an unmatched modifier leaves
		// the distance 0, the centre.
		targetRadius = targetRadius * 0.85f;
		
		float angle = 0;
		
		float distanceFromCenter = 0;
		
		if(nextIdealScore_Modifier == Types.darts_doubleBull) {
			//bullseye
			
			return Vector3.zero;
		}else if(nextIdealScore_Modifier == Types.darts_bull) {
			//outbull
			
			distanceFromCenter = targetRadius * 0.077f;
		}else if(nextIdealScore_Modifier == Types.darts_outer) {
			//outer circle
			distanceFromCenter = targetRadius * 0.780f;
		}else if(nextIdealScore_Modifier == Types.darts_inner) {
			//inner circle
			distanceFromCenter = targetRadius * 0.48f;
		}else if(nextIdealScore_Modifier == Types.darts_double) {
			//double score
			distanceFromCenter = targetRadius * 0.965f;
		}else if(nextIdealScore_Modifier == Types.darts_triple) {
			//triple score
			
			distanceFromCenter = targetRadius * 0.613f;
		}
			
		// Any other base must be 1–20 to be found in dartAnglesStoredByScore.
		if(nextIdealScore_Base == -1 || nextIdealScore_Base > 20) {
			//just simulate a miss
			angle = Random.Range(0f, 360f);
		}else {
			angle = dartAnglesStoredByScore[nextIdealScore_Base]; 
		}
		
		float cosAngle = Mathf.Cos(angle * Mathf.Deg2Rad);
		float sinAngle = Mathf.Sin(angle * Mathf.Deg2Rad);
		
		Vector3 v = Vector3.zero;
		
		v.x = distanceFromCenter*cosAngle;
		v.y = distanceFromCenter*sinAngle;
		
		return v;
	}

}
