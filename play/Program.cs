/*
 * Drives the game from text: it registers the scene builders, loads "Title", then runs each line
 * of standard input as a play command until input ends or the game asks to quit. Run splits a line
 * into words and turns each command into Host input, frame stepping, a Random seed or a prefab
 * copy, returning an error text that Main prints after "? ". Screen writes the last frame's GUI
 * record, then each active object with its screen position, playing clip and texture, as text
 * lines.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds "Title", then plays the commands read from standard input until they end or
/// the game quits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.LoadScene("Title");
		string line;
		// Quit is checked before each read, so a quit raised during a wait leaves the rest of the
		// input unread.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string error = Run(line);
			if (error != null) Console.WriteLine("? " + error);
		}
		if (Host.QuitRequested) Console.WriteLine("quit");
	}

	/// <summary>Runs one play command; returns an error text, or null.</summary>
	public static string Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # give null, so nothing is printed for them.
		if (w.Length == 0 || w[0].StartsWith("#")) return null;
		try
		{
			switch (w[0])
			{
				// Host.Run rounds S / 0.02 to a frame count: wait 1 runs 50 frames.
				case "wait": Host.Run(Num(w[1])); return null;
				case "mouse": Host.MousePosition = new Vector3(Num(w[1]), Num(w[2]), 0); return null;
				case "down": Host.MouseDown(); return null;
				case "up": Host.MouseUp(); return null;
				case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); return null;
				case "seed": UnityEngine.Random.seed = int.Parse(w[1]); return null;
				case "screen": Console.Write(Screen()); return null;
				case "spawn":
					GameObject prefab;
					if (!Scenes.Catalogue.TryGetValue(w[1], out prefab)) return "no prefab " + w[1] + " here; try: " + string.Join(" ", Scenes.Catalogue.Keys);
					UnityEngine.Object.Instantiate(prefab, new Vector3(Num(w[2]), Num(w[3]), Num(w[4])), Quaternion.identity);
					return null;
			}
			return "commands: wait S, mouse X Y, down, up, key NAME, spawn NAME X Y Z, seed N, screen";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// Missing words, unparsable numbers and unknown key names all end up here.
			return "bad command: " + line;
		}
	}

	/// <summary>
	/// Invariant culture makes 1.5 parse the same under any locale.
	/// </summary>
	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>What the last frame drew, then each active object as the camera sees it.</summary>
	public static string Screen()
	{
		var s = new System.Text.StringBuilder();
		s.AppendLine(string.Format(CultureInfo.InvariantCulture, "== {0} at {1:0.00} s", Host.SceneName, Time.time));
		foreach (GuiItem g in Host.Screen) s.AppendLine("gui " + g);
		Camera cam = Camera.main;
		foreach (GameObject go in Host.AllActive())
		{
			Vector3 p = go.transform.position;
			s.Append("obj " + go.name + " tag=" + go.tag + " pos=" + p + " yaw=" + go.transform.rotation.yaw.ToString("0"));
			if (cam != null)
			{
				Vector3 sp = cam.WorldToScreenPoint(p);
				// A positive z means the point lies in front of the camera; objects behind it get
				// no screen field.
				if (sp.z > 0) s.Append(string.Format(CultureInfo.InvariantCulture, " screen=({0:0}, {1:0})", sp.x, sp.y));
			}
			Animation a = go.GetComponent<Animation>();
			if (a != null && a.playing != null) s.Append(" clip=" + a.playing);
			Renderer r = go.GetComponent<Renderer>();
			if (r != null)
				s.Append(" tex=" + (r.material.mainTexture == null ? "-" : r.material.mainTexture.name) + " color=" + r.material.color + (r.enabled ? "" : " hidden"));
			s.AppendLine();
		}
		return s.ToString();
	}
}
