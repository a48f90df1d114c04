// Stand-in for NGUI: EventDelegate, a callback kept either as a delegate or as a target and method name.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	/// <summary>When set, Execute removes this delegate from its list after running it once.</summary>
	public bool oneShot = false;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCachedCallback = null; } }
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCachedCallback = null; } }

	/// <summary>A delegate is valid when it has a callback, or a live target and a method name.</summary>
	public bool isValid
	{
		get
		{
			if (mCachedCallback != null) return true;
			return !ReferenceEquals(mTarget, null) && mTarget != null && !string.IsNullOrEmpty(mMethodName);
		}
	}

	/// <summary>Enabled unless the target is a disabled behaviour.</summary>
	public bool isEnabled
	{
		get
		{
			if (ReferenceEquals(mTarget, null) && mCachedCallback != null) return true;
			return mTarget != null && mTarget.enabled;
		}
	}

	void Set(Callback call)
	{
		mCachedCallback = call;
		if (call != null)
		{
			mTarget = call.Target as MonoBehaviour;
			mMethodName = call.Method.Name;
		}
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	/// <summary>Binds a target and method name to the parameterless method of that name, public or not.</summary>
	Callback Resolve()
	{
		if (mCachedCallback != null) return mCachedCallback;
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (System.Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
			if (mi != null && mi.ReturnType == typeof(void))
			{
				mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
				return mCachedCallback;
			}
		}
		Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
		return null;
	}

	/// <summary>Runs the callback; false when there was nothing to run.</summary>
	public bool Execute()
	{
		Callback call = Resolve();
		if (call == null) return false;
		// A delegate bound to a destroyed behaviour does nothing, as Unity drops messages to dead objects.
		if (!ReferenceEquals(mTarget, null) && mTarget == null) return false;
		call();
		return true;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = null;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb)
			return mCachedCallback == cb || (cb.Target as MonoBehaviour == mTarget && cb.Method.Name == mMethodName);
		if (obj is EventDelegate del)
		{
			if (ReferenceEquals(del, this)) return true;
			return ReferenceEquals(del.mTarget, mTarget) && del.mMethodName == mMethodName
				&& (mCachedCallback == null || del.mCachedCallback == null || mCachedCallback == del.mCachedCallback);
		}
		return false;
	}

	public override int GetHashCode() { return (mMethodName ?? "").GetHashCode(); }

	public override string ToString()
	{
		if (ReferenceEquals(mTarget, null) && mCachedCallback == null) return null;
		string typeName = ReferenceEquals(mTarget, null) ? "" : mTarget.GetType().ToString();
		return string.IsNullOrEmpty(typeName) ? mMethodName : typeName + "/" + mMethodName;
	}

	/// <summary>Runs every delegate in the list in order; one-shot delegates are removed once run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			del.Execute();
			// The callback may have changed the list; only advance when this entry is still in place.
			if (i >= list.Count || list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].isValid) return true;
		return false;
	}

	/// <summary>Replaces the whole list with this one callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	/// <summary>Appends the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(callback)) return list[i];
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev != null && ev.oneShot); }

	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(ev)) return;
		ev.oneShot = oneShot;
		list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(callback)) { list.RemoveAt(i); return true; }
		return false;
	}

	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != null && list[i].Equals(ev)) { list.RemoveAt(i); return true; }
		return false;
	}
}
