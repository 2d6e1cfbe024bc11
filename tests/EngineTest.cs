using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a clean engine, cleared PlayerPrefs and the game's static state as it was
/// when the program started.
/// </summary>
public abstract class EngineTest
{
	static readonly List<KeyValuePair<FieldInfo, object>> statics = new List<KeyValuePair<FieldInfo, object>>();

	static EngineTest()
	{
		foreach (Assembly a in new[] { typeof(PlanesManager).Assembly, typeof(AdMobController).Assembly })
			foreach (Type t in a.GetTypes())
			{
				if (t.IsGenericTypeDefinition || t.Namespace != null) continue;
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly && !f.IsLiteral)
						statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
	}

	protected EngineTest()
	{
		Restart();
	}

	/// <summary>A clean engine and the game's statics as at program start.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> s in statics)
			s.Key.SetValue(null, s.Value is Array ? ((Array)s.Value).Clone() : s.Value);
		MyStoreKitEventListener.unlocked.Clear();
	}

	/// <summary>A scene object with the given components, woken as a scene load wakes it.</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		GameObject go = null;
		EngineHost.Build(() =>
		{
			go = new GameObject(name);
			foreach (Type t in components) go.AddComponent(t);
		});
		return go;
	}

	/// <summary>The mission scene of the example (mission 2 by default), loaded and run to its Start.</summary>
	protected static void LoadMission(int missionIndex = 1, Action<PlanesManager> setup = null)
	{
		Program.RegisterPrefabs();
		EngineHost.Register("MissionSettings/Mission" + (missionIndex + 1), Resources.Load("MissionSettings/Mission2"));
		if (setup != null)
			setup((PlanesManager)((GameObject)Resources.Load("MissionSettings/Mission2")).GetComponent(typeof(PlanesManager)));
		EngineHost.Scene("missionTemplate", Program.BuildMissionScene);
		PlayerPrefs.SetInt("MissionIndex", missionIndex);
		Application.LoadLevel("missionTemplate");
		EngineHost.Frame();
		EngineHost.Frame();
	}
}
