// A small working replacement of iTween, written for this project from the calls the game makes:
// MoveTo adds an iTween component to the object that moves it in a straight line over "time"
// seconds of Time.deltaTime and then removes itself. A new tween replaces the running ones when it
// starts, on the frame after MoveTo, from where the object is then.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 mFrom, mTo;
	float mTime, mElapsed;
	bool mLocal, mStarted, mStopped;
	Hashtable mArgs;

	// Pairs of name and value.
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
			throw new ArgumentException("iTween.Hash needs name and value pairs");
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// Keys: "x", "y", "z" (a missing axis stays), "time" (seconds, 1 by default), "islocal".
	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().mArgs = args;
	}

	void Start()
	{
		foreach (iTween old in GetComponents<iTween>())
			if (old.mStarted && !old.mStopped)
			{
				old.mStopped = true;
				Destroy(old);
			}
		mStarted = true;
		mLocal = mArgs.Contains("islocal") && Convert.ToBoolean(mArgs["islocal"], CultureInfo.InvariantCulture);
		mFrom = mLocal ? transform.localPosition : transform.position;
		mTo = new Vector3(Number(mArgs, "x", mFrom.x), Number(mArgs, "y", mFrom.y), Number(mArgs, "z", mFrom.z));
		mTime = Number(mArgs, "time", 1f);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : fallback;
	}

	void Update()
	{
		if (mStopped)
			return;
		mElapsed += Time.deltaTime;
		float k = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		Vector3 p = Vector3.Lerp(mFrom, mTo, k);
		if (mLocal)
			transform.localPosition = p;
		else
			transform.position = p;
		if (k >= 1f)
		{
			mStopped = true;
			Destroy(this);
		}
	}
}
