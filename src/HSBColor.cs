using UnityEngine;

/// <summary>
/// A colour as hue, saturation and brightness, each 0 to 1. Hue 0 to 1 goes once round the colour
/// wheel, so 0 and 1 are both red.
/// </summary>
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	
	public HSBColor(float p_h, float p_s, float p_b)
	{
		h = p_h;
		s = p_s;
		b = p_b;
	}
	
	/// <summary>
	/// The standard HSB to RGB conversion: the hue wheel is cut into six sectors, and in each one
	/// colour channel rises or falls between the brightness and the unsaturated floor. Alpha is 1.
	/// </summary>
	public Color ToColor()
	{
		float hue = (h - Mathf.FloorToInt(h)) * 6f;
		int sector = Mathf.FloorToInt(hue);
		float f = hue - sector;
		float low = b * (1f - s);
		float falling = b * (1f - s * f);
		float rising = b * (1f - s * (1f - f));
		
		switch(sector)
		{
			case 0: return new Color(b, rising, low, 1f);
			case 1: return new Color(falling, b, low, 1f);
			case 2: return new Color(low, b, rising, 1f);
			case 3: return new Color(low, falling, b, 1f);
			case 4: return new Color(rising, low, b, 1f);
			default: return new Color(b, low, falling, 1f);
		}
	}
}
