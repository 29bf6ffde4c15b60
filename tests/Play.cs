using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start command does, on a fresh device, and drives it with the player's
/// typed commands.
/// </summary>
public static class Play
{
	/// <summary>What the boot printed.</summary>
	public static StringWriter Output = new StringWriter();
	/// <summary>Every line the game logged since the boot.</summary>
	public static readonly List<string> Log = new List<string>();

	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

	/// <summary>Notes the loaded value of every static of the game and the libraries' stand-ins.</summary>
	static Play()
	{
		Host.Logged += line => Log.Add(line);
		foreach (Assembly assembly in new[] { typeof(GameController).Assembly, typeof(Unibiller).Assembly })
			foreach (Type type in assembly.GetTypes())
			{
				if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters)
					continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly)
						statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
	}

	/// <summary>A fresh player start: no saved settings (keepPrefs: the next start of the same device), the game's statics as loaded, the scenes registered.</summary>
	public static void Start(bool android = false, bool keepPrefs = false)
	{
		ResetStatics();
		Host.Reset();
		Host.EchoLog = false;
		if (!keepPrefs)
		{
			PlayerPrefs.path = null;
			PlayerPrefs.Reload();
		}
		Log.Clear();
		if (android)
			Host.platform = RuntimePlatform.Android;
		Scenes.Register();
		Host.Start("Splash");
	}

	/// <summary>Starts and plays until GameScene has settled.</summary>
	public static void Boot(bool android = false, bool keepPrefs = false)
	{
		Start(android, keepPrefs);
		Output = new StringWriter();
		Commands.Boot(Output);
	}

	/// <summary>Runs typed commands and returns what they printed.</summary>
	public static string Do(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines)
			Commands.Run(line, output);
		return output.ToString();
	}

	public static string Show(string name = null)
	{
		StringWriter output = new StringWriter();
		Commands.Show(name, output);
		return output.ToString();
	}

	public static GameObject Obj(string name) { return GameObject.Find(name); }
	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	public static GameObject Helicopter { get { Aircraft a = Find<Aircraft>(); return a != null ? a.gameObject : null; } }
	public static float Fuel { get { return (float)Unibiller.GetCurrencyBalance(UnibillController.CURRENCY_GAS); } }

	/// <summary>Fly Now, then waits until the engine has booted.</summary>
	public static void FlyNow()
	{
		Do("send ButtonFlyNow OnClick", "wait 2.5");
	}

	/// <summary>From the start pad of a Bell 47's first mission: climb, fly forward to the end pad, level and set down gently.</summary>
	public static void FlyToEndPadAndLand()
	{
		Do("hold 3", "wait 1.5", "axis Pitch 0.5", "wait 0.3", "axis Pitch 0.001", "wait 8",
			"axis Pitch -0.5", "wait 0.3", "axis Pitch -0.001", "release 3", "hold 1", "wait 6");
	}

	/// <summary>The game's statics back to their loaded values, as in a new process; collections start empty again.</summary>
	static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> loaded in statics)
		{
			object value = loaded.Value;
			if (value is Array)
				value = ((Array)value).Clone();
			else if (value is System.Collections.ICollection)
				value = Activator.CreateInstance(value.GetType());
			loaded.Key.SetValue(null, value);
		}
	}
}
