using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host as a player does, each test from a new install.</summary>
public static class Player
{
	/// <summary>A first start on a new device: no saved keys, the game's statics as at launch.</summary>
	public static void NewInstall()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".txt");
		File.Delete(PlayerPrefs.path);
		Restart();
	}

	/// <summary>The program is started again: saved keys stay, the statics start anew.</summary>
	public static void Restart()
	{
		foreach (Type t in typeof(AreaEmpty).Assembly.GetTypes())
		{
			if (t.Namespace == "UnityEngine" || t.IsGenericTypeDefinition || t.Name.StartsWith("<")) continue;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			if (t.TypeInitializer == null) continue;
			// The type's static initializer runs again, as at a new start of the program.
			DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
			ILGenerator il = init.GetILGenerator();
			il.Emit(OpCodes.Call, t.TypeInitializer);
			il.Emit(OpCodes.Ret);
			init.Invoke(null, null);
		}
		Engine.errors = 0;
		Host.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
	}

	public static bool Shows(string name) { return Host.Find(name) != null; }
}
