using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start in this process, as a user would, on a prefs file of its own, and gives back what it printed.
public static class Play
{
	public static string prefsFile;

	// prefs: key, value pairs (int, float or string) written to the prefs file first
	public static string Run(string commands, object[] prefs = null, params string[] options)
	{
		ResetStatics();
		prefsFile = Path.GetTempFileName();
		StringBuilder text = new StringBuilder();
		for (int i = 0; prefs != null && i < prefs.Length; i += 2)
			text.Append(prefs[i] + "\t" + (prefs[i + 1] is int ? "int" : prefs[i + 1] is float ? "float" : "string") + "\t" + prefs[i + 1] + "\n");
		File.WriteAllText(prefsFile, text.ToString());
		StringBuilder output = new StringBuilder();
		Host.Output = line => output.AppendLine(line);
		List<string> args = new List<string> { "--prefs", prefsFile };
		args.AddRange(options);
		Program.Run(args.ToArray(), new StringReader(commands.Replace(';', '\n')));
		return output.ToString();
	}

	// A stored value after the run, as the prefs file holds it.
	public static int Pref(string key, int fallback = 0)
	{
		Host.PrefsPath = prefsFile;
		return PlayerPrefs.GetInt(key, fallback);
	}

	public static GameManager Game { get { return SingletonDestroy<GameManager>.Instance; } }

	// Goes on typing commands (';'-separated) into the start that Run left running; what they printed.
	public static string Then(string commands)
	{
		StringBuilder output = new StringBuilder();
		Host.Output = line => output.AppendLine(line);
		foreach (string line in commands.Split(';'))
		{
			output.AppendLine("> " + line);
			Host.Run(Program.Command(line));
		}
		return output.ToString();
	}

	static List<object[]> initial;

	// Every static field of the game and the stand-ins back to what a new process has.
	static void ResetStatics()
	{
		Host.Reset();
		if (initial == null)
		{
			initial = new List<object[]>();
			foreach (Assembly a in new[] { typeof(GameManager).Assembly, typeof(Host).Assembly, typeof(Program).Assembly })
				foreach (Type t in a.GetTypes())
					if (!t.ContainsGenericParameters)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsLiteral && !f.IsInitOnly)
							{
								object value = f.GetValue(null);
								PropertyInfo count = (value == null) ? null : value.GetType().GetProperty("Count");
								bool empty = count != null && (int)count.GetValue(value) == 0;
								initial.Add(new object[] { f, value, empty });
							}
		}
		foreach (object[] entry in initial)
		{
			((FieldInfo)entry[0]).SetValue(null, entry[1]);
			if ((bool)entry[2]) entry[1].GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(entry[1], null);
		}
	}
}
