// Stands in for NGUI's EventDelegate: a callback, or a script and a method name found when it runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate {
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	[NonSerialized] Callback callback;

	public EventDelegate() { }

	public EventDelegate(Callback call) {
		callback = call;
		target = call.Target as MonoBehaviour;
		methodName = call.Method.Name;
	}

	public EventDelegate(MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() {
		if ((object)target != null && target == null) return; // its script is destroyed
		// A copy made by Instantiate points at another target: find the method on it.
		if (callback != null && ((object)target == null || ReferenceEquals(callback.Target, target))) {
			callback();
			return;
		}
		if ((object)target == null) return;
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null) {
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
				return;
			}
		}
		Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
	}

	public override bool Equals(object obj) {
		EventDelegate d = obj as EventDelegate;
		return d != null && ReferenceEquals(d.target, target) && d.methodName == methodName
			&& ((object)target != null || Equals(d.callback, callback));
	}

	public override int GetHashCode() {
		return methodName == null ? 0 : methodName.GetHashCode();
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		return Add(list, new EventDelegate(callback));
	}

	// No twins: a delegate equal to one in the list is not added again.
	public static EventDelegate Add(List<EventDelegate> list, EventDelegate del) {
		if (!list.Contains(del)) list.Add(del);
		return del;
	}

	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}
}
