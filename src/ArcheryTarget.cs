/*
 * A Unity component for a target that can be textured as an archery or a darts board, scores
 * projectile hits, and highlights darts segments. SetTargetType stores the mode in targetType,
 * which OnHit and ShowHighlightForGivenValue both read; until it is called, targetType is -1 and
 * OnHit returns 0 for every hit. The animator drives optional back-and-forth movement, with its
 * speed scaled from the value captured in Awake. Each Update starts a coroutine that measures
 * velocity as the position change over that frame.
 */
using UnityEngine;
using System.Collections;

public class ArcheryTarget : MonoBehaviour {
	
	public Transform objectToParentProjectileTo;
	public Transform objectToParentCameraTo;

	public float targetRadius = 1f;
	public Vector3 targetCenter = new Vector3(0f, 2f, -1f);
	public GameObject targetGameObject;
	public Texture textureArcheryTarget;
	public Texture textureDartsTarget;
	
	private int targetType = -1;
	
	public Animator animator;
	public float animStartingPercent;
	
	public float animSpeed = 0.6f;
	private float originalAnimSpeed;
	
	public Transform objectControlledByAnimationPosition;
	public Vector3 objectStartingPosition;

	private Vector3 deltaPosition = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	private Vector3 averageVelocity = Vector3.zero;
	private Vector3 acceleration = Vector3.zero;
	
	public bool moves = false;
	
	private Vector3 oldPosition;
	
	public GameObject highlightCenter;
	public GameObject highlightSliceParent;
	public GameObject highlightSlice;

	void Awake() {
		// Captures the inspector speed once, so the slow and reset methods always work from the
		// same base.
		originalAnimSpeed = animSpeed;
	}
	
	public void OnEnable() {
		animator.speed = animSpeed;
		
		// The third argument is the normalized start time, so a value from 0 to 1 starts the loop
		// partway through.
		if(moves)
			animator.Play("back_and_forth", 0, animStartingPercent);
		
		if(objectControlledByAnimationPosition != null) {
			objectControlledByAnimationPosition.transform.position = objectStartingPosition;	
		}
	}
	
	void Update () {
		oldPosition = this.transform.position;
		
		// A new coroutine starts every frame, and each one compares the position sampled here with
		// the position at the end of the same frame.
		StartCoroutine(CalcVelocity(oldPosition));
	}
	
	public void HideHighlightsUsedInAroundTheWorld() {
		highlightCenter.GetComponent<MeshRenderer>().enabled = false;
		highlightSlice.GetComponent<MeshRenderer>().enabled = false;
	}
	
