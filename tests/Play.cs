using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game the way the host does, in a save folder of its own, and keeps what it prints.</summary>
public class Play {
	static readonly List<KeyValuePair<FieldInfo, object>> firstValues = new List<KeyValuePair<FieldInfo, object>>();

	static Play() {
		IEnumerable<Type> types = new[] { typeof(Host), typeof(SaveValue), typeof(Engine) }.SelectMany(t => t.Assembly.GetTypes())
			.Where(t => !t.ContainsGenericParameters).Append(typeof(Singletone<AndroidAdMobController>));
		foreach (Type t in types) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!f.IsLiteral && !f.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
	}

	public readonly StringWriter Out = new StringWriter();
	public readonly string Saves;

	/// <summary>A fresh start of the program; pass the folder of an earlier play to start it again on its saves.</summary>
	public Play(string saves = null) {
		foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, f.Value);
		Engine.Reset();
		Saves = saves ?? Directory.CreateTempSubdirectory("play").FullName;
		Application.persistentDataPath = Saves;
		Engine.Out = Out;
		Host.Start();
	}

	public Play Do(params string[] commands) {
		foreach (string c in commands) {
			Host.Do(c);
			Engine.Step();
		}
		return this;
	}

	/// <summary>Publisher and logo screens pass by themselves.</summary>
	public Play ToMainScreen() {
		Do("wait 16");
		Assert.Equal("Main - Screen", Application.loadedLevelName);
		return this;
	}

	public string Text { get { return Out.ToString(); } }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
