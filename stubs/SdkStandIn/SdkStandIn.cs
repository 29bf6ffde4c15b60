// Shared helper of the stand-ins for the ad SDKs, Google Analytics and Unibill, written for this
// project: it delivers their callbacks on the engine's main thread, a number of frames after the
// call (frames, not game time, since the game sets Time.timeScale to 0 while an ad shows).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs queued stand-in callbacks from its Update. It lives on a DontDestroyOnLoad object
/// made on first use and made again if destroyed; the queue belongs to the instance, so an engine
/// reset drops it.</summary>
sealed class SdkStandIn : MonoBehaviour
{
	/// <summary>Frames from a show to its close (half a second of the player's time).</summary>
	internal const int ShowFrames = 30;

	static SdkStandIn instance;
	readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

	/// <summary>Runs the action on a later frame: that many frames from now, at least one.</summary>
	internal static void Later(int frames, Action action)
	{
		if (instance == null)
		{
			GameObject go = new GameObject("SdkStandIn");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<SdkStandIn>();
		}
		instance.queue.Add(new KeyValuePair<int, Action>(Time.frameCount + Math.Max(1, frames), action));
	}

	/// <summary>The handlers of an event, without those whose script has been destroyed.</summary>
	internal static IEnumerable<T> Live<T>(T handlers) where T : Delegate
	{
		if (handlers == null)
			yield break;
		foreach (Delegate d in handlers.GetInvocationList())
		{
			UnityEngine.Object target = d.Target as UnityEngine.Object;
			if ((object)target == null || target)
				yield return (T)d;
		}
	}

	void Update()
	{
		int now = Time.frameCount;
		for (int i = 0; i < queue.Count;)
		{
			if (queue[i].Key > now)
			{
				i++;
				continue;
			}
			Action action = queue[i].Value;
			queue.RemoveAt(i);
			action();
			if (this == null)
				return;
		}
	}
}
