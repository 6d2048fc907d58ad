// The start: plays the engine's part for the game. It builds the MainMenu and Match scenes with the
// objects the scripts look for, runs frames at 60 a second of game time, turns the commands typed on
// its input into touches, keys and the ball's events, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps no state of its own beyond the frame length and the layout strings. The scene list, time,
/// input and requested level it drives are static fields of the UnityEngine types, so Start has to
/// run before any Command.
/// </summary>
public static class Host
{
	/// <summary>
	/// Game time per frame. Run turns seconds into frames with it, so wait 0.5 runs 30 frames and
	/// wait 4.9 runs 294.
	/// </summary>
	const float frameLength = 1f / 60;

	/// <summary>
	/// Each string is one menu. MainMenu makes the first word a root object and every later word a
	/// child of it, six to a row. Words starting with Button get a handler, a sprite of their own
	/// name and a 4 by 1.5 box.
	/// </summary>
	static string[] menus = {
		"MenuMain ButtonPlay ButtonOptions ButtonFacebook ButtonRate",
		"MenuSelectGameMode Button1Plr Button2Plr ButtonCareer ButtonBackSelectGameMode",
		"MenuOptions ButtonScoreMode ButtonTimeMode ButtonSounds ButtonDecGoals ButtonIncGoals ButtonDecMins ButtonIncMins ButtonBackOptions TextGoals TextMinutes",
		"MenuSelectTeams TextHomeTeam FlagHome TextAwayTeam FlagAway TextPlayerAway StarsAway ButtonDecHome ButtonIncHome ButtonDecAway ButtonIncAway ButtonStartMatch ButtonBackSelectTeams",
		"MenuCareer ButtonNewCareer ButtonContinueCareer ButtonBackCareer",
		"MenuSelectCareerTeam TextCareerTeam FlagCareer TextDivision TextLocked ButtonDecCareer ButtonIncCareer ButtonSelectCareerTeam ButtonBackSelectCareerTeam",
		"MenuTable TextTableDivision Separators TableNode1 TableNode2 TableNode3 TableNode4 TableNode5 TableNode6 TableNode7 TableNode8 TableNode9 TableNode10 TableNode11 TableNode12 TableNode13 TableNode14 TableNode15 TableNode16 ButtonDecDivision ButtonIncDivision ButtonCareerPlay ButtonCareerNewSeason ButtonBackTable",
		"MenuFixtures Fixture1 Fixture2 Fixture3 Fixture4 Fixture5 Fixture6 Fixture7 Fixture8 ButtonFixturePlay ButtonFixtureContinue ButtonBackFixtures"
	};
	/// <summary>
	/// Texts made under every TableNode child, one per column. Because a TableNode then has only
	/// texts for children, Show prints it on one line, as in 'TableNode1: Algeria 0 0 0 0 0 0 0'.
	/// </summary>
	static string tableRow = "TopNodeTeam TopNodeA TopNodeW TopNodeD TopNodeL TopNodeGF TopNodeGA TopNodeP";
	static string fixtureRow = "FixtureHomeTeam FixtureVS FixtureAwayTeam FixtureHomeRes FixtureVSRes FixtureAwayRes";

	public static void Main()
	{
		Start();
		string line;
		// Command returns false only for quit, so the loop ends there or at the end of input, and
		// prefs are saved either way.
		while((line = Console.ReadLine()) != null && Command(line))
		{
		}
		PlayerPrefs.Save();
	}

	// The app starting on a phone: the prefab registered, the MainMenu scene loaded and run.
	public static void Start()
	{
		// Set before the scene loads so the scripts' Start methods see a phone; a test can still
		// change it before the match scene is built.
		Application.platform = RuntimePlatform.Android;
		// The prefab is made outside the scene: it is in none until MatchManager instantiates it.
		List<GameObject> scene = GameObject.scene;
		// Objects made now go into this fresh list, which is dropped when the saved list comes
		// back. The disc and its FlagRenderer child are then reachable only through
		// Resources.assets.
		GameObject.scene = new List<GameObject>();
		GameObject disc = Collide(Make("PlayerPref", null, 0, 0, 0), 2, 2);
		disc.AddComponent<Player>();
		disc.AddComponent<Rigidbody>();
		disc.AddComponent<SpriteRenderer>();
		Make("FlagRenderer", disc.transform, 0, 0, 0);
		Resources.assets["PlayerPref"] = disc;
		GameObject.scene = scene;
		Load("MainMenu");
		// Half a second, 30 frames, so the menu scripts have run Start and some Updates before the
		// first command is read.
		Run(0.5f);
	}

