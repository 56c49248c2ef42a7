// Stand-in for the Daikon Forge GUI library: tweens that move a property over real (unscaled) time, tween groups and easing functions.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public delegate void TweenNotification(dfTweenPlayableBase sender);

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public event TweenNotification TweenCompleted;

	public abstract string TweenName { get; set; }
	public abstract bool IsPlaying { get; }
	public abstract void Play();
	public abstract void Stop();

	protected void RaiseTweenCompleted()
	{
		if (TweenCompleted != null) TweenCompleted(this);
	}
}

public abstract class dfTweenComponentBase : dfTweenPlayableBase
{
	[System.NonSerialized] bool playing;
	[System.NonSerialized] float elapsed;

	public dfComponentMemberInfo Target = new dfComponentMemberInfo();
	public float Length = 1f;

	public override string TweenName { get; set; } = "";
	public override bool IsPlaying { get { return playing; } }

	public override void Play()
	{
		elapsed = 0f;
		playing = true;
		Apply(0f);
	}

	public override void Stop() { playing = false; }

	void Update()
	{
		if (!playing) return;
		elapsed += Engine.RealDeltaTime;
		if (elapsed < Length)
		{
			Apply(elapsed / Length);
			return;
		}
		Apply(1f);
		playing = false;
		RaiseTweenCompleted();
	}

	// The value at fraction t of the tween (StartValue at 0, EndValue at 1).
	protected abstract object ValueAt(float t);

	void Apply(float t)
	{
		Component c = Target.Component;
		if (c == null) return;
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		PropertyInfo property = c.GetType().GetProperty(Target.MemberName, flags);
		if (property != null) property.SetValue(c, ValueAt(t));
		else c.GetType().GetField(Target.MemberName, flags).SetValue(c, ValueAt(t));
	}
}

public abstract class dfTweenComponent<T> : dfTweenComponentBase
{
	public T StartValue { get; set; }
	public T EndValue { get; set; }

	protected abstract T Lerp(T start, T end, float t);

	protected override object ValueAt(float t)
	{
		return t <= 0f ? StartValue : t >= 1f ? EndValue : Lerp(StartValue, EndValue, t);
	}
}

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override float Lerp(float start, float end, float t) { return start + (end - start) * t; }
}

public class dfTweenGroup : dfTweenPlayableBase
{
	[System.NonSerialized] bool playing;

	public List<dfTweenPlayableBase> Tweens = new List<dfTweenPlayableBase>();

	public override string TweenName { get; set; } = "";
	public override bool IsPlaying { get { return playing; } }

	public override void Play()
	{
		foreach (dfTweenPlayableBase tween in Tweens)
			if (tween != null) tween.Play();
		playing = true;
	}

	public override void Stop()
	{
		foreach (dfTweenPlayableBase tween in Tweens)
			if (tween != null) tween.Stop();
		playing = false;
	}

	void Update()
	{
		if (!playing) return;
		foreach (dfTweenPlayableBase tween in Tweens)
			if (tween != null && tween.IsPlaying) return;
		playing = false;
		RaiseTweenCompleted();
	}
}

public enum dfEasingType
{
	Linear = 0,
	QuadEaseInOut = 19
}

public static class dfEasingFunctions
{
	public delegate float EasingFunction(float start, float end, float time);

	public static EasingFunction GetFunction(dfEasingType easeType)
	{
		if (easeType == dfEasingType.QuadEaseInOut) return QuadEaseInOut;
		return (start, end, time) => start + (end - start) * time;
	}

	static float QuadEaseInOut(float start, float end, float time)
	{
		time *= 2f;
		end -= start;
		if (time < 1f) return end / 2f * time * time + start;
		time--;
		return -end / 2f * (time * (time - 2f) - 1f) + start;
	}
}
