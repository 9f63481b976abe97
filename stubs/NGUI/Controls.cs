// Stand-in for NGUI's EventDelegate, buttons, progress bar/slider, popup list, input and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A prefab-set call of a public parameterless method on a behaviour ("#path:Method").</summary>
[Serializable]
public class EventDelegate
{
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }
	EventDelegate() { }

	public void Execute()
	{
		if (mTarget == null || !mTarget.gameObject.activeInHierarchy) return;
		// Only a public parameterless instance method of the target is looked up and called,
		// whereas NGUI's EventDelegate can also pass parameters to the method it calls.
		MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
		try { m.Invoke(mTarget, null); }
		catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}
}

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer { }

public class UIButton : UIButtonColor
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;
	public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; } }

	void OnClick()
	{
		if (current != null || !enabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField] float mValue = 1f;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIPopupList : UIWidgetContainer
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	[SerializeField] string mSelectedItem;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			UIPopupList old = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = old; }
		}
	}
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mValue = "";
	public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public static class NGUITools
{
	/// <summary>A random int from min to max, both included.</summary>
	public static int RandomRange(int min, int max) { return min == max ? min : UnityEngine.Random.Range(min, max + 1); }
}
