/*
 * Builds the game's six scenes in code for Engine. Register maps each scene name to a method that
 * Engine.LoadScene runs to create that scene's objects. The helpers Make, MakeButton, MakeText and
 * MakeBody create objects under a parent with the active flag, tag, position and components each
 * needs. Each scene method then hands the created objects, blank assets and button methods to its
 * scripts' fields. Engine sends no messages while a build runs, so fields can be filled in any
 * order before Awake. The holds dictionary is shared with the command reader, which looks up
 * Level1's hold actions there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene file would: names, tags, child order, field
/// values, and each button wired to its method. Art and sounds are named blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>The hold controls: pointer down and pointer up of each.</summary>
	public static readonly Dictionary<GameObject, UnityAction[]> holds = new Dictionary<GameObject, UnityAction[]>();

	/// <summary>
	/// These names are the ones Engine.LoadScene and Application.LoadLevel take; adding a name
	/// again replaces its builder.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("Splash", Splash);
		Engine.AddScene("MainMenu", MainMenuScene);
		Engine.AddScene("VehicleSelection", VehicleSelection);
		Engine.AddScene("LevelSelection", LevelSelection);
		Engine.AddScene("Level1", Level1);
		Engine.AddScene("GameOver", GameOverScene);
	}

	/// <summary>
	/// Every object gets a RectTransform, which Bar, LevelSelection and Describe rely on for
	/// sizeDelta. SetActive comes last, and during a build Engine holds back the Awake and OnEnable
	/// it would cause until the whole scene exists.
	/// </summary>
	static GameObject Make(string name, Transform parent, bool active = true, string tag = "Untagged")
	{
		GameObject gameObject = new GameObject(name, typeof(RectTransform));
		gameObject.transform.parent = parent;
		gameObject.transform.localPosition = new Vector3(0, 0, 0);
		gameObject.tag = tag;
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// With a null onClick no listener is added; the level buttons and the hold controls are made
	/// this way, and the hold controls are reached through holds instead.
	/// </summary>
	static Button MakeButton(string name, Transform parent, UnityAction onClick, bool active = true)
	{
		GameObject gameObject = Make(name, parent, active);
		gameObject.AddComponent<Image>();
		Button button = gameObject.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return button;
	}

	static Text MakeText(string name, Transform parent, string text, bool active = true)
	{
		Text label = Make(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The BoxCollider is what Engine.Collide and Engine.Trigger require, so objects made here can
	/// take part in hit, enter and exit. The position is set after Make has reset it to zero.
	/// </summary>
	static GameObject MakeBody(string name, Transform parent, Vector3 position, string tag = "Untagged")
	{
		GameObject gameObject = Make(name, parent, true, tag);
		gameObject.transform.localPosition = position;
		gameObject.AddComponent<BoxCollider>();
		return gameObject;
	}

	/// <summary>
	/// Makes a blank asset whose only content is its name, so a sprite swap shows in show output
	/// under that name.
	/// </summary>
	static T Placeholder<T>(string name) where T : Object, new()
	{
		T asset = new T();
		asset.name = name;
		return asset;
	}

	static void Splash()
	{
		// Engine finds the queued method on Loading by its name as written. At time scale 1 the
		// three seconds are 150 frames of 0.02 s.
		Loading loading = Make("Splash", null).AddComponent<Loading>();
		// The splash animation's event, at its end.
		loading.Invoke("LoadManiMenu", 3);
		Make("Main Camera", null).AddComponent<AdmobAdListener>();
		GameObject push = Make("Push Messages", null);
		push.AddComponent<NativeGCMListener>();
		push.AddComponent<NativeNotificationListener>();
	}

	static void MainMenuScene()
	{
		GameObject root = Make("MainMenu", null);
		MainMenu menu = root.AddComponent<MainMenu>();
		root.AddComponent<AudioSource>();
		Make("Background", root.transform);
		Transform buttons = Make("Menu", root.transform).transform;
		// Settings and Quit start hidden, so their buttons cannot be clicked until the panel is
		// shown.
		Transform settings = Make("Settings", root.transform, false).transform;
		Transform quit = Make("Quit", root.transform, false).transform;
		MakeButton("Play", buttons, menu.Play);
		MakeButton("MoreGames", buttons, menu.MoreGames);
		menu.sou = MakeButton("Sound", buttons, menu.Sound).gameObject;
		menu.mut = Make("Mute", buttons, false);
		MakeButton("Setting", buttons, menu.Setting);
		MakeButton("RateUs", buttons, menu.RateUs);
		MakeButton("SettingClose", settings, menu.SettingClose);
		// Each tick is made inside its own button, and only Steering Tick starts active.
		menu.steering = Make("Steering Tick", MakeButton("Steering", settings, menu.Steering).transform);
		menu.tilt = Make("Tilt Tick", MakeButton("Telt", settings, menu.Telt).transform, false);
		menu.button = Make("Button Tick", MakeButton("ButtonContol", settings, menu.ButtonContol).transform, false);
		MakeButton("Yes", quit, menu.Yes);
		MakeButton("No", quit, menu.No);
		menu.quit = quit.gameObject;
		menu.loading = Make("Loading", root.transform, false);
		menu.sound = Placeholder<Sprite>("sound");
		menu.mute = Placeholder<Sprite>("mute");
		menu.clickButton = Placeholder<AudioClip>("click");
	}

	/// <summary>
	/// Only Bus 1 is shown at the start. Left starts hidden while Right and Next show, and the
	/// three buses go to m16, m11 and mk11 in that order.
	/// </summary>
	static void VehicleSelection()
	{
		GameObject root = Make("VehicleSelection", null);
		GunSelecion selection = root.AddComponent<GunSelecion>();
		root.AddComponent<AudioSource>();
		selection.m16 = Make("Bus 1", root.transform);
		selection.m11 = Make("Bus 2", root.transform, false);
		selection.mk11 = Make("Bus 3", root.transform, false);
		Transform stats = Make("Stats", root.transform).transform;
		// Each stat bar's width is its sizeDelta x, with a height of 12.75: Clip 120, Accuracy 50,
		// Stability 20, Reloading 28.
		selection.clip = Bar("Clip", stats, 120);
		selection.accuracy = Bar("Accuracy", stats, 50);
		selection.stability = Bar("Stability", stats, 20);
		selection.reloading = Bar("Reloading", stats, 28);
		MakeButton("Back", root.transform, selection.Back);
		selection.leftButton = MakeButton("Left", root.transform, selection.Left, false).gameObject;
		selection.rightButton = MakeButton("Right", root.transform, selection.Right).gameObject;
		selection.nextButton = MakeButton("Next", root.transform, selection.Next).gameObject;
		selection.lockDialouge = MakeText("Lock Text", root.transform, "");
		selection.pannel = Make("Pannel", root.transform);
		selection.unlock = Make("Unlock", selection.pannel.transform);
		MakeButton("UnlockDialouge", selection.unlock.transform, selection.UnlockDialouge);
		selection.loading = Make("Loading", root.transform, false);
		selection.click = Placeholder<AudioClip>("click");
	}

	/// <summary>
	/// The cast relies on Make giving every object a RectTransform.
	/// </summary>
	static Transform Bar(string name, Transform parent, float width)
	{
		Transform bar = Make(name, parent).transform;
		((RectTransform)bar).sizeDelta = new Vector2(width, 12.75f);
		return bar;
	}

	static void LevelSelection()
	{
		GameObject root = Make("LevelSelection", null);
		CanvasLS levels = root.AddComponent<CanvasLS>();
		levels.LevelsParent = Make("LevelsParent", root.transform).transform;
		levels.LevelsParent.gameObject.AddComponent<ButtonEnhancer>();
		// A row of buttons 100 apart; the first covers the point (210, 130) that the list centres on.
		for (int i = 0; i < 15; i++)
		{
			Button level = MakeButton("Level" + (i + 1), levels.LevelsParent, null);
			// All fifteen buttons start not interactable, so click reports "no button to tap" for
			// each until that flag turns true.
			level.interactable = false;
			level.tag = "button";
			// Level n sits at x = 210 + 100 (n - 1): Level 1 at 210, Level 3 at 410 and Level 15
			// at 1610.
			level.transform.localPosition = new Vector3(210 + 100 * i, 130, 0);
			((RectTransform)level.transform).sizeDelta = new Vector2(80, 80);
			// Each ButtonReset gets the list's parent, the same transform that carries
			// ButtonEnhancer.
			level.gameObject.AddComponent<ButtonReset>().listHolder = levels.LevelsParent;
		}
		MakeButton("BackButton", root.transform, levels.BackButton);
		levels.loading = Make("Loading", root.transform, false).transform;
		levels.lockDialog = Make("Lock Dialog", root.transform, false).transform;
		Make("EventSystem", null).AddComponent<EventSystem>();
	}

	static void Level1()
	{
		// holds is keyed by GameObject, and each load makes new controls. Clearing it drops the
		// entries of an earlier load, whose objects are destroyed, before the new ones go in.
		holds.Clear();
		// The canvas comes first, so that GameManager.Start runs before the other scripts' Start.
		GameObject canvas = Make("Canvas", null);
		GameManager manager = canvas.AddComponent<GameManager>();
		canvas.AddComponent<AudioSource>();
		Transform can = canvas.transform;
		// The canvas's children keep fixed indexes: each "Panel n" is its child at index n
		// counting from 0, so Fail is child 15 and Pause Menu child 20. Adding or moving a child
		// here shifts every later index.
		Make("Extra Panel", can, false);
		Transform help = Make("Help", can).transform;
		MakeText("Help Text", Make("Help Box", help).transform, "");
		MakeButton("HelpOk", help, manager.HelpOk);
		GameObject dot = Make("Red Dot", Make("Minimap", can).transform);
		Make("Car Marker", dot.transform);
		ConvictFollow follow = dot.AddComponent<ConvictFollow>();
		UIController controls = Make("Controls", null).AddComponent<UIController>();
		// The four direction controls are made inactive, so press finds none of them until they
		// are activated.
		Hold("Up", can, controls.OnPointerDown_Up, controls.OnPointerUp_Up);
		Hold("Down", can, controls.OnPointerDown_Down, controls.OnPointerUp_Down);
		Hold("Left", can, controls.OnPointerDown_Left, controls.OnPointerUp_Left);
		Hold("Right", can, controls.OnPointerDown_Right, controls.OnPointerUp_Right);
		Transform pedals = Make("Pedals", can, false).transform;
		// Break and Boost are set active inside the hidden Pedals, so they stay inactive in the
		// hierarchy, out of press's reach, until Pedals is shown.
		Hold("Break", pedals, controls.OnPointerDown_Break, controls.OnPointerUp_Break).SetActive(true);
		Hold("Boost", pedals, controls.OnPointerDown_Boost, controls.OnPointerUp_Boost).SetActive(true);
		MakeButton("SwitchMode", can, manager.SwitchMode, false);
		// The stick and its background each carry an Image, and Stick is a child of the
		// background.
		manager.stickBackground = Make("Stick Background", can);
		manager.stickBackground.AddComponent<Image>();
		manager.stick = Make("Stick", manager.stickBackground.transform);
		manager.stick.AddComponent<Image>();
		MakeText("Timer", can, "").gameObject.AddComponent<time_time>().total_time = 120;
		MakeButton("Pause", can, manager.Pause);
		Make("Panel 12", can);
		Make("Panel 13", can);
		Make("Panel 14", can);
		// The failure texts sit hidden in Fail Box under the hidden Fail panel, while Caught is a
		// direct child of the canvas.
		Transform fail = Make("Fail Box", Make("Fail", can, false).transform).transform;
		MakeText("Time Up", fail, "Time up", false);
		MakeText("Convict Killed", fail, "The convict is dead", false);
		MakeText("Crashed", fail, "The bus crashed", false);
		MakeText("Caught", can, "Convict caught", false);
		MakeButton("SkipLevel", can, manager.SkipLevel);
		Make("Panel 18", can);
		Transform skip = Make("Skip Dialog", can, false).transform;
		MakeButton("SkipLevelYes", skip, manager.SkipLevelYes);
		MakeButton("SkipLevelNo", skip, manager.SkipLevelNo);
		Transform pause = Make("Pause Menu", can, false).transform;
		MakeButton("Resume", pause, manager.Resume);
		MakeButton("MainMenu", pause, manager.MainMenu);
		MakeButton("Restart", pause, manager.Restart);
		manager.sou = MakeButton("Sound", pause, manager.Sound).gameObject;
		Make("Loading", can, false);
		Make("Panel 22", can);
		Make("Panel 23", can);
		manager.driveSprite = Placeholder<Sprite>("drive");
		manager.walkSprite = Placeholder<Sprite>("walk");
		manager.muteImage = Placeholder<Sprite>("mute");
		manager.soundImage = Placeholder<Sprite>("sound");
		manager.clikSound = Placeholder<AudioClip>("click");

		// The three buses are made inactive under Buses.
		manager.buses = Make("Buses", null);
		for (int i = 1; i <= 3; i++)
			Bus(i, manager.buses.transform);
		manager.mainPlayer = MakeBody("Player", null, new Vector3(0, 0, -5), "Player");
		manager.mainPlayer.AddComponent<PlayerController>().rotationSpeed = 90;
		manager.mainPlayer.AddComponent<Animator>();
		manager.mainPlayer.AddComponent<DriveScript>();
		manager.busCamera = Make("Bus Camera", null, false);

		manager.carCollection = Make("Cars", null).transform;
		// Eight cars stand at x = 20 i and z = 50, from 20 to 160. Each Traffic gets its four
		// wheel transforms in order, and splineMove moves the car forward at its default 5 units a
		// second once it runs.
		for (int i = 1; i <= 8; i++)
		{
			GameObject car = MakeBody("Car " + i, manager.carCollection, new Vector3(20 * i, 0, 50));
			Traffic traffic = car.AddComponent<Traffic>();
			traffic.wheels = new Transform[4];
			for (int w = 0; w < 4; w++)
				traffic.wheels[w] = Make("Wheel " + (w + 1), car.transform).transform;
			car.AddComponent<SWS.splineMove>();
			car.AddComponent<Rigidbody>();
		}
		manager.convictCollection = Make("Convicts", null).transform;
		Transform routes = Make("Routes", null).transform;
		// Convict i stands at x = 20 i, z = 100, and Route i holds three waypoints at x 20 i - 10,
		// 20 i and 20 i + 10 with z 110, 120 and 130. Convict 2 is at (40, 0, 100), and its
		// waypoints are (30, 0, 110), (40, 0, 120) and (50, 0, 130).
		for (int i = 1; i <= 15; i++)
		{
			GameObject convict = MakeBody("Convict " + i, manager.convictCollection, new Vector3(20 * i, 0, 100));
			Transform route = Make("Route " + i, routes).transform;
			for (int p = 1; p <= 3; p++)
				MakeBody("Waypoint " + i + "." + p, route, new Vector3(20 * i + 10 * (p - 2), 0, 100 + 10 * p), "WayPoints");
			// The ConvictController gets the route's transform, whose children are the waypoints
			// in order.
			convict.AddComponent<ConvictController>().wayPoints = route;
			convict.AddComponent<Animator>();
			convict.AddComponent<Rigidbody>();
		}
		// Trigger and terrain are root objects with colliders, so hit, enter and exit can name
		// them.
		MakeBody("Trigger", null, new Vector3(0, 0, 90), "Trigger");
		MakeBody("terrain", null, new Vector3(0, -1, 0));
		Make("Minimap Camera", null).AddComponent<BusFollow>().busses = manager.buses.transform;
		// These references are filled in last; Engine sends Awake only after the build, so
		// ConvictFollow already sees them.
		follow.gamemanager = manager;
		follow.convictCollection = manager.convictCollection;
		follow.convictCarCollection = manager.carCollection;
	}

	/// <summary>
	/// Makes an inactive button without a listener and stores its pointer down and up actions at
	/// index 0 and 1 for press and release. The control is returned so the caller can activate it.
	/// </summary>
	static GameObject Hold(string name, Transform parent, UnityAction down, UnityAction up)
	{
		GameObject control = MakeButton(name, parent, null, false).gameObject;
		holds[control] = new UnityAction[] { down, up };
		return control;
	}

	/// <summary>
	/// Each bus starts inactive with its AudioSource disabled. Its Rigidbody is set kinematic by
	/// RigidbodyPause on every Update while pause stays true, which happens only once the bus is
	/// active and running.
	/// </summary>
	static void Bus(int number, Transform parent)
	{
		// Bus n sits at x = 10 n under its parent, tagged Bus.
		GameObject bus = MakeBody("Bus " + number, parent, new Vector3(10 * number, 0, 0), "Bus");
		bus.SetActive(false);
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<EVP.RigidbodyPause>().pause = true;
		bus.AddComponent<AudioSource>().enabled = false;
		bus.AddComponent<CollisonDetecion>().crashSound = Placeholder<AudioClip>("crash");
		bus.AddComponent<EVP.VehicleViewConfig>();
		Make("Body", bus.transform);
		// Collide and Trigger deliver only to scripts on the named objects, so a contact with Bus
		// Collider reaches the other object's scripts, not the bus's CollisonDetecion.
		MakeBody("Bus Collider", Make("Doors", bus.transform).transform, new Vector3(0, 0, 0), "Bus Collider");
		Transform lights = Make("Lights", bus.transform).transform;
		Make("Headlights", lights);
		Make("Taillights", lights);
		// Siren starts hidden.
		Make("Siren", lights, false);
		Make("Seats", bus.transform);
		// Shown only while driving.
		Make("Dashboard", bus.transform, false);
	}

	/// <summary>
	/// All four panels start hidden under Panels, as its children in the order Win, Lost, Skipped,
	/// Time Up.
	/// </summary>
	static void GameOverScene()
	{
		GameObject root = Make("GameOver", null);
		GameOver gameOver = root.AddComponent<GameOver>();
		root.AddComponent<AudioSource>();
		Transform panels = Make("Panels", root.transform).transform;
		// Win's children run: title 0, MainMenu 1, Restart 2, Stars 3, Score 4, Next 5.
		Transform win = Panel("Win", panels, "Level complete");
		Make("Stars", win);
		Make("Score", win);
		MakeButton("Next", win, gameOver.Next);
		Transform lost = Panel("Lost", panels, "Level failed");
		Transform skipped = Panel("Skipped", panels, "Level skipped");
		// In Skipped, Next is child 3, Panel 4 to Panel 6 are children 4 to 6, and Skip Message is
		// child 7, so each filler is named after its index.
		MakeButton("Next", skipped, gameOver.Next);
		for (int i = 4; i <= 6; i++)
			Make("Panel " + i, skipped);
		MakeText("Skip Message", skipped, "");
		Panel("Time Up", panels, "Time up");
		// Rate Us starts hidden with its Animation and three buttons; Ad Camera is an active root
		// object.
		gameOver.loading = Make("Loading", root.transform, false);
		gameOver.rateUs = Make("Rate Us", root.transform, false);
		gameOver.rateUs.AddComponent<Animation>();
		MakeButton("Facebook", gameOver.rateUs.transform, gameOver.Facebook);
		MakeButton("GooglePlay", gameOver.rateUs.transform, gameOver.GooglePlay);
		MakeButton("Cross", gameOver.rateUs.transform, gameOver.Cross);
		gameOver.adCamera = Make("Ad Camera", null);
		gameOver.gameLoseSound = Placeholder<AudioClip>("lose");
		gameOver.clickButton = Placeholder<AudioClip>("click");

		// Each panel: its title, MainMenu and Restart; GameOver addresses what follows by index.
		Transform Panel(string name, Transform parent, string title)
		{
			// Panel is a local function that captures gameOver, so every panel's MainMenu and
			// Restart call the same component. Several panels hold buttons of the same names, so a
			// click by name reaches one of them; with only one panel shown, that is the shown
			// panel's button.
			Transform panel = Make(name, parent, false).transform;
			MakeText(name + " Text", panel, title);
			MakeButton("MainMenu", panel, gameOver.MainMenu);
			MakeButton("Restart", panel, gameOver.Restart);
			return panel;
		}
	}
}
