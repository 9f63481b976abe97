// Starts a scene the way the host does, on a fresh data folder and fresh static state, and drives it
// with the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class TestGame
{
	public readonly GamePlayer Player;
	public readonly StringWriter Output = new StringWriter();
	public readonly string DataPath;
	/// <summary>Errors, warnings and exceptions the game logged.</summary>
	public readonly List<string> Errors = new List<string>();

	TestGame(string dataPath)
	{
		DataPath = dataPath;
		Player = new GamePlayer(dataPath, Output);
	}

	/// <summary>A new player process: no objects, every static of the game back to its start value.</summary>
	public static TestGame Start(string scene = "GameScene", string dataPath = null)
	{
		PlayerLoop.Reset();
		ResetStatics();
		// The game's FrameTimer finalizer calls TimerManager.Instance: the old game's timers are finalized
		// now, not on the finalizer thread while the new game makes its singletons.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		TestGame game = new TestGame(dataPath ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		UnityEngine.Debug.handler = (kind, text) => { if (kind != "Log" && !OtherGamesConstant(text)) game.Errors.Add(kind + ": " + text); };
		UnityEngine.Random.InitState(1);
		game.Player.Start(scene);
		return game;
	}

	/// <summary>
	/// common_constant holds the constants of both the 2048 game and the jump-run, and each scene's reader logs the
	/// other's rows as unknown keys.
	/// </summary>
	static bool OtherGamesConstant(string text)
	{
		string[] jumpRun = { "JUMP_POWER", "SPRING_POWER", "SPEED", "BASE_CHARNAME" };
		if (text.StartsWith("_2048COMMON_DATA Key ")) return jumpRun.Contains(text.Substring(21));
		if (!text.StartsWith("COMMON_CONSTANT Error ")) return false;
		string key = text.Substring(22);
		return !jumpRun.Contains(key) && File.ReadLines(Path.Combine(Resources.root, "GameData/DataTable/common_constant.txt")).Any(l => l.StartsWith(key + "\t"));
	}

	static List<KeyValuePair<FieldInfo, object>> s_startValues;

	/// <summary>Puts every static field of the game and the stand-ins back to the value it had before the first start.</summary>
	static void ResetStatics()
	{
		if (s_startValues == null)
		{
			s_startValues = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type type in typeof(DlgBase).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
				foreach (Type t in new[] { type, type.BaseType })
					if (t != null && (t == type || t.IsGenericType && t.GetGenericTypeDefinition().Name.StartsWith("CSingleton")))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly) s_startValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
		}
		foreach (KeyValuePair<FieldInfo, object> pair in s_startValues) pair.Key.SetValue(null, pair.Value);
	}

	public string Run(params string[] lines)
	{
		Output.GetStringBuilder().Clear();
		foreach (string line in lines) Player.Run(line);
		return Output.ToString();
	}

	public string Show() { return Player.Show(); }

	/// <summary>Whether the object at that path (or path end) is active.</summary>
	public bool Active(string path) { return Player.FindObject(path) != null; }
}