	// Runs one command line; false when it is quit.
	public static bool Command(string line)
	{
		// Echoes the command first, so every block of output begins with its own line, such as '>
		// tap ButtonPlay'; the tests count on that prefix.
		Console.WriteLine("> " + line);
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// numbers[0] is never parsed and stays 0. The rest use the invariant culture, so '4.9'
		// parses in any locale, and a word that isn't a number becomes NaN.
		float[] numbers = new float[words.Length];
		for(int i = 1; i < words.Length; i++)
			if(!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
				numbers[i] = float.NaN;
		// The key is the verb and its count of arguments, so 'drag 1 2 3 4' gives 'drag 4'. A
		// wrong count matches nothing and falls through to the error line, as does an empty line.
		string command = words.Length == 0 ? "" : words[0] + " " + (words.Length - 1);
		KeyCode key;
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		if(command == "quit 0")
			return false;
		else if(command == "tap 1")
			Tap(words[1]);
		else if(command == "drag 4" && !float.IsNaN(numbers[1] + numbers[2] + numbers[3] + numbers[4]))
			Drag(numbers[1], numbers[2], numbers[3], numbers[4]);
		else if(command == "key 1" && Enum.TryParse(words[1], out key))
		{
			Input.keyDown = key;
			Frame();
		}
		else if(command == "wait 1" && numbers[1] >= 0)
			Run(numbers[1]);
		else if(command == "goal 1" && ball && GameObject.FindGameObjectWithTag(words[1]))
			GameObject.FindGameObjectWithTag(words[1]).SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());
		else if(command == "kick 0" && ball)
			ball.SendMessage("OnCollisionEnter", new Collision());
		else if(command == "show 0")
			Show();
		else
			Console.WriteLine("'" + line + "' isn't a command");
		return true;
	}

