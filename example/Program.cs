// Plays Unity's part for Angrishop: builds each scene, runs the frames, feeds the player's input and prints what is drawn.
// Input lines, one thing the player does each:
//   click X Y   a click on the GUI (origin at the top left)
//   drag X Y    the mouse at X,Y on the screen (origin at the bottom left), dragging Serge
//   release     Serge let go
//   hit TAG     Serge hits the first object with that tag (decor, perso)
//   type TEXT   TEXT typed into the text field
//   wait S      S seconds go by
using UnityEngine;

public static class Example
{
	public static void Main()
	{
		// Start is sent inside Load, and this first frame runs Update and OnGUI so Show has a GUI
		// to print.
		Load("menu");
		Frame();
		Show();
		// Each input line is followed by a print. Input ends at end of file or once
		// Application.Quit was called.
		for (string line; !Application.quit && (line = Console.ReadLine()) != null; Show())
			Play(line);
		// Prefs reach the file only when the input ends normally.
		PlayerPrefs.Save();
	}

	// Builds the scene as its scene file would.
	public static void Load(string level)
	{
		// Objects of the previous scene are dropped, so Find and Camera.main see only this scene.
		GameObject.live.Clear();
		Application.loadedLevelName = level;
		if (level == "scores")
			new GameObject("scores").AddComponent<sceneScore>();
		else if (level.StartsWith("angryNiveau"))
		{
			var cam = new GameObject("camera") { tag = "MainCamera" };
			cam.transform.position = new Vector3(0, 1, -10);
			var s = Drawn("serge", "serge", -2.681483f, 1.3663691f);
			s.AddComponent<Rigidbody>();
			var l = s.AddComponent<lancer>();
			l.serge = s;
			l.normal = cam.AddComponent<Camera>();
			l.vueEnsemble = new GameObject("vueEnsemble").AddComponent<Camera>();
			l.vueEnsemble.enabled = false;
			l.posDepartCam = new GameObject("posDepartCam");
			l.posDepartCam.transform.position = cam.transform.position;
			l.posFinalCam = new GameObject("posFinalCam");
			l.posFinalCam.transform.position = new Vector3(8, 1, -10);
			l.lama = new GameObject("lama").transform;
			l.ensemble = new Texture { name = "ensemble" };
			l.jouer = new Texture { name = "jouer" };
			l.fofi = new Font();
			Drawn("decor", "decor", 5, 0);
			// The last character of the level name picks the number of perso objects: angryNiveau1
			// gives 1, 2 gives 3, 3 gives 4. Any other digit throws IndexOutOfRangeException.
			for (var i = 0; i < new[] { 1, 3, 4 }[level[^1] - '1']; i++)
				Drawn("perso", "perso", 7 + i, 0).AddComponent<perso>();
		}
		else
		{
			var f = new GameObject("interface").AddComponent<Interface>();
			f.jouer = new Texture { name = "jouer" };
			if (level == "levels")
			{
				f.plan1 = Drawn("plan1", null, -2, 0);
				f.plan2 = Drawn("plan2", null, 0, 0);
				f.plan3 = Drawn("plan3", null, 2, 0);
			}
		}
		// Start is sent only once every object exists, so it can find the others. The copy lets
		// Start add or destroy objects.
		foreach (var o in GameObject.live.ToList())
			o.SendMessage("Start");
	}

	static GameObject Drawn(string name, string tag, float x, float y)
	{
		var o = new GameObject(name) { tag = tag };
		o.AddComponent<Renderer>();
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	// Handles one input line, then runs its frames.
	public static void Play(string line)
	{
		var w = line.Split(' ');
		// This is everything after the first word, so "type Bob Smith" gives "Bob Smith".
		var arg = line.Substring(w[0].Length).Trim();
		Action act = null;
		var frames = 1;
		try
		{
			// Find throws InvalidOperationException when no object has the tag. The catch below
			// turns that into "cannot do" before any frame runs.
			var serge = w[0] is "drag" or "release" or "hit" ? Find("serge") : null;
			switch (w[0])
			{
				case "click": GUI.click = new Vector2(float.Parse(w[1]), float.Parse(w[2])); break;
				case "drag":
					Input.mousePosition = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
					act = () => serge.SendMessage("OnMouseDrag");
					break;
				case "release": act = () => serge.SendMessage("OnMouseUp"); break;
				case "hit":
					var t = Find(arg);
					act = () =>
					{
						serge.SendMessage("OnCollisionEnter", new Collision { gameObject = t });
						t.SendMessage("OnCollisionEnter", new Collision { gameObject = serge });
					};
					break;
				case "type": GUI.typed = arg; break;
				// Fifty frames to the second, so "wait 0.5" gives 25 frames. "wait 0" gives 0, and
				// Frame(act) below still runs one frame.
				case "wait": frames = (int)(float.Parse(arg) * 50); break;
				default: throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException or IndexOutOfRangeException or InvalidOperationException)
		{
			Console.WriteLine("cannot do: " + line);
			return;
		}
		// The input acts in the first frame only.
		Frame(act);
		for (var i = 1; i < frames; i++)
			Frame();
	}

	static GameObject Find(string tag) => GameObject.live.First(o => o.tag == tag);

	// A frame of 1/50 s: physics, the input, Update and OnGUI; then the level that LoadLevel asked for, and its first frame.
	static void Frame(Action input = null)
	{
		Time.time += Time.deltaTime = 0.02f;
		// Velocity gets gravity before it moves the position, so a fall already counts in its
		// first frame.
		foreach (var r in GameObject.live.Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
		{
			if (r.useGravity)
				r.velocity.y -= 9.81f * Time.deltaTime;
			r.transform.position += r.velocity * Time.deltaTime;
		}
		// Input comes after physics and before Update, as Unity runs the mouse and collision
		// callbacks.
		input?.Invoke();
		GUI.drawn.Clear();
		foreach (var m in new[] { "Update", "OnGUI" })
			foreach (var o in GameObject.live.ToList())
				o.SendMessage(m);
		// An unused click or text lasts one frame only.
		GUI.click = null;
		GUI.typed = null;
		var next = Application.levelToLoad;
		// This is cleared before Load, so a LoadLevel called from the new scene is kept for the
		// frame below.
		Application.levelToLoad = null;
		if (next != null)
		{
			Load(next);
			Frame();
		}
	}

	static void Show()
	{
		Console.WriteLine("level " + Application.loadedLevelName);
		foreach (var d in GUI.drawn)
			Console.WriteLine("  " + d);
		foreach (var o in GameObject.live.Where(o => o.renderer?.enabled == true))
			Console.WriteLine($"  {o.name} {o.transform.position}");
	}
}
