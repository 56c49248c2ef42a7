using UnityEngine;

/// <summary>
/// Launch-angle helper for a projectile with no drag or wind.
/// </summary>
public class Physics_Projectile : MonoBehaviour {
	
	/*
	 * Returns the angle you need to tilt up a launcher at at first assuming:
	 * The launcher is level to the ground to start
	 * The projectile leaves the launcher from its origin
	 * The launcher is pointing at the target coord (it bases the rotation off of
	 * the distance from the launcher's position to the target coord)
	 * No drag or wind.
	 * 
	 * g - your world's gravity.
	 * v0 - the speed at which the cannonball is shot (set by arrow firing velocity).
	 * z - the Z position of the target coord you want to hit
	 * y - the Y position of the target coord you want to hit
	 * 
	 * Returns - the angle that the cannon needs to be pointed to hit the target coord.
	 * */
	public static float GetAngleOfCannon(float g, float v0, float z, float y)
	{
		float result = 0.0f;
		
		
		// With no gravity the path is straight, so the angle is just the line of sight; z of 0
		// here falls through to the general formula.
		if(g == 0 && z != 0) {
			result = Mathf.Atan(y/z);
			return result * Mathf.Rad2Deg;
		}
		
		// Both roots of tan = (v² ± √(v⁴ − g(gz² + 2yv²))) / (gz) give angles that reach (z, y).
		float v2 = Mathf.Pow(v0, 2);
		float v4 = Mathf.Pow(v0, 4);
		float gz2 = (g*Mathf.Pow(z,2));
		float yv2x2 = (2*y*Mathf.Pow(v0,2)) ;
		float r = g*(gz2+yv2x2);
		float m = g*z;
		
		// Two answers
		
		float i1 = (v2 + Mathf.Sqrt(v4 - r)) / m;
		// If v⁴ is less than r the target is out of range and the square root yields NaN.
		float i2 = (v2 - Mathf.Sqrt(v4 - r)) / m;
		
		float angle1 = Mathf.Atan(i1);
		float angle2 = Mathf.Atan(i2);
		
		// The flatter of the two arcs is chosen, since it has the shorter flight.
		if(Mathf.Abs(angle1) < Mathf.Abs(angle2))
		{
			result = angle1 * Mathf.Rad2Deg;
		}
		else
		{
			result = angle2 * Mathf.Rad2Deg;
		}
		
		// For a little bit of variance, directions are off a little
		result = result - 0.1f;
		
		// In degrees; the 0.1 offset is already subtracted.
		return result;
	}
}
