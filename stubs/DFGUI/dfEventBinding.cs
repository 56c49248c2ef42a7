// Stand-in for the Daikon Forge GUI library: dfEventBinding, which calls a member of a target component by name when an event of a source component is raised.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using UnityEngine;

[Serializable]
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;
}

public class dfEventBinding : MonoBehaviour
{
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	static readonly Dictionary<Type, Func<Action<object[]>, Delegate>> handlerMakers = new Dictionary<Type, Func<Action<object[]>, Delegate>>();

	public dfComponentMemberInfo DataSource = new dfComponentMemberInfo();
	public dfComponentMemberInfo DataTarget = new dfComponentMemberInfo();

	Action unbind;

	void Start() { Bind(); }
	void OnEnable() { if (startDone) Bind(); }
	void OnDisable() { Unbind(); }

	public void Bind()
	{
		Unbind();
		Component source = DataSource.Component, target = DataTarget.Component;
		if (source == null || target == null) return;
		EventInfo ev = source.GetType().GetEvent(DataSource.MemberName);
		if (ev == null) throw new MissingMemberException(source.GetType().Name, DataSource.MemberName);
		int count = ev.EventHandlerType.GetMethod("Invoke").GetParameters().Length;
		MethodInfo method = FindMethod(target.GetType(), DataTarget.MemberName, count);
		if (method == null) throw new MissingMethodException(target.GetType().Name, DataTarget.MemberName);
		bool passArgs = method.GetParameters().Length == count;
		Delegate handler = MakeHandler(ev.EventHandlerType,
			args => method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, passArgs ? args : null, null));
		ev.AddEventHandler(source, handler);
		unbind = () => ev.RemoveEventHandler(source, handler);
	}

	public void Unbind()
	{
		if (unbind != null) unbind();
		unbind = null;
	}

	// The method named name taking the event's arguments, else one taking none (nearest class first).
	static MethodInfo FindMethod(Type type, string name, int count)
	{
		for (; type != null; type = type.BaseType)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in type.GetMethods(Members))
			{
				if (m.Name != name) continue;
				int n = m.GetParameters().Length;
				if (n == count) return m;
				if (n == 0) none = m;
			}
			if (none != null) return none;
		}
		return null;
	}

	// A delegate of the event's type that hands its arguments to sink.
	static Delegate MakeHandler(Type delegateType, Action<object[]> sink)
	{
		Func<Action<object[]>, Delegate> maker;
		if (!handlerMakers.TryGetValue(delegateType, out maker))
		{
			ParameterExpression sinkParam = Expression.Parameter(typeof(Action<object[]>));
			ParameterExpression[] args = Array.ConvertAll(delegateType.GetMethod("Invoke").GetParameters(),
				p => Expression.Parameter(p.ParameterType, p.Name));
			Expression call = Expression.Invoke(sinkParam, Expression.NewArrayInit(typeof(object),
				Array.ConvertAll(args, a => (Expression)Expression.Convert(a, typeof(object)))));
			maker = Expression.Lambda<Func<Action<object[]>, Delegate>>(Expression.Lambda(delegateType, call, args), sinkParam).Compile();
			handlerMakers[delegateType] = maker;
		}
		return maker(sink);
	}
}
