// The start. Unity scenes are not written and no engine runs here, so this host does the engine's part: it builds
// each scene's objects with the real scripts, wires their fields as the scene would, starts in Menu and plays the
// commands typed on standard input, one a line, each in a frame of its own.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Length of every frame in seconds, 0.02, so a second of play takes 50 frames and each command
	/// costs at least one.
	/// </summary>
	const float Frame = 1 / 50f;
	static BearController bear;
	static YearController year;
	/// <summary>
	/// Extra frames still owed by the last wait; Do sets it during the input frame and Run steps it
	/// down to zero afterwards.
	/// </summary>
	static int frames;

	static void Main() {
		Start();
		// Reads until standard input ends, when ReadLine gives null.
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Start() {
		// Makes float.Parse and the 0.00 formats use a dot whatever the machine's locale, so
		// commands and shown numbers read the same everywhere.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["Tutorial"] = Tutorial;
		Engine.scenes["Game"] = Game;
		Engine.Load("Menu");
		// One frame with no input, in which the Menu's behaviours run Start before any command
		// arrives.
		Engine.Step(Frame);
	}

	// Plays one command in a frame, at the point where touches and physics come; wait goes on for the frames it asks,
	// and show prints what the screen shows after them.
	public static void Run(string line) {
		// Blank or all-space lines give no words and play no frame.
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		string answer = null;
		Engine.Step(Frame, () => {
			try {
				answer = Do(word);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				answer = "bad command: " + line;
			}
		});
		// Frames a wait asked for run after the input frame; for example, wait 2 sets 99, so 100
		// frames of 0.02 s pass in all.
		for (; frames > 0; frames--) Engine.Step(Frame);
		// Show is answered only after those frames, so it reports the state they left, which may
		// be a scene loaded meanwhile.
		if (answer == null && word[0] == "show") answer = Show(word);
		if (answer != null) Console.WriteLine(answer);
	}

	static string Do(string[] word) {
		switch (word[0]) {
		case "click":
			// Only a named object that is active in the hierarchy and carries a listener counts,
			// so buttons under a hidden parent can't be clicked; a listener with no onClick does
			// nothing.
			var button = Engine.objects.FirstOrDefault(g => g.name == word[1] && g.activeInHierarchy && g.GetComponent<UIEventListener>() != null);
			if (button == null) return "no button " + word[1] + " here";
			button.GetComponent<UIEventListener>().onClick?.Invoke(button);
			return null;
		case "stick":
			var stick = Engine.objects.Select(g => g.GetComponent<EasyJoystick>()).FirstOrDefault(j => j != null);
			if (stick == null) return "no joystick here";
			// The axis stays set, and the joystick keeps pushing every frame until the next stick
			// command changes it.
			stick.JoystickAxis = new Vector2(float.Parse(word[1]), float.Parse(word[2]));
			return null;
		case "hit":
			// The player itself carries tag bear, so it is skipped and hit bear reaches bear1;
			// outside Game there is nothing to hit.
			var other = Engine.scene != "Game" ? null : Engine.objects.FirstOrDefault(g => g.tag == word[1] && g.activeInHierarchy && g != bear.gameObject);
			if (other == null) return "nothing live with tag " + word[1];
			// Both sides get OnCollisionEnter, each told of the other.
			Engine.Collide(bear.gameObject, other);
			return null;
		case "move":
			var moved = Named(word[1]);
			if (moved == null) return "no object " + word[1];
			// Sets the world position directly, before this frame's Update sees it.
			moved.transform.position = new Vector3(float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4]));
			return null;
		case "wait":
			// Rounds seconds to frames and subtracts the input frame itself; wait 0 gives -1,
			// which runs no extra frame.
			frames = (int)Math.Round(float.Parse(word[1]) / Frame) - 1;
			return null;
		case "show":
			return null;
		default:
			return "unknown command: " + word[0];
		}
	}

	static GameObject Named(string name) {
		// Matches active and inactive objects alike, so show can report inactive ones.
		return Engine.objects.FirstOrDefault(g => g.name == name);
	}

	static string Show(string[] word) {
		if (word.Length > 1) {
			var shown = Named(word[1]);
			if (shown == null) return "no object " + word[1];
			var p = shown.transform.position;
			return $"{shown.name} at ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) {(shown.activeInHierarchy ? "active" : "inactive")}";
		}
		// Outside Game the only state shown is the scene name.
		if (Engine.scene != "Game") return "scene " + Engine.scene;
		// Lists the end-screen buttons that are active, in the fixed order Next, Restart, Menu.
		var buttons = new[] { bear.btnNext, bear.btnRestart, bear.btnMenu }.Where(b => b.activeInHierarchy).Select(b => b.name);
		return $"scene Game\nhealth {Bar(bear.bearHealth)} hunger {Bar(bear.bearHungry)} energy {Bar(bear.bearEnergy)} time {year.timeScale.fillAmount:0.000}\n"
			+ $"year {PlayerPrefs.GetInt("year")} speed {bear.joystick.speed.x} {bear.joystick.speed.y}\n"
			+ "end screen " + (bear.GameOverScreen.activeInHierarchy ? bear.goResult.text + " [" + string.Join(" ", buttons) + "]" : "hidden");
	}

	static string Bar(GameObject bar) {
		// A bar's fill is its x scale, printed with three decimals.
		return bar.transform.localScale.x.ToString("0.000");
	}

	static void Menu() {
		var menu = new GameObject("startMenu").AddComponent<startMenu>();
		menu.start = new GameObject("Play");
		menu.tutorial = new GameObject("tutorial");
		menu.rate = new GameObject("Rate");
		menu.more = new GameObject("More");
		menu.loading = new GameObject("loading");
		new GameObject("ads").AddComponent<ReklamGiris>();
	}

	static void Tutorial() {
		var menu = new GameObject("MenuController").AddComponent<MenuController>();
		menu.btnRestart = new GameObject("Restart");
		menu.btnMenu = new GameObject("Menu");
		menu.btnRate = new GameObject("Rate");
		menu.loading = new GameObject("loading");
	}

	// Every item stands in a row of its tag, out of reach of each year's start; the hunter comes first, so that it
	// measures its range before the bear reads it.
	static void Game() {
		// Row r sits at z = 1000 + 100 r and item i at x = 1000 + 30 i; for example, Human1 is at
		// (1030, 12, 1100) and the lone hunter actionHero1 at (1030, 12, 1000).
		string[] tags = { "actionHero", "Human", "stag", "Fruit", "Fish", "bee", "trap", "picnic", "bear" };
		for (int row = 0; row < tags.Length; row++) {
			for (int i = 1; i <= (row == 0 ? 1 : 10); i++) {
				new GameObject(tags[row] + i) { tag = tags[row] }.transform.position = new Vector3(1000 + 30 * i, 12, 1000 + 100 * row);
			}
		}
		var blood = new GameObject("Blood");
		var hud = new GameObject("HUD").AddComponent<HUDText>();
		// Made after the rows, so a search over objects meets bear1 before the player.
		var player = new GameObject("Bear") { tag = "bear" };
		foreach (var g in Engine.objects.ToArray()) {
			if (g.tag == "actionHero") {
				var hunter = g.AddComponent<ActionHeroScript>();
				hunter.bear = player;
				hunter.hud = hud;
				hunter.bloodEffect = blood;
				g.AddComponent<AudioSource>();
				g.AddComponent<Animation>();
				g.AddComponent<iTween>();
			}
			if (g.tag == "Human") {
				var human = g.AddComponent<HumanScript>();
				human.anim = g.AddComponent<Animator>();
				human.bear = player;
				human.bloodEffect = blood;
				human.screamAudio = new AudioClip { name = "scream" };
				g.AddComponent<AudioSource>();
			}
			if (g.tag == "stag") g.AddComponent<StagScript>().bloodEffect = blood;
		}

		player.AddComponent<Rigidbody>();
		player.AddComponent<Animation>();
		bear = player.AddComponent<BearController>();
		bear.bear = player;
		bear.footStep = player.AddComponent<AudioSource>();
		bear.bearAudio = player.AddComponent<AudioSource>();
		bear.painGrowlSource = player.AddComponent<AudioSource>();
		bear.growl = new AudioClip { name = "growl" };
		bear.eatFruit = new AudioClip { name = "eatFruit" };
		bear.bite = new AudioClip { name = "bite" };
		bear.painGrowl = new AudioClip { name = "painGrowl" };
		bear.hudText = hud;
		bear.loading = new GameObject("loading");
		bear.beeParticle = new GameObject("beeParticle");
		bear.controller = new GameObject("controller");
		// The joystick moves the player's transform; at speed 10 an axis of (0, 1) pushes it 10
		// units a second along z.
		bear.joystick = bear.controller.AddComponent<EasyJoystick>();
		bear.joystick.target = player.transform;
		bear.joystick.speed = new Vector2(10, 10);
		bear.btnAction = bear.controller.AddComponent<EasyButton>();
		bear.bearHealth = new GameObject("health");
		bear.bearHungry = new GameObject("hunger");
		bear.bearEnergy = new GameObject("energy");
		bear.GameOverScreen = new GameObject("GameOverScreen");
		// The end-screen parts are children of GameOverScreen, so hiding it makes them inactive in
		// the hierarchy and unclickable.
		bear.goResult = Under(bear.GameOverScreen, "goResult").AddComponent<UILabel>();
		bear.txtGameOver = Under(bear.GameOverScreen, "txtGameOver");
		bear.btnNext = Under(bear.GameOverScreen, "btnNext");
		bear.btnRestart = Under(bear.GameOverScreen, "btnRestart");
		bear.btnMenu = Under(bear.GameOverScreen, "btnMenu");

		year = new GameObject("YearController").AddComponent<YearController>();
		year.bear = player;
		year.hud = hud;
		year.timeScale = new GameObject("timeBar").AddComponent<UISprite>();
		// A second button named Restart, the one click Restart reaches in the game scene.
		new GameObject("GameController").AddComponent<GameController>().btnRestart = new GameObject("Restart");
		var character = new GameObject("karakter");
		character.AddComponent<CharacterController>();
		character.AddComponent<karakter>();
	}

	static GameObject Under(GameObject parent, string name) {
		var child = new GameObject(name);
		// Only the parent link is set; the child's position stays as it was and is not made
		// relative to the parent.
		child.transform.parent = parent.transform;
		return child;
	}
}
