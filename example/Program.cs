using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes, boots from Splash and reads the player's typed commands, one a
/// line, until quit, the end of input or the game's own quit. With --android the device is an
/// Android phone; by default it is the editor.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Reset();
		if (Array.IndexOf(args, "--android") >= 0)
			Host.platform = RuntimePlatform.Android;
		Scenes.Register();
		Host.Start("Splash");
		Commands.Boot(Console.Out);
		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line, Console.Out))
		{
		}
		PlayerPrefs.Save();
		return 0;
	}
}
