// The host: plays the engine's part that the stand-in leaves to it. It builds each scene the scripts name
// (a "Main Camera", a "Controller" holding the scene's script, the objects its inspector fields name), sends the
// animation events the game's own animations would, and takes typed commands, one a line, on standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Host {
	public static void Main(string[] args) {
		// Set before any scene is built, so every file read or written under persistentDataPath,
		// the catalogue file among them, lands in a Saves folder beside the data path.
		Application.persistentDataPath = Path.Combine(Application.dataPath, "..", "Saves");
		Start();
		BlockingCollection<string> lines = new BlockingCollection<string>();
		// Console.ReadLine blocks, so a background thread reads standard input and queues each
		// line, and the main loop never waits on it; when input ends the thread queues quit, which
		// calls Application.Quit.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.Add("quit");
		}) { IsBackground = true }.Start();
		// Each pass runs at most one queued command, or sleeps one frame's length when the queue
		// is empty, and then always advances the engine one step, so commands are spaced at least
		// a step apart.
		while (!Engine.QuitRequested) {
			string line;
			if (lines.TryTake(out line)) Do(line);
			else Thread.Sleep((int)(Engine.FrameTime * 1000));
			Engine.Step();
		}
	}

	/// <summary>Fills the scene table and loads the first scene, the publisher's.</summary>
	public static void Start() {
		// Each entry runs when its scene loads. Controller always builds the camera and the
		// Controller object first, so the builders below can find "Main Camera" and set the
		// script's fields on it.
		Engine.Scenes["Publisher"] = () => {
			GameObject logo = new GameObject("logoPublisher");
			logo.AddComponent<Renderer>();
			Controller<publisher_script>().logoPublisher = logo.AddComponent<exSprite>();
		};
		Engine.Scenes["Logo - Maximize"] = () => {
			Logo_script logo = Controller<Logo_script>();
			logo.blur = Make<UIButtonMaxi>("blur", 0, 0, 500);
			// Queued calls on the script stand in for the animation events: getStarted after half
			// a second, nextScreen after two.
			logo.Invoke("getStarted", 0.5f);
			logo.Invoke("nextScreen", 2);
		};
		Engine.Scenes["Main - Screen"] = () => {
			MainScreen_Script main = Controller<MainScreen_Script>();
			main.isAllowed = true;
			main.FreeImg = Make<exSprite>("FreeImg", -300, 250, 800);
			main.tombolNews = Make<UIButtonMaxi>("tombolNews", 0, 443, 700);
			main.newsUpdate = Make<UIButton>("newsUpdate", 60, 400, 1000);
			SpriteText conProblem = Make<SpriteText>("conProblem", 0, 343, 700);
			conProblem.Text = "Tidak ada koneksi internet";
			// Parented to tombolNews, so the message moves with that button.
			conProblem.transform.parent = main.tombolNews.transform;
		};
		Engine.Scenes["AnimPembuka"] = () => {
			AnimPembuka_script opening = Controller<AnimPembuka_script>();
			opening.blur = Make<UIButtonMaxi>("blur", 0, 0, 400);
			opening.Invoke("ReadyStartGame", 3);
		};
		Engine.Scenes["InLevelSelect"] = () => Controller<selectLevel_script>();
		Engine.Scenes["Option - Screen"] = () => Controller<option_script>().BtnExtraClick = Make<UIButton>("BtnExtraClick", 400, -300, 850);
		Engine.Scenes["Credit - Screen"] = () => {
			Credit_script credit = Controller<Credit_script>();
			credit.panel = Make<UIPanel>("panel", 0, 0, 800);
			// Fourteen labels from y 300 down in steps of 45: label0 sits at 300 and label13 at
			// -285. They are added to arrLabel in that order.
			for (int i = 0; i < 14; i++) {
				SpriteText label = Make<SpriteText>("label" + i, 0, 300 - i * 45, 0);
				label.transform.parent = credit.panel.transform;
				credit.arrLabel.Add(label);
			}
		};
		Engine.Scenes["Achievement - Screen"] = () => {
			achievement_script goals = Controller<achievement_script>();
			goals.itemsParent = new GameObject("itemsParent");
			goals.scrollList = Make<UIScrollList>("scrollList", 0, 250, 1000);
		};
		Engine.Scenes["GameProgress - Screen"] = () => {
			resetGamePlay reset = Controller<resetGamePlay>();
			// Main Camera exists here because Controller made it a line earlier.
			reset.cam = GameObject.Find("Main Camera").GetComponent<Camera>();
			reset.check = Make<UIButtonMaxi>("check", 0, 0, 850);
			for (int i = 0; i < 3; i++) reset.optionLine[i] = Make<PackedSprite>("optionLine" + i, -192 + i * 128, -150, 800);
		};
		// With MonoBehaviour as the type, Controller adds no script, so this scene gets only the
		// camera and an empty Controller object.
		Engine.Scenes["KatalogScene"] = () => Controller<MonoBehaviour>();
		Engine.Scenes["PushTheBox - Game"] = () => {
			Controller<Main_Script>();
			// Camera_script goes on the same camera Controller created, which is the one
			// Main_Script's camera code works on.
			GameObject.Find("Main Camera").AddComponent<Camera_script>();
			new GameObject("UICamera").AddComponent<Camera>();
			new GameObject("SoundController").AddComponent<Sound_Script>();
		};
		Engine.Scenes["Loading"] = () => Controller<load_script>();
		Application.LoadLevel("Publisher");
		// One step runs right after the first load request, before Main reads any command.
		Engine.Step();
	}

	/// <summary>
	/// Builds the two objects every scene has: a Main Camera with Camera and CustomCursor, and an
	/// object named Controller. It adds T to Controller and returns it, except that T of
	/// MonoBehaviour adds nothing and returns null.
	/// </summary>
	static T Controller<T>() where T : MonoBehaviour {
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<CustomCursor>();
		GameObject controller = new GameObject("Controller");
		return typeof(T) == typeof(MonoBehaviour) ? null : controller.AddComponent<T>();
	}

	/// <summary>
	/// Creates a named object at a world position and returns the new component, so a scene field
	/// can be set in one line.
	/// </summary>
	static T Make<T>(string name, float x, float y, float z) where T : Component {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go.AddComponent<T>();
	}

	/// <summary>Runs one typed command; see the README for the list.</summary>
	public static void Do(string line) {
		// Splits on spaces and drops empty parts, so runs of spaces count as one; each command
		// reads its arguments by position after the first word.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "click": Find(w[1]).GetComponent<UIButton>().Click(); break;
		case "slide": Find(w[1]).GetComponent<UISlider>().Value = float.Parse(w[2]); break;
		// Enum.Parse is told to ignore case, so "space" and "Space" name the same key.
		case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
		case "down": Input.PointerDown(float.Parse(w[1]), float.Parse(w[2])); break;
		case "move": Input.PointerMove(float.Parse(w[1]), float.Parse(w[2])); break;
		case "up": Input.PointerUp(); break;
		case "wait": Engine.Run(float.Parse(w[1])); break;
		case "list": List(); break;
		case "quit": Application.Quit(); break;
		default: Engine.Out.WriteLine("unknown command: " + w[0]); break;
		}
	}

	/// <summary>A live object by name; "name#2" is the second of that name.</summary>
	static GameObject Find(string name) {
		string[] parts = name.Split('#');
		int nth = parts.Length > 1 ? int.Parse(parts[1]) : 1;
		GameObject found = Engine.Objects.Where(o => o.name == parts[0]).Skip(nth - 1).FirstOrDefault();
		if (found == null) throw new ArgumentException("no object named " + name);
		return found;
	}

	/// <summary>Prints what the scene holds: each object's name and position, and its text, frame, colour, volume or value.</summary>
	static void List() {
		foreach (GameObject o in Engine.Objects) {
			// The position is printed with Vector3's own ToString.
			string line = o.name + " " + o.transform.position;
			SpriteText text = o.GetComponent<SpriteText>();
			SpriteBase sprite = o.GetComponent<SpriteBase>();
			SpriteRoot root = o.GetComponent<SpriteRoot>();
			AudioSource audio = o.GetComponent<AudioSource>();
			UISlider slider = o.GetComponent<UISlider>();
			// Newlines are escaped so each object stays on one output line.
			if (text != null) line += " text \"" + text.Text.Replace("\n", "\\n") + "\"";
			// Buttons derive from SpriteBase, so they report their frame here too.
			if (sprite != null) line += " frame " + sprite.CurFrame;
			// Alpha is printed only below 1 and with at most two decimals: 0.5 prints as 0.5, and
			// 0.333 as 0.33.
			if (root != null && root.color.a < 1) line += " alpha " + root.color.a.ToString("0.##");
			if (root != null && root.IsHidden()) line += " hidden";
			if (audio != null) line += " volume " + audio.volume.ToString("0.##") + (audio.isPlaying ? " playing" : "");
			if (slider != null) line += " value " + slider.Value.ToString("0.##");
			Engine.Out.WriteLine(line);
		}
	}
}
