using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Braravex.SN.PhonecallSystem;
using Braravex.Unity.Engine;
using Braravex.Unity.Engine.Audio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts the game on the stand-in as the example does. The save folder is one for the
/// whole run, because LoadSave reads Application.persistentDataPath once.</summary>
public static class TestGame
{
	public static readonly string DataPath = Path.Combine(AppContext.BaseDirectory, "Saves");

	public static void Start(bool clearSaves = true)
	{
		if (clearSaves && Directory.Exists(DataPath))
			Directory.Delete(DataPath, true);
		// The library's calls are static and outlive a game; a call left running by an earlier
		// game is cancelled, which rewinds its dialogue, as a restarted app would have them.
		foreach (FieldInfo field in typeof(PhonecallLibrary).GetFields())
			if (field.GetValue(null) is Phonecall call && call.CurrentState != Phonecall.State.Idle)
				call.Cancel();
		// So is the resource cache, which would hand out the assets of an earlier game.
		typeof(ResourceManager).GetField("self", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Simulator.Reset();
		Program.FillMinigamePrefabs();
		// The sound system's sources are static too; those of an earlier game are gone with it.
		((List<AudioSource>)typeof(AudioController).GetField("audioSources", BindingFlags.Static | BindingFlags.NonPublic)
			.GetValue(null)).RemoveAll(source => source == null);
		// CustomTime keeps the last game's time until the new game's first frame.
		CustomTime.Update();
		Simulator.PersistentDataPath = DataPath;
		Simulator.SceneBuilder = Program.BuildScene;
		Simulator.LoadScene("MainScene");
		Program.Wait(1);
	}

	public static void Click(string name)
	{
		GameObject target = Program.FindActive(name);
		Assert.True(target != null && Simulator.Click(target), "nothing to click: " + name);
		Simulator.Step(Program.FRAME_SECONDS);
	}

	public static string Text(string name)
	{
		GameObject target = Program.FindActive(name);
		return target == null ? null : target.GetComponent<Text>().text;
	}

	/// <summary>What the game logs while the action runs.</summary>
	public static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
