using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: does the engine's part, loading the scene and stepping it, and reads the
/// player's touches and keys as typed commands, one a line.
/// </summary>
public static class Program
{

	public static void Main(string[] args)
	{
		if (args.Length > 0)
		{
			Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
		}
		start();
		Console.WriteLine(status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try { Console.WriteLine(run(line)); }
			catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
		}
	}

	public static void start()
	{
		Engine.builder = Scene.build;
		Engine.Load("SampleScene");
	}

	public static sled current()
	{
		return GameObject.Find("sled").GetComponent<sled>();
	}

	/// <summary>
	/// Runs one command and returns the status line: step N, key NAME, keyup NAME, set FIELD VALUE,
	/// or a public method of the sled with an optional int, as a button's OnClick calls it.
	/// </summary>
	public static string run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return status();
		if (words[0] == "step")
		{
			int steps = words.Length > 1 ? int.Parse(words[1]) : 1;
			for (int i = 0; i < steps; i++) Engine.Step();
		}
		else if (words[0] == "key") Input.held.Add(Enum.Parse<KeyCode>(words[1]));
		else if (words[0] == "keyup") Input.held.Remove(Enum.Parse<KeyCode>(words[1]));
		else if (words[0] == "set")
		{
			FieldInfo field = typeof(sled).GetField(words[1]);
			field.SetValue(current(), Convert.ChangeType(words[2], field.FieldType));
		}
		else
		{
			object[] arguments = words.Skip(1).Select(w => (object)int.Parse(w)).ToArray();
			MethodInfo method = typeof(sled).GetMethods().FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == arguments.Length);
			if (method == null) return "unknown command: " + line;
			Engine.Frame(() => method.Invoke(current(), arguments));
		}
		return status();
	}

	public static string status()
	{
		sled s = current();
		string sprite = new[] { "sledAnimationsRed", "sledAnimationsYellow", "sledAnimationsBlue", "sledAnimationsSuper" }.First(n => GameObject.Find(n));
		Transform t = s.transform;
		return $"score {text("score")} | high {text("highScoreString")} | fuel {s.gasTimerString.text} | popup {s.popupScoreString.text}"
			+ $" | needle {s.pointer.transform.eulerAngles.z:F1} | speed {s.GetComponent<Rigidbody2D>().velocity.magnitude:F2}"
			+ $" | at ({t.position.x:F1}, {t.position.y:F1}, {t.eulerAngles.z:F0}deg) | popup centred {s.crashPopup.transform.position.Equals(s.centerParent.transform.position)} | sprite {sprite}";
	}

	static string text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
}
