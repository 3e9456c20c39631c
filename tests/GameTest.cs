using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's scenes as the start does and plays them as a player would.</summary>
public abstract class GameTest
{
	static GameTest() { Scenes.Register(); Host.Output = null; }

	/// <summary>A clean start with seeded Random and the given saved prefs, then the scene's first frame.</summary>
	protected static void Start(string scene, int seed, params (string key, int value)[] prefs)
	{
		Host.Reset(seed);
		foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
		Host.LoadScene(scene);
		Wait(0.02f);
	}

	protected static void Wait(float seconds) { Host.Run(seconds); }

	/// <summary>The text of what the last frame drew, each item stripped of its markup.</summary>
	protected static string[] Gui { get { return Host.Screen.Select(g => g.ToString()).ToArray(); } }

	/// <summary>Whether an item of the last frame shows this text (markup and outer spaces aside).</summary>
	protected static bool Shows(string text)
	{
		return Gui.Any(g => g.IndexOf('"') >= 0 && g.Substring(g.IndexOf('"') + 1, g.LastIndexOf('"') - g.IndexOf('"') - 1).Trim() == text);
	}

	protected static GameObject[] Objects(string name) { return Host.AllActive().Where(o => o.name == name).ToArray(); }

	protected static T[] Live<T>() where T : Component
	{
		return Host.AllActive().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
	}

	/// <summary>Puts the pointer where the game's scope (drawn above it) covers the point.</summary>
	protected static void AimAt(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Host.MousePosition = new Vector3(s.x, s.y - (Screen.height * 0.16f - 40), 0);
	}

	/// <summary>Holds the button on the point for the given seconds.</summary>
	protected static void Fire(Vector3 world, float seconds)
	{
		AimAt(world);
		Host.MouseDown();
		Wait(seconds);
		Host.MouseUp();
	}

	protected static void Spawn(string name, float x, float y, float z)
	{
		Object.Instantiate(Scenes.Catalogue[name], new Vector3(x, y, z), Quaternion.identity);
	}

	protected static bool Logged(string line) { return Host.Log.Contains(line); }
}

public abstract class StageTest : GameTest
{
	/// <summary>Presses the GUI button with this text, as drawn on the last frame.</summary>
	protected static void Click(string text)
	{
		GuiItem b = Host.Screen.First(g => g.kind == "Button" && g.text == text);
		Host.MousePosition = new Vector3(b.rect.x + b.rect.width / 2, Screen.height - (b.rect.y + b.rect.height / 2), 0);
		Host.MouseDown();
		Wait(0.02f);
		Host.MouseUp();
	}

	/// <summary>Places a prefab and returns the newest object with the given script.</summary>
	protected static T Place<T>(string prefab, float x, float z) where T : Component
	{
		Spawn(prefab, x, 0, z);
		Wait(0.02f);
		return Live<T>().Last();
	}

	protected static string Clip(Component c) { return c.GetComponent<Animation>().playing; }

	/// <summary>Places a Bullet or Rocket where the body stands, as one flying in would meet it.</summary>
	protected static void SpawnAt(string prefab, Component body, float height)
	{
		Vector3 p = body.transform.position;
		Spawn(prefab, p.x, p.y + height, p.z);
		Wait(0.04f);
	}

	/// <summary>Shoots whatever monster stands nearest until the kill count shows, or time runs out.</summary>
	protected static void Hunt(int kills, float seconds)
	{
		for (float t = 0; t < seconds && !Shows("Kill:" + kills); t += 0.1f)
		{
			GameObject target = Host.AllActive()
				.Where(o => o.tag == "Zombie" && o.GetComponent<Collider>() != null && o.GetComponent<MonoBehaviour>() != null && o.name != "head")
				.OrderBy(o => o.transform.position.z).FirstOrDefault();
			if (target == null) { Host.MouseUp(); Wait(0.1f); continue; }
			AimAt(target.transform.position + new Vector3(0, 0.8f, 0));
			Host.MouseDown();
			Wait(0.1f);
		}
		Host.MouseUp();
	}
}
