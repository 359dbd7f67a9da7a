// The host's part, which Unity plays in the real game: builds the game scene that the scripts in src/
// expect (art is a blank placeholder) and turns typed lines into what a player does. The lines it
// takes are listed in the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	/// <summary>
	/// Runs until the game asks to quit or input ends. Each line becomes one action followed by one
	/// frame, so piping in a file of lines replays a whole session.
	/// </summary>
	public static void Main () {
		Start ();
		string line;
		while (!Engine.Quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// Loads the game scene and runs its first frame.
	/// </summary>
	public static void Start () {
		// Invariant culture makes float.Parse read "0.1" and numbers print with a dot on any
		// machine, so typed lines and shown output do not depend on the locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Cleared here so that calling Start again, as the tests do, works after an earlier quit.
		Engine.Quit = false;
		// The first commit has no script of a separate start scene, so scene 0 is the game as well.
		Engine.Scenes = new List<Action> { Build, Build };
		// Loading builds the scene and activates it. The frame then runs Start and the first
		// Update of every active script.
		Engine.Load (0);
		Engine.Frame ();
	}

	/// <summary>
	/// What the player does on one typed line, then one frame.
	/// </summary>
	public static void Run (string line) {
		// Repeated spaces give no empty words. A blank line does nothing and, unlike every other
		// line, runs no frame.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try {
			switch (words [0]) {
			case "wait":
				// Seconds become whole frames of Engine.Step: "wait 4" runs 4 / 0.02 = 200 frames
				// and "wait 0.1" runs 5. Frames still run while Time.timeScale is 0, but game time
				// and Invoke timers then stand still. The loop stops early if a frame sets Quit.
				for (int i = (int) Math.Round (float.Parse (words [1]) / Engine.Step); i > 0 && !Engine.Quit; i--)
					Engine.Frame ();
				break;
			case "key":
				// The axis stays held at this value until another key line changes it, e.g. "key
				// Horizontal -1" then "key Horizontal 0".
				Input.axes [words [1]] = float.Parse (words [2]);
				break;
			case "touch":
				// Each object gets OnTriggerEnter2D with the other's first Collider2D, since a
				// script on either side may react. The argument is null if the other object has no
				// collider.
				GameObject a = Find (words [1]), b = Find (words [2]);
				Message (a, "OnTriggerEnter2D", b.GetComponent<Collider2D> ());
				Message (b, "OnTriggerEnter2D", a.GetComponent<Collider2D> ());
				break;
			case "ground":
				// The collision's gameObject is the first active object tagged Ground. "on" sends
				// one OnCollisionStay2D, and any other third word sends OnCollisionExit2D.
				Message (Find (words [1]), words [2] == "on" ? "OnCollisionStay2D" : "OnCollisionExit2D", new Collision2D { gameObject = GameObject.FindGameObjectWithTag ("Ground") });
				break;
			case "push":
				// Joints snapping under a force: "push Car 300" destroys each FixedJoint2D of the
				// first active Car whose breakForce is below 300. A joint left at the default
				// infinite breakForce never breaks.
				foreach (FixedJoint2D joint in Find (words [1]).GetComponents<FixedJoint2D> ())
					if (joint.breakForce < float.Parse (words [2]))
						UnityEngine.Object.Destroy (joint);
				break;
			case "show":
				Show ();
				break;
			default:
				// Any other line calls a method by name. "MasterController ChangeCars -1" takes
				// the first script on MasterController whose own class declares a public
				// ChangeCars (DeclaredOnly, so not Invoke or print) and passes -1. Every further
				// word is parsed as an int, so a method taking other types fails inside Send,
				// which prints the error.
				MonoBehaviour script = Find (words [0]).GetComponents<MonoBehaviour> ().FirstOrDefault (s => words.Length > 1 && s.GetType ().GetMethod (words [1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
				if (script)
					Engine.Send (script, words [1], words.Skip (2).Select (word => (object) int.Parse (word)).ToArray ());
				else
					Console.WriteLine ("no button for that on " + words [0]);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine (e.Message);
		}
		// Every line advances one frame of 0.02 s, even show or a line that failed, so a command's
		// effects are visible as soon as Run returns.
		if (!Engine.Quit)
			Engine.Frame ();
	}

	static GameObject Find (string name) {
		// Only active objects are found, so prefabs and hidden menus give this exception rather
		// than null, and Run prints it.
		GameObject go = GameObject.Find (name);
		if (!go)
			throw new ArgumentException ("no active object named " + name);
		return go;
	}

	static void Message (GameObject go, string method, object arg) {
		// Scripts that lack the method are passed over, since Send then returns false without
		// calling anything.
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour> ())
			Engine.Send (script, method, arg);
	}

	/// <summary>
	/// The screen as text: each active object indented under its parent, with what a player sees.
	/// </summary>
	static void Show () {
		// Active walks each root, then its children depth first, so a child's line follows its
		// parent's and gets two spaces per ancestor.
		foreach (GameObject go in Engine.Active ()) {
			string line = go.name;
			for (Transform parent = go.transform.parent; parent; parent = parent.parent)
				line = "  " + line;
			// The else-if chain adds at most one note per component, and the first match wins.
			// Text is shown only while enabled, and a Button only when it can't be pressed.
			foreach (Component c in go.GetComponents<Component> ())
				if (c is Text text && text.enabled)
					line += " \"" + text.text + "\"";
				else if (c is Button button && !button.interactable)
					line += " (can't be pressed)";
				else if (c is Image image)
					line += " (sprite " + image.sprite.name + ")";
				else if (c is SpriteRenderer sprite)
					line += (sprite.enabled ? " (shows " : " (hidden: ") + sprite.material + ")";
				else if (c is Camera camera)
					line += " (camera size " + camera.orthographicSize + " at " + go.transform.position + ")";
				else if (c is WheelJoint2D wheel)
					line += " (motor " + wheel.motor.motorSpeed + (wheel.useMotor ? " on)" : " off)");
				else if (c is Rigidbody2D body)
					line += " (torque " + body.totalTorque + ")";
			Console.WriteLine (line);
		}
		Console.WriteLine ("audio volume " + AudioListener.volume);
	}

	static GameObject Make (string name, GameObject parent, string tag = "Untagged") {
		// A new object first registers as a root; SetParent then moves it under the parent.
		GameObject go = new GameObject (name);
		go.tag = tag;
		if (parent)
			go.transform.SetParent (parent.transform);
		return go;
	}

	static GameObject MakeButton (string name, GameObject parent, string tag = "Untagged") {
		GameObject go = Make (name, parent, tag);
		go.AddComponent<Button> ();
		return go;
	}

	static Text Label (GameObject parent, string text) {
		// The label is a child object named Text. Tests read an object's label as its first child,
		// so the label must be added before any other child.
		Text label = Make ("Text", parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The game scene, with the objects and inspector fields that the scripts read.
	/// </summary>
	static void Build () {
		// Tagged MainCamera so that Camera.main and tag searches find it; both cameras sit at z
		// -10.
		GameObject mainCam = Make ("MainCamera", null, "MainCamera");
		mainCam.AddComponent<Camera> ();
		mainCam.AddComponent<smoothfollow2d> ();
		GameObject miniCam = Make ("MiniCamera", null);
		miniCam.AddComponent<Camera> ();
		mainCam.transform.position = miniCam.transform.position = new Vector3 (0f, 0f, -10f);

		// Inspector fields are assigned straight after AddComponent. No script has woken yet,
		// because Load activates the scene only after Build returns.
		MasterControllerScript master = Make ("MasterController", null, "MasterController").AddComponent<MasterControllerScript> ();
		master.MainCam = mainCam;
		master.Minicam = miniCam;
		master.BgMat = new Material { name = "BgMat" };
		master.BgMat1 = new Texture { name = "SelectionSky" };
		master.BgMat2 = new Texture { name = "Sky" };
		Make ("Backdrop", null).AddComponent<SpriteRenderer> ().material = master.BgMat;
		GameObject background = Make ("Background", null);
		background.AddComponent<SpriteRenderer> ().material = new Material { name = "Hills" };
		background.AddComponent<bgscrolling> ();

		GameObject canvas = master.MainCanvas = Make ("MainCanvas", null);
		master.MainMenucontrol = Make ("MainMenu", canvas);
		soundscript sound = Make ("Sound", master.MainMenucontrol).AddComponent<soundscript> ();
		sound.SoundOn = MakeButton ("SoundOn", sound.gameObject);
		sound.SoundOff = MakeButton ("SoundOff", sound.gameObject);
		// SoundOff starts hidden beside SoundOn.
		sound.SoundOff.SetActive (false);
		Make ("Coins", canvas).AddComponent<Text> ().gameObject.AddComponent<textshowscore> ();

		GameObject selection = master.CarSelection = Make ("CarSelection", canvas, "Carselect");
		Carselectioncontrol cars = selection.AddComponent<Carselectioncontrol> ();
		// Label returns each upgrade button's Text child, so these fields hold the level texts
		// rather than the buttons.
		cars.Enginelevel = Label (MakeButton ("Engine", selection), "");
		cars.Suspensionlevel = Label (MakeButton ("Suspension", selection), "");
		cars.Bodylevel = Label (MakeButton ("Body", selection), "");
		cars.StabilityLevel = Label (MakeButton ("Stability", selection), "");
		cars.Selectbutton = MakeButton ("Select", selection);
		cars.PurchaseButton = MakeButton ("Purchase", selection);
		// Purchase gets its own first-child label for the price.
		Label (cars.PurchaseButton, "");
		cars.AddPanel = Make ("AddPanel", selection);
		cars.NoNetworkPanel = Make ("NoNetworkPanel", selection);
		cars.CoinInefficient = Make ("CoinInefficient", selection);

		GameObject levelMenu = master.LevelmenuControl = Make ("LevelMenu", canvas);
		levelchanging pages = levelMenu.AddComponent<levelchanging> ();
		pages.Lockimage = new Sprite { name = "Lock" };
		// Five pages of ten: button i goes on page i / 10, e.g. i = 23 is LevelButton24 on Page3.
		pages.LevelsList = new GameObject [5];
		pages.Childss = new GameObject [50];
		Sprite levelSprite = new Sprite { name = "Level" };
		for (int i = 0; i < 50; i++) {
			if (i % 10 == 0)
				pages.LevelsList [i / 10] = Make ("Page" + (i / 10 + 1), levelMenu);
			GameObject button = pages.Childss [i] = MakeButton ("LevelButton" + (i + 1), pages.LevelsList [i / 10]);
			button.AddComponent<Image> ().sprite = levelSprite;
			Label (button, (i + 1).ToString ());
		}
		// Back starts unpressable, matching the first page.
		MakeButton ("Back", levelMenu, "Levelmenuback").GetComponent<Button> ().interactable = false;
		MakeButton ("Next", levelMenu, "Levelmenunext");

		master.ControlButton = Make ("Controls", canvas);
		camerasetting cameraSettings = Make ("CameraSettings", master.ControlButton).AddComponent<camerasetting> ();
		cameraSettings.Up = MakeButton ("Up", cameraSettings.gameObject);
		cameraSettings.down = MakeButton ("Down", cameraSettings.gameObject);
		cameraSettings.left = MakeButton ("Left", cameraSettings.gameObject);
		cameraSettings.right = MakeButton ("Right", cameraSettings.gameObject);
		master.Pausemenu = Make ("PauseMenu", canvas);
		master.GameOverMenu = Make ("GameOverMenu", canvas);
		master.finishMenu = Make ("FinishMenu", canvas);
		MakeButton ("NextLevelButton", master.finishMenu).AddComponent<simpleonoff> ();
		master.LoadingScreen = Make ("LoadingScreen", canvas);

		// The menu scenery, the car-selection scenery, then the 50 levels.
		master.Levels = new GameObject [52];
		master.Levels [0] = Make ("MenuScenery", null);
		master.Levels [1] = Make ("SelectionScenery", null);
		master.Transformmainpoint = Make ("MainPoint", master.Levels [0]).transform;
		master.TransformLevelpoint = Make ("SelectPoint", master.Levels [1]).transform;
		Material coinPaint = new Material { name = "Coin" };
		AudioClip coinSound = new AudioClip { name = "coin" };
		for (int n = 1; n <= 50; n++) {
			// Level n is stored at index n + 1, e.g. level 3 at Levels[4]. Each level has a Ground
			// tagged for the ground line, three trigger coins and a trigger Finish.
			GameObject level = master.Levels [n + 1] = Make ("Level" + n, null);
			Make ("Ground", level, "Ground").AddComponent<Collider2D> ();
			for (int i = 1; i <= 3; i++) {
				GameObject coin = Make ("Coin" + i, level);
				coin.AddComponent<Collider2D> ().isTrigger = true;
				coin.AddComponent<SpriteRenderer> ().material = coinPaint;
				// Each coin has its own AudioSource, while all coins share one material and one
				// clip.
				coin.AddComponent<AudioSource> ();
				coin.AddComponent<rotationcoin> ().impact = coinSound;
			}
			Make ("Finish", level, "Finish").AddComponent<Collider2D> ().isTrigger = true;
		}

		// Prefabs are kept under an inactive object, so that Find doesn't see them and they don't run.
		GameObject prefabs = Make ("Prefabs", null);
		prefabs.SetActive (false);
		// A display car with only a SpriteRenderer, apart from the eight drivable prefabs below.
		master.DummyCarformain = Make ("Car", prefabs, "Player");
		master.DummyCarformain.AddComponent<SpriteRenderer> ().material = new Material { name = "Car1" };
		master.Cars = new GameObject [8];
		// Prefab n + 1 is painted "Car" + (n + 1), so Cars[0] wears Car1.
		for (int n = 0; n < 8; n++)
			master.Cars [n] = Car (prefabs, n + 1);
		// Inactive, so its controller script neither wakes nor runs until the object is activated.
		// It shares the master's prefab array.
		master.miniController = Make ("miniController", null);
		master.miniController.SetActive (false);
		master._Controlerclass = master.miniController.AddComponent<controller> ();
		master._Controlerclass.playerprefab = master.Cars;
		master._Controlerclass.Playerspawnpoint = Make ("SpawnPoint", master.miniController);
	}

	static GameObject Car (GameObject parent, int n) {
		GameObject car = Make ("Car", parent, "Player");
		car.AddComponent<Rigidbody2D> ();
		car.AddComponent<PolygonCollider2D> ();
		carController script = car.AddComponent<carController> ();
		// Both wheel joints sit on the car body itself. Tyre1 below gets one more WheelJoint2D,
		// and Tyre2 gets none.
		script.frontwheel = car.AddComponent<WheelJoint2D> ();
		script.backwheel = car.AddComponent<WheelJoint2D> ();
		car.AddComponent<SpringJoint2D> ();
		// Five FixedJoint2D hold the body together; these are the joints the push line can break.
		for (int i = 0; i < 5; i++)
			car.AddComponent<FixedJoint2D> ();
		script.speedB = -800f;
		script.torqueF = 1000f;
		script.torqueB = 800f;
		script.Tyre1 = Make ("Tyre1", car);
		script.Tyre1.AddComponent<WheelJoint2D> ();
		script.Tyre1.AddComponent<Detectcollision> ();
		script.Tyre2 = Make ("Tyre2", car);
		script.Tyre2.AddComponent<Detectcollision> ();
		GameObject head = Make ("Head", car);
		head.AddComponent<Collider2D> ().isTrigger = true;
		head.AddComponent<Destroyplayer> ();
		Material paint = new Material { name = "Car" + n };
		SpriteRenderer[] parts = new SpriteRenderer [6];
		// The six parts share one material named after the car's number. The tests read it from p1
		// to tell which car is shown.
		for (int i = 0; i < 6; i++) {
			GameObject part = Make ("p" + (i + 1), car);
			part.AddComponent<PolygonCollider2D> ().isTrigger = true;
			parts [i] = part.AddComponent<SpriteRenderer> ();
			parts [i].material = paint;
		}
		script.p1 = parts [0];
		script.p2 = parts [1];
		script.p3 = parts [2];
		script.p4 = parts [3];
		script.p5 = parts [4];
		script.p6 = parts [5];
		return car;
	}
}
