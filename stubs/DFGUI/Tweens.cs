// Stand-in for the Daikon Forge GUI library: float tweens that move a property over real (unscaled) time, tween groups and easing functions.
using System.Collections.Generic;
using UnityEngine;

public delegate void TweenNotification(dfTweenPlayableBase sender);

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public event TweenNotification TweenCompleted;

	public string TweenName { get; set; } = "";
	[field: System.NonSerialized] public bool IsPlaying { get; protected set; }
	public abstract void Play();

	protected void Complete()
	{
		IsPlaying = false;
		if (TweenCompleted != null) TweenCompleted(this);
	}
}

// Moves the float property named by Target from StartValue to EndValue (linear).
public class dfTweenFloat : dfTweenPlayableBase
{
	[System.NonSerialized] float elapsed;

	public dfComponentMemberInfo Target = new dfComponentMemberInfo();
	public float Length = 1f;
	public float StartValue { get; set; }
	public float EndValue { get; set; }

	public override void Play()
	{
		elapsed = 0f;
		IsPlaying = true;
		Apply(StartValue);
	}

	void Update()
	{
		if (!IsPlaying) return;
		elapsed += Engine.FrameSeconds;
		if (elapsed < Length)
		{
			Apply(StartValue + (EndValue - StartValue) * (elapsed / Length));
			return;
		}
		Apply(EndValue);
		Complete();
	}

	void Apply(float value)
	{
		Component c = Target.Component;
		// Only a public property can be the target here, and it is set by its exact name; the
		// library's member binding also reaches fields.
		if (c != null) c.GetType().GetProperty(Target.MemberName).SetValue(c, value);
	}
}

public class dfTweenGroup : dfTweenPlayableBase
{
	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();

	/// <summary>
	/// Every tween here starts at once; the library's tween group can also run its tweens one after
	/// another.
	/// </summary>
	public override void Play()
	{
		foreach (dfTweenPlayableBase tween in Tweens)
			if (tween != null) tween.Play();
		IsPlaying = true;
	}

	void Update()
	{
		if (!IsPlaying) return;
		foreach (dfTweenPlayableBase tween in Tweens)
			if (tween != null && tween.IsPlaying) return;
		Complete();
	}
}

public enum dfEasingType
{
	QuadEaseInOut = 19
}

public static class dfEasingFunctions
{
	public delegate float EasingFunction(float start, float end, float time);

	// The game asks only for QuadEaseInOut.
	public static EasingFunction GetFunction(dfEasingType easeType) { return QuadEaseInOut; }

	static float QuadEaseInOut(float start, float end, float time)
	{
		time *= 2f;
		end -= start;
		if (time < 1f) return end / 2f * time * time + start;
		time--;
		return -end / 2f * (time * (time - 2f) - 1f) + start;
	}
}