	/// <summary>
	/// A Began touch plus OnMouseDown in one frame, an Ended touch in the next, then half a second
	/// for the menu to react: 32 frames in all.
	/// </summary>
	static void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		Collider collider = target ? target.GetComponent<Collider>() : null;
		// The view test comes first, so an object that is both off-screen and without a collider
		// reports that reason. MenuQuit's buttons, built near 100,100, can't be tapped until the
		// menu is moved in.
		if(!target || !InView(target.transform.position))
		{
			Console.WriteLine(name + " can't be tapped: it isn't in view");
			return;
		}
		if(!collider || !collider.enabled)
		{
			Console.WriteLine(name + " can't be tapped: its collider is off");
			return;
		}
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Touch(TouchPhase.Began, point);
		target.SendMessage("OnMouseDown");
		Frame();
		Touch(TouchPhase.Ended, point);
		Frame();
		// Clearing the count keeps the Ended touch from being seen again during the following
		// wait.
		Input.touchCount = 0;
		Run(0.5f);
	}

	/// <summary>
	/// World coordinates over three frames, Began, Moved and Ended. There is no OnMouseDown and no
	/// wait afterwards, so the caller decides how long the disc runs.
	/// </summary>
	static void Drag(float x1, float y1, float x2, float y2)
	{
		Vector3 end = Camera.main.WorldToScreenPoint(new Vector3(x2, y2, 0));
		Touch(TouchPhase.Began, Camera.main.WorldToScreenPoint(new Vector3(x1, y1, 0)));
		Frame();
		Touch(TouchPhase.Moved, end);
		Frame();
		Touch(TouchPhase.Ended, end);
		Frame();
		Input.touchCount = 0;
	}

	static void Touch(TouchPhase phase, Vector3 point)
	{
		Input.touchCount = 1;
		Input.touch.phase = phase;
		Input.touch.position = point;
	}

	static void Run(float seconds)
	{
		// Rounded to the nearest frame count: 0.01 seconds is 0.6 frames and runs 1, while 0.005
		// is 0.3 and runs none.
		for(int i = 0; i < Math.Round(seconds / frameLength); i++)
			Frame();
	}

	// One frame: Start for the scripts that have not started, then Update, then the level asked for.
	static void Frame()
	{
		// A time scale of 0 while paused makes deltaTime 0, so scripts keep updating but game time
		// stands still.
		Time.deltaTime = Time.timeScale * frameLength;
		Time.time += Time.deltaTime;
		// Scripts are gathered before any is called, because a Start or Update that adds objects
		// would otherwise change the list being walked. Objects added now wait for the next frame.
		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		foreach(GameObject gameObject in GameObject.scene)
			foreach(Component component in gameObject.components)
				if(component is MonoBehaviour)
					scripts.Add((MonoBehaviour)component);
		foreach(MonoBehaviour script in scripts)
			if(Runs(script) && !script.started)
			{
				script.started = true;
				script.Call("Start");
			}
		foreach(MonoBehaviour script in scripts)
			if(Runs(script))
				script.Call("Update");
		Input.keyDown = KeyCode.None;
		if(Application.levelToLoad != null)
			Load(Application.levelToLoad);
	}

	static bool Runs(MonoBehaviour script)
	{
		return script && script.enabled && script.gameObject.activeInHierarchy;
	}

	static void Load(string level)
	{
		// Cleared first, so a load asked for by the new scene's own scripts is kept for a later
		// frame.
		Application.levelToLoad = null;
		// Walks a copy because Destroy may change the scene list. Only root objects are destroyed
		// here, and objects marked kept survive the change of level.
		foreach(GameObject gameObject in GameObject.scene.ToArray())
			if(gameObject.transform.parent == null && !gameObject.kept)
				UnityEngine.Object.Destroy(gameObject);
		// Index where the new level's objects begin in the scene list, handed to WakeFrom.
		int first = GameObject.scene.Count;
		if(level == "MainMenu")
			MainMenu();
		else
			Match();
		GameObject.WakeFrom(first);
	}

	static void MainMenu()
	{
		Make("CareerManager", null, 0, 0, 0).AddComponent<CareerManager>();
		Make("AdsGameObject", null, 0, 0, 0).AddComponent<AdsGameObject>();
		MenuHandler menuHandler = Make("MenuHandler", null, 0, 0, 0).AddComponent<MenuHandler>();
		menuHandler.checkBox = Sprites("ticked unticked");
		menuHandler.stars = Sprites("Stars1 Stars2 Stars3 Stars4 Stars5");
		menuHandler.tables = Sprites("Separators1 Separators2 Separators3");
		foreach(string menu in menus)
		{
			string[] names = menu.Split(' ');
			Transform root = Make(names[0], null, 0, 0, 0).transform;
			for(int i = 1; i < names.Length; i++)
			{
				// Child i sits at x = -13 + ((i-1) mod 6)*5, y = 7 - 2.5*((i-1) div 6).
				// ButtonPlay, i = 1, is at -13,7; the seventh child returns to x -13 at y 4.5.
				// MenuTable's 23 children end at y -0.5, inside InView's bounds.
				GameObject child = Make(names[i], root, -13 + (i - 1) % 6 * 5, 7 - (i - 1) / 6 * 2.5f, -0.1f);
				if(names[i].StartsWith("Button"))
				{
					child.AddComponent<ButtonHandler>();
					child.AddComponent<SpriteRenderer>().sprite = Sprites(names[i])[0];
					child.AddComponent<BoxCollider2D>().size = new Vector2(4, 1.5f);
				}
				string row = names[i].StartsWith("TableNode") ? tableRow : names[i].StartsWith("Fixture") ? fixtureRow : names[i] == "ButtonContinueCareer" ? "Text" : "";
				foreach(string leaf in row.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
					Make(leaf, child.transform, 0, 0, 0);
			}
		}
	}

	static void Match()
	{
		GameObject manager = Make("MatchManager", null, 0, 0, 0);
		manager.tag = "MatchManager";
		MatchManager matchManager = manager.AddComponent<MatchManager>();
		manager.AddComponent<AudioSource>();
		matchManager.clip1 = Clip("tick");
		matchManager.clip2 = Clip("timeout");
		matchManager.crowd = Clip("crowd");
		matchManager.goal = Clip("goal");
		matchManager.whis = Clip("whistle");
		matchManager.kick = Clip("kick");
		GameObject ball = Collide(Make("Ball", null, 0, 0, 0), 1.2f, 1.2f);
		ball.tag = "Ball";
		ball.AddComponent<Ball>();
		ball.AddComponent<Rigidbody>();
		Collide(Make("Goal1", null, -14.2f, 0, 0), 1, 4.94f).AddComponent<Goal>().tag = "Goal1Tag";
		Collide(Make("Goal2", null, 14.2f, 0, 0), 1, 4.94f).AddComponent<Goal>().tag = "Goal2Tag";
		// The 32 by 18 pitch matches the ±16 by ±9 area InView treats as on screen.
		Collide(Make("Pitch", null, 0, 0, 1), 32, 18);
		Make("TimeText", Make("TimeObj", null, 0, 8, 0).transform, 0, 0, 0).AddComponent<TextMesh>();
		Transform panel = Make("ScorePanel", null, 0, 0, 0).transform;
		Make("TextHomeRes2", panel, -2, 0, -1);
		Make("TextAwayRes2", panel, 2, 0, -1);
		Transform final = Make("MenuFinal", null, 0, 0, 0).transform;
		Make("TextHomeRes", final, -2, 1, -1);
		Make("TextAwayRes", final, 2, 1, -1);
		Make("FlagHome", final, -5, 1, -1);
		Make("FlagAway", final, 5, 1, -1);
		Collide(Make("ButtonRematch", final, -5, -3.5f, -2), 4, 1.5f).tag = "rematchButton";
		Collide(Make("ButtonQuit", final, 5, -3.5f, -2), 4, 1.5f).tag = "quitButton";
		// Built far outside that area, so Show skips it and Tap refuses its buttons until it is
		// moved in.
		Transform quit = Make("MenuQuit", null, 100, 100, 100).transform;
		Collide(Make("ButtonYes", quit, -2, -4, -1), 3, 1.5f).tag = "ButtonYes";
		Collide(Make("ButtonCancel", quit, 2, -4, -1), 3, 1.5f).tag = "ButtonCancel";
		GameObject fps = Make("FPS", null, -15, 8.5f, 0);
		fps.AddComponent<FPS>().guiText1 = fps.AddComponent<GUIText>();
	}

	// An object of the scene; by its name, a text or a sprite.
	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject made = new GameObject(name);
		if(parent != null)
			made.transform.SetParent(parent);
		made.transform.localPosition = new Vector3(x, y, z);
		// Fixture texts are told from fixture rows by the last character: 'FixtureHomeTeam' gets a
		// text, 'Fixture1' doesn't. That leaves the row with only texts as children; TableNode
		// names don't start with 'TopNode', so they stay plain for the same reason.
		if(name.StartsWith("Text") || name.StartsWith("TopNode") || name.StartsWith("Fixture") && !char.IsDigit(name[name.Length - 1]))
			made.AddComponent<TextMesh>();
		if(name.StartsWith("Flag") || name.StartsWith("Stars") || name == "Separators")
			made.AddComponent<SpriteRenderer>();
		return made;
	}

	/// <summary>
	/// Returns the same object so calls can be chained, as Match does.
	/// </summary>
	static GameObject Collide(GameObject gameObject, float width, float height)
	{
		gameObject.AddComponent<Collider>().size = new Vector2(width, height);
		return gameObject;
	}

	static Sprite[] Sprites(string names)
	{
		string[] split = names.Split(' ');
		Sprite[] sprites = new Sprite[split.Length];
		for(int i = 0; i < split.Length; i++)
			sprites[i] = Resources.Load<Sprite>(split[i]);
		return sprites;
	}

	static AudioClip Clip(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	static bool InView(Vector3 point)
	{
		// Tests only the object's position, not its extent.
		return Math.Abs(point.x) <= 16 && Math.Abs(point.y) <= 9;
	}

	// Each active object in view, in scene order; a row of texts on one line.
	static void Show()
	{
		foreach(GameObject gameObject in GameObject.scene)
		{
			Transform parent = gameObject.transform.parent;
			// Children of a row are skipped because the row prints them on its own line.
			if(!gameObject.activeInHierarchy || !InView(gameObject.transform.position) || parent != null && IsRow(parent.gameObject))
				continue;
			List<string> lines = new List<string>();
			if(IsRow(gameObject))
			{
				// Each non-empty text adds a space and itself, giving 'TableNode2: Angola 0 0 0 0
				// 0 0 0'. The colour comes from the first child, which is how a yellow row is
				// marked.
				string texts = "";
				foreach(Transform child in gameObject.transform.children)
					if(child.gameObject.activeInHierarchy && child.GetComponent<TextMesh>().text != "")
						texts += " " + child.GetComponent<TextMesh>().text;
				lines.Add(gameObject.name + ":" + texts + Colour(gameObject.transform.children[0].GetComponent<TextMesh>().color));
			}
			TextMesh textMesh = gameObject.GetComponent<TextMesh>();
			if(textMesh && textMesh.text != "")
				lines.Add(gameObject.name + ": " + textMesh.text + Colour(textMesh.color));
			SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
			if(spriteRenderer && spriteRenderer.enabled && spriteRenderer.sprite)
				lines.Add(gameObject.name + ": [" + spriteRenderer.sprite.name + "]" + Colour(spriteRenderer.color));
			GUIText guiText = gameObject.GetComponent<GUIText>();
			if(guiText)
				lines.Add(gameObject.name + ": " + guiText.text);
			Rigidbody body = gameObject.GetComponent<Rigidbody>();
			if(body)
				lines.Add(gameObject.name + " at " + Pair(body.position.x, body.position.y) + (body.velocity.magnitude > 0 ? " moving " + Pair(body.velocity.x, body.velocity.y) : ""));
			Collider collider = gameObject.GetComponent<Collider>();
			// A button is named alone only if nothing else was printed for it and its collider is
			// on, so a disabled ButtonContinueCareer doesn't appear.
			if(lines.Count == 0 && collider && collider.enabled && gameObject.name.StartsWith("Button"))
				lines.Add(gameObject.name);
			foreach(string line in lines)
				Console.WriteLine(line);
		}
	}

	// An object with nothing of its own but texts for children: a table row, a fixture.
	static bool IsRow(GameObject gameObject)
	{
		if(gameObject.components.Count > 1 || gameObject.transform.children.Count == 0)
			return false;
		foreach(Transform child in gameObject.transform.children)
			if(!child.GetComponent<TextMesh>())
				return false;
		return true;
	}

	static string Colour(Color color)
	{
		// Plain white adds nothing; any other colour adds ' r,g,b', such as ' 1,1,0' or '
		// 0.5,0.5,0.5'.
		return color.r == 1 && color.g == 1 && color.b == 1 ? "" : " " + Number(color.r) + "," + Number(color.g) + "," + Number(color.b);
	}

	static string Pair(float x, float y)
	{
		return Number(x) + "," + Number(y);
	}

	static string Number(float value)
	{
		// Two places with trailing zeros dropped: -8.7 prints '-8.7' and 3.456 prints '3.46'. A
		// result of -0 is replaced by 0 so it never prints as '-0'.
		float rounded = (float)Math.Round(value, 2);
		return (rounded == 0 ? 0 : rounded).ToString("0.##", CultureInfo.InvariantCulture);
	}
}
