using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>What a new run of the game starts from: an empty engine, a prefs file (a new temporary one unless given),
/// and the static fields of the game and its plug-ins as a new process has them (taken before any test ran).</summary>
static class NewRun
{
	static readonly Dictionary<FieldInfo, object> first = new Dictionary<FieldInfo, object>();

	static NewRun()
	{
		foreach (Assembly assembly in new[] { typeof(SceneStepManager).Assembly, typeof(Loader).Assembly })
			foreach (System.Type type in assembly.GetTypes())
				if (!type.ContainsGenericParameters)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly) first[field] = field.GetValue(null);
	}

	public static void Start(string prefsFile = null)
	{
		Engine.Reset();
		PlayerPrefs.FilePath = prefsFile ?? Path.GetTempFileName();
		foreach (KeyValuePair<FieldInfo, object> field in first) field.Key.SetValue(null, field.Value);
	}

	/// <summary>Typed commands, one after another, as the player reads them.</summary>
	public static void Run(params string[] commands)
	{
		foreach (string command in commands) Game.Run(command);
	}

	/// <summary>What the game logs (Debug.Log lines) while the steps run.</summary>
	public static string Logged(System.Action steps)
	{
		TextWriter console = System.Console.Out, log = new StringWriter();
		System.Console.SetOut(log);
		try { steps(); }
		finally { System.Console.SetOut(console); }
		return log.ToString();
	}

	/// <summary>Typed commands, as Run, and what the game logged meanwhile.</summary>
	public static string Logged(params string[] commands)
	{
		return Logged(() => Run(commands));
	}
}
