// A small working replacement of NGUI's EventDelegate, written for this project from the calls the
// game makes: a target MonoBehaviour plus a method name (as a scene would wire it), or a callback.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback mCallback;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public EventDelegate(Callback call)
	{
		mCallback = call;
		// A method of a component is also kept by name, so a copied object calls its own copy.
		if (call != null && call.Target is MonoBehaviour)
		{
			target = (MonoBehaviour)call.Target;
			methodName = call.Method.Name;
		}
	}

	public void Execute()
	{
		if (mCallback != null)
		{
			if (!(mCallback.Target is MonoBehaviour) || (MonoBehaviour)mCallback.Target != null)
				mCallback();
			return;
		}
		if (target == null || string.IsNullOrEmpty(methodName))
			return;
		MethodInfo m = null;
		for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
			m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
		if (m == null)
		{
			Debug.LogError("EventDelegate: " + target.GetType().Name + "." + methodName + " not found");
			return;
		}
		try
		{
			m.Invoke(target, null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		// A handler may change the list, so it is walked by index.
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null)
				list[i].Execute();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.mCallback != null && d.mCallback.Equals(callback))
				return d;
		EventDelegate added = new EventDelegate(callback);
		list.Add(added);
		return added;
	}
}
