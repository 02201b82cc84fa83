/*
 * Hosts the scene for a text console. Each input line becomes one frame's input, and the frame
 * runs Start, Update and coroutine steps on active, enabled behaviours, then prints the screen as
 * text. Lifecycle methods are found by name through reflection. A LoadLevel request either
 * rebuilds the scene or ends the run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

// The engine's part of running the game: loads the MiniGame2 scene, runs its frames with the
// input of one command each, and reports what is on screen.
public class Player
{
	public MiniGame2 scene;
	public bool ended;
	HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	List<IEnumerator> coroutines = new List<IEnumerator>();

	public Player () { Load(); }

	void Load ()
	{
		scene = new MiniGame2();
		started.Clear();
		coroutines.Clear();
		// Calls Awake and then OnEnable on each active, enabled behaviour, in object order; Start
		// waits for the first frame.
		foreach (MonoBehaviour b in Behaviours()) { Call(b, "Awake"); Call(b, "OnEnable"); }
	}

	List<MonoBehaviour> Behaviours () => scene.objects.Where(o => o.activeInHierarchy)
		.SelectMany(o => o.GetComponents(typeof(MonoBehaviour)).Cast<MonoBehaviour>()).Where(b => b.enabled).ToList();

	void Call (MonoBehaviour b, string method)
	{
		// Calls only a public, parameterless method of that name. A returned coroutine runs to its
		// first yield at once and is kept if it has more steps.
		if (b.GetType().GetMethod(method)?.Invoke(b, null) is IEnumerator c && c.MoveNext()) coroutines.Add(c);
	}

	public string Frame (string command)
	{
		string[] words = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int N (int i) => int.Parse(words[i]);
		// Input lasts one frame: a click or key is cleared before the next command is applied.
		Input.mouseUp = false;
		Input.keyDown = KeyCode.None;
		switch (words.FirstOrDefault() ?? "")
		{
			case "click": Input.mousePosition = new Vector3(N(1), N(2), 0); Input.mouseUp = true; break;
			case "escape": Input.keyDown = KeyCode.Escape; break;
			case "init": scene.hud.SetInitStats(N(1), N(2), N(3), N(4)); break;
			case "stats": scene.hud.SetStats(N(1), N(2), N(3), N(4)); break;
			case "end": scene.hud.ShowEndWindow(words[1] == "win"); break;
			case "": break;
			default: throw new FormatException();
		}

		List<MonoBehaviour> behaviours = Behaviours();
		// Start runs for every newly seen behaviour before any Update. Update then rechecks
		// enabled and activeInHierarchy, since an earlier call in this frame may have changed
		// them.
		foreach (MonoBehaviour b in behaviours) if (started.Add(b)) Call(b, "Start");
		foreach (MonoBehaviour b in behaviours) if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
		// Iterates a copy so that finished coroutines can be removed inside the loop.
		foreach (IEnumerator c in coroutines.ToList()) if (!c.MoveNext()) coroutines.Remove(c);

		string report = Report(), level = Application.levelToLoad;
		Application.levelToLoad = null;
		if (level == null) return report;
		report += $"LoadLevel {level}\n";
		// Any level other than MiniGame2 ends the run. MiniGame2 rebuilds the scene and appends
		// one empty frame, so the new screen is reported as well.
		ended = level != "MiniGame2";
		if (ended) return report;
		Load();
		return report + Frame("");
	}

	string Report ()
	{
		StringBuilder report = new StringBuilder($"time scale {Time.timeScale}, music {(scene.menu.soundManager.music.mute ? "off" : "on")}\n");
		foreach (GameObject o in scene.objects.Where(o => o.activeInHierarchy))
		{
			MeshRenderer r = (MeshRenderer)o.GetComponent(typeof(MeshRenderer));
			TextMesh text = (TextMesh)o.GetComponent(typeof(TextMesh));
			// Texts come first. A renderer is listed only while enabled, with its tiling shown
			// when x is not 1, e.g. [life x3].
			if (text != null) report.Append($"  {Path(o.transform)}: {text.text.Replace('\n', ' ')}\n");
			else if (r != null && r.enabled) report.Append($"  {Path(o.transform)} [{r.material.mainTexture.name}"
				+ (r.material.mainTextureScale.x != 1 ? $" x{r.material.mainTextureScale.x}]\n" : "]\n"));
		}
		if (AudioSource.played.Count > 0) report.Append("  sounds: " + string.Join(", ", AudioSource.played) + "\n");
		// Cleared so that each report lists only the sounds of its own frame.
		AudioSource.played.Clear();
		return report.ToString();
	}

	string Path (Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

	public void Quit ()
	{
		foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
		PlayerPrefs.Save();
	}

	static void Main ()
	{
		// Preferences are loaded before the scene is built, because SoundManager.Awake reads them.
		PlayerPrefs.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
		Player player = new Player();
		Console.Write(player.Frame(""));
		for (string line; !player.ended && (line = Console.ReadLine()) != null && line.Trim() != "quit"; )
		{
			try { Console.Write(player.Frame(line)); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("unknown command: see README.md");
			}
		}
		if (!player.ended) player.Quit();
	}
}