	public void ShowHighlightForGivenValue(int v) {
		
		if(targetType == Types.target_Archery) {
			return;	
		}
		
		// Values 1 to 20 select a rotated slice. Higher values show the center highlight instead,
		// and zero or negative values show the slice at rotation 0, because no case below matches.
		if(v <= 20) {
			highlightCenter.GetComponent<MeshRenderer>().enabled = false;
			highlightSlice.GetComponent<MeshRenderer>().enabled = true;
		}
		else {
			highlightCenter.GetComponent<MeshRenderer>().enabled = true;
			highlightSlice.GetComponent<MeshRenderer>().enabled = false;
			return;
		}
		
		// Each of the 20 sectors spans 18 degrees. Each rotation equals the centre angle of that
		// value's sector in OnHit minus 90. For example, 5 is centred at 108 degrees and rotates
		// by 18; 20 is centred at 90 and rotates by 0.
		int stepSize = 18;
		float rotate = 0;
		
		switch(v) {	
		case 1:
			
			rotate = stepSize * 19;
			break;
		case 2:
			rotate = stepSize * 12;
			break;
		case 3:
			rotate = stepSize * 10;
			break;
		case 4:
			rotate = stepSize * 17;
			break;
		case 5:
			rotate = stepSize * 1;
			break;
		case 6:
			rotate = stepSize * 15;
			break;
		case 7:
			rotate = stepSize * 8;
			break;
		case 8:
			rotate = stepSize * 6;
			break;
		case 9:
			rotate = stepSize * 3;
			break;
		case 10:
			rotate = stepSize * 14;
			break;
		case 11:
			rotate = stepSize * 5;
			break;
		case 12:
			rotate = stepSize * 2;
			break;
		case 13:
			rotate = stepSize * 16;
			break;
		case 14:
			rotate = stepSize * 4;
			break;
		case 15:
			rotate = stepSize * 13;
			break;
		case 16:
			rotate = stepSize * 7;
			break;
		case 17:
			rotate = stepSize * 11;
			break;
		case 18:
			rotate = stepSize * 18;
			break;
		case 19:
			rotate = stepSize * 9;
			break;
		case 20:
			rotate = 0;
			break;
		}
		
		highlightSliceParent.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotate));
	}
	
	public void SlowAnimationSpeedToOneThird() {
		// This divides the inspector speed saved in Awake, not the current animSpeed, so repeated
		// calls do not compound.
		animSpeed = originalAnimSpeed / 3;	
		
		animator.speed = animSpeed;
	}
	
	public void ResetAnimationSpeedToOriginal() {
		animSpeed = originalAnimSpeed;
		
		animator.speed = animSpeed;
	}
	
	IEnumerator CalcVelocity(Vector3 pos) {
		
		yield return new WaitForEndOfFrame();

		// Example: a move of 0.1 units over a frame of 0.02 s gives a speed of 5 units per second.
		currentVelocity = (this.transform.position - pos) / Time.deltaTime;
	}
	
	public IEnumerator PlayOneShot(string paramName) {
        if (animator != null) {
            // Holding the bool true for a single frame lets the animator see it as a one-frame
            // trigger.
            animator.SetBool(paramName, true);
            yield return null;
            animator.SetBool(paramName, false);
        }
    }
	
	public Vector3 GetDeltaPosition()
	{
		return deltaPosition;
	}
	
	public Vector3 GetVelocity()
	{
		return currentVelocity;
	}
	
	public Vector3 GetAverageVelocity()
	{
		return averageVelocity;
	}
	
	public Vector3 GetAcceleration()
	{
		return acceleration;
	}
	
	public void SetTargetType(int p_targetType) {
		if(this.targetType == -1 || !this.targetType.Equals(p_targetType))
		{
			this.targetType = p_targetType;
			switch(targetType) {
			case 0://archery
				// Material slot 1 carries the board face, so the renderer needs at least two
				// materials.
				targetGameObject.renderer.materials[1].SetTexture("_MainTex", textureArcheryTarget);
				highlightCenter.GetComponent<MeshRenderer>().enabled = false;
				highlightSlice.GetComponent<MeshRenderer>().enabled = false;
				break;
			case 1://darts
				targetGameObject.renderer.materials[1].SetTexture("_MainTex", textureDartsTarget);
				break;
			}
		}
	}
	
	public int OnHit(CameraController cameraController, GameObject projectileGO, Vector3 intersectPoint, bool hitByAFastAI) {
		int score = 0;

		if(!hitByAFastAI) {
			// The cutscene camera follows only when hitByAFastAI is false.
			cameraController.SetTransformToParentCutSceneCameraTo(objectToParentCameraTo);
			cameraController.SetFollowTransformWithCutSceneCamera(true);
		}
		// Parenting makes the projectile stay stuck to the target as it moves.
		projectileGO.transform.parent = objectToParentProjectileTo;
		
		StartCoroutine(PlayOneShot("hit"));
		
		Vector3 center = this.transform.position + targetCenter;
		float distanceFromCenter = Vector3.Distance(center, intersectPoint);
		
		distanceFromCenter = Mathf.Abs(distanceFromCenter);
		
		switch(targetType) {
		case 0://archery
			// Archery scores fall into tenths of the radius, rounding up. Example: a distance of
			// 0.25 with radius 1 gives 1 − 0.25 = 0.75, which rounds up to 0.8, so the score is 8.
			// A dead-centre hit scores 10, and a hit exactly on the rim scores 0.
			if(distanceFromCenter > targetRadius) {
				score = 0;
			} else {
				float percent = distanceFromCenter / targetRadius;
				float ring = 1 - percent;
				ring = Mathf.Ceil(ring * 10) / 10;
				score = (int) Mathf.Ceil(ring * 10);	
			}
			break;
		case 1://darts
			// The darts bands, as fractions of the radius, are: beyond 0.85 is a miss, below 0.05
			// scores 50, below 0.1 scores 25, and everything else is scored by sector.
			if(distanceFromCenter > targetRadius * 0.85f) {
				score = 0;
			} else if(distanceFromCenter < targetRadius * 0.05f) {
				score = 50;
			} else if(distanceFromCenter < targetRadius * 0.1f) {
				score = 25;
			} else {
				Vector3 v = intersectPoint - center;
				// Vector3.Angle returns 0 to 180 from world +X. Reflecting hits that lie below the
				// center extends this to a full 0 to 360 counterclockwise turn. Example: a hit
				// straight above the center gives 90, which falls in the 81 to 99 sector, so it
				// scores 20.
				float angle = Vector3.Angle(new Vector3(1, 0, 0), v);
				if(v.y < 0) {
					angle = 360 - angle;
				}
				
				if(angle < 9 || angle > 351) {
					score = 6;
				} else if(angle < 9 + 18) {
					score = 13;
				} else if(angle < 9 + 18 * 2) {
					score = 4;
				} else if(angle < 9 + 18 * 3) {
					score = 18;
				} else if(angle < 9 + 18 * 4) {
					score = 1;
				} else if(angle < 9 + 18 * 5) {
					score = 20;
				} else if(angle < 9 + 18 * 6) {
					score = 5;
				} else if(angle < 9 + 18 * 7) {
					score = 12;
				} else if(angle < 9 + 18 * 8) {
					score = 9;
				} else if(angle < 9 + 18 * 9) {
					score = 14;
				} else if(angle < 9 + 18 * 10) {
					score = 11;
				} else if(angle < 9 + 18 * 11) {
					score = 8;
				} else if(angle < 9 + 18 * 12) {
					score = 16;
				} else if(angle < 9 + 18 * 13) {
					score = 7;
				} else if(angle < 9 + 18 * 14) {
					score = 19;
				} else if(angle < 9 + 18 * 15) {
					score = 3;
				}
				else if(angle < 9 + 18 * 16) {
					score = 17;
				}
				else if(angle < 9 + 18 * 17) {
					score = 2;
				}
				else if(angle < 9 + 18 * 18) {
					score = 15;
				}
				else {
					score = 10;
				}
						
				// The ring from 0.8 to 0.85 of the radius doubles the sector score, and the thin
				// band from 0.5 to 0.55 triples it.
				if(distanceFromCenter > targetRadius * 0.8f) {
					new Message("hitDouble");
					score *= 2;
				} else if(distanceFromCenter < targetRadius * 0.55f && distanceFromCenter > targetRadius * 0.5f) {
					new Message("hitTriple");
					score *= 3;
				}
			}
			break;
		}

		return score;
	}
}
