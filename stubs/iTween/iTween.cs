// A small working replacement of iTween, written for this project from the calls the game makes:
// MoveTo adds an iTween component to the object that moves it in a straight line over "time"
// seconds of Time.deltaTime and then removes itself. A new MoveTo replaces a running one.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 mFrom, mTo;
	float mTime, mElapsed;
	bool mLocal, mStopped;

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
		foreach (iTween old in target.GetComponents<iTween>())
		{
			old.mStopped = true;
			Destroy(old);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.mLocal = args.Contains("islocal") && Convert.ToBoolean(args["islocal"], CultureInfo.InvariantCulture);
		tween.mFrom = tween.mLocal ? target.transform.localPosition : target.transform.position;
		tween.mTo = new Vector3(Number(args, "x", tween.mFrom.x), Number(args, "y", tween.mFrom.y), Number(args, "z", tween.mFrom.z));
		tween.mTime = Number(args, "time", 1f);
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
