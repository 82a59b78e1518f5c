/*
 * Plays the built program end to end and checks what it prints, starting a fresh process for each
 * Play call. Each test types a script of host commands such as wait, click, show, enter, hit,
 * press, axis and prefs, then reads the results back with Game's Lines, Part, Active, Show and
 * Pref. Shared prefixes from Game (Buses, Levels, Level, SkipTo, Skips, Drive, HitAll) bring the
 * run to the screen under test. A wait just short of a timed change, followed by a show, catches
 * the state right before that change. Each Game has its own PlayerPrefs file, so a test that calls
 * Play twice on one Game sees the first run's saved settings.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;
using static Game;

/// <summary>One test a job of the game, each played from the start command.</summary>
public class JobTests
{
	/// <summary>
	/// Expects the splash screen to call the house-ads address with a push-registration request and
	/// then load MainMenu.
	/// </summary>
	[Fact]
	public async Task SplashRegistersForPushMessagesThenOpensTheMenu()
	{
		// Binding port 0 lets the OS pick a free port; the listener is stopped at once so
		// HttpListener can take that port for itself.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://localhost:" + port + "/");
		server.Start();
		// Answers the first request and keeps its raw URL; Game hands the server's address to the
		// program through HOUSEADS_LINK.
		Task<string> asked = server.GetContextAsync().ContinueWith(context =>
		{
			context.Result.Response.Close();
			return context.Result.Request.RawUrl;
		});
		Game game = new Game { houseAds = "http://localhost:" + port };
		// wait 2.9 then show catches the splash still active; the last 0.1 s lets it move on to
		// MainMenu.
		string output = game.Play("wait 2.9", "show Splash", "wait 0.1");
		server.Stop();
		Assert.Contains("screen: kept awake", output);
		Assert.Contains("analytics: Splash", output);
		string url = await asked;
		Assert.StartsWith("/androidpush.php?savedevicecode=100000000001-", url);
		Assert.Contains("&bid=com.example.policebus&deviceid=", url);
		Assert.Equal(new[] { true }, Active(output, "Splash"));
		Assert.EndsWith("scene: MainMenu", Lines(output, "scene:").Last());
	}

	/// <summary>
	/// Uses one Game for both runs, so the second run starts from the PlayerPrefs file the first
	/// one wrote.
	/// </summary>
	[Fact]
	public void SoundMutesAndUnmutesAndHoldsAfterARestart()
	{
		Game game = new Game();
		string muted = game.Play("wait 3", "click Sound", "show Sound", "click Play", "wait 3", "click Right");
		Assert.Equal(new[] { "mute" }, Part(muted, "Sound", "sprite"));
		// While muted, no sound line may appear anywhere in the first run, including after Right
		// on the bus selection.
		Assert.DoesNotContain("sound:", muted);
		string restarted = game.Play("wait 3", "show Sound", "click Play", "click Sound", "show Sound", "prefs");
		Assert.Equal(new[] { "mute", "sound" }, Part(restarted, "Sound", "sprite"));
		// One click is heard in the second run: Play is clicked while still muted, before Sound
		// turns it back on.
		Assert.Single(Lines(restarted, "sound: click"));
		// The stored Sound value reads 0 once sound is on again; the in-level menu test sees 1
		// while muted.
		Assert.Equal(new[] { "0" }, Pref(restarted, "Sound"));
	}

	[Fact]
	public void PlayShowsLoadingThenAnAdThenTheBusSelection()
	{
		string output = new Game().Play("wait 3", "click Play", "wait 2.9", "show Loading", "wait 0.1");
		Assert.Equal(new[] { true }, Active(output, "Loading"));
		string after = output.Substring(output.IndexOf("Loading: "));
		// Only the output after the Loading line is searched, so ad and scene lines printed
		// earlier don't count.
		Assert.True(after.IndexOf("ad: interstitial shown") < after.IndexOf("scene: VehicleSelection"));
		Assert.Contains("analytics: BusSelecion", after);
	}

	[Fact]
	public void MenuLinksSettingsAndQuit()
	{
		string output = new Game().Play("wait 3", "click MoreGames", "click RateUs", "click Setting", "show Settings",
			"click Telt", "show 'Tilt Tick'", "show 'Steering Tick'", "prefs", "click ButtonContol", "show 'Button Tick'", "prefs",
			"click Steering", "show 'Steering Tick'", "prefs", "click SettingClose", "show Settings",
			"key Escape", "show Quit", "click No", "show Quit", "key Escape", "click Yes", "show Quit");
		Assert.Equal(2, Lines(output, "open url: https://play.google.com/store/apps/").Length);
		Assert.Equal(new[] { true, false }, Active(output, "Settings"));
		// CarControl is saved after each choice: Telt gives 1, ButtonContol 2 and Steering 0.
		Assert.Equal(new[] { "1", "2", "0" }, Pref(output, "CarControl"));
		Assert.Equal(new[] { true }, Active(output, "Tilt Tick"));
		// Steering Tick is off while tilt is chosen and on again after Steering.
		Assert.Equal(new[] { false, true }, Active(output, "Steering Tick"));
		Assert.Equal(new[] { true }, Active(output, "Button Tick"));
		// Escape opens the quit prompt and No closes it; a second Escape then Yes ends the
		// program, so the show after Yes prints nothing and only two entries remain.
		Assert.Equal(new[] { true, false }, Active(output, "Quit"));
		Assert.EndsWith("quit", output.TrimEnd());
	}

	[Fact]
	public void BusSelectionBrowsesLocksAndGoesOn()
	{
		string output = new Game().Play([.. Buses, "show Clip", "click Right", "show Next", "show 'Lock Text'", "show Clip",
			"click Right", "show Right", "show 'Lock Text'", "click Left", "click Left", "show Next", "show Clip", "show Left",
			"click Back", "show MainMenu", "wait 1", "click Play", "wait 3", "click Next", "prefs"]);
		// Next is hidden on the locked second bus and shown again once Left twice returns to the
		// first.
		Assert.Equal(new[] { false, true }, Active(output, "Next"));
		// Lock Text names the unlock level of the second and third bus in turn.
		Assert.Equal(new[] { "\"This Bus will be unlocked at level 5\"", "\"This Bus will be unlocked at level 10\"" }, Part(output, "Lock Text", "text"));
		// Right is hidden on the last bus; Left is hidden on the first.
		Assert.Equal(new[] { false }, Active(output, "Right"));
		Assert.Equal(new[] { false }, Active(output, "Left"));
		Assert.Equal(new[] { true }, Active(output, "MainMenu"));
		// Back returns to MainMenu; Play reaches VehicleSelection again, and Next opens
		// LevelSelection.
		Assert.Equal(new[] { "scene: Splash", "scene: MainMenu", "scene: VehicleSelection", "scene: MainMenu", "scene: VehicleSelection", "scene: LevelSelection" }, Lines(output, "scene:"));
		// Back on the first bus after two Lefts, Next saves GunSelection as 1.
		Assert.Equal(new[] { "1" }, Pref(output, "GunSelection"));
		Assert.Equal(new[] { "(120, 12.75)", "(70, 12.75)", "(120, 12.75)" }, Part(output, "Clip", "size"));
	}

	[Fact]
	public void LevelSelectionTapsOpenLevelsAndGoesBack()
	{
		string output = new Game().Play([.. Levels, "show Level1", "show Level2", "drag LevelsParent -100 0", "wait 0.1",
			"show Level1", "show Level2", "click Level2", "prefs", "click BackButton", "wait 2", "click Next", "key Escape", "wait 2",
			"click Next", "click Level1", "prefs", "wait 2"]);
		// Level1 is tappable and Level2 locked in both shows: the four values true, true, false,
		// false fold to true, false through Distinct.
		Assert.Equal(new[] { "true", "false" }, Part(output, "Level1", "interactable").Concat(Part(output, "Level2", "interactable")).Distinct());
		// Dragging the list by -100 changes the scales: Level1 stays 1 and Level2 grows to 1.5,
		// with z reading 0 in both after the drag.
		Assert.Equal(new[] { "(1, 1, 1)", "(1, 1, 0)" }, Part(output, "Level1", "scale"));
		Assert.Equal(new[] { "(1, 1, 1)", "(1.5, 1.5, 0)" }, Part(output, "Level2", "scale"));
		// Level2 is locked, so clicking it finds no button to tap.
		Assert.Contains("no button to tap: Level2", output);
		Assert.Equal(new[] { "1" }, Pref(output, "UnlockedLevel").Distinct());
		Assert.Equal(new[] { "1" }, Pref(output, "Level"));
		Assert.Equal(new[] { "1" }, Pref(output, "LevelCondition"));
		Assert.Equal(new[] { "1" }, Pref(output, "Condition"));
		// Skip(3) drops Splash, MainMenu and VehicleSelection; BackButton and Escape each return
		// to VehicleSelection, and Level1 loads last. Substring(7) strips "scene: ".
		Assert.Equal(new[] { "LevelSelection", "VehicleSelection", "LevelSelection", "VehicleSelection", "LevelSelection", "Level1" },
			Lines(output, "scene:").Skip(3).Select(line => line.Substring(7)));
	}

	[Fact]
	public void LevelStartsWithTheChosenBusAndStandsUntilHelpOk()
	{
		string output = new Game().Play([.. Levels, "click Level1", "wait 2", "show 'Bus 1'", "show 'Bus 2'", "show 'Help Text'",
			"show Timer", "wait 1", "show Timer", "click HelpOk", "wait 1", "show Timer", "show Help"]);
		Assert.Equal(new[] { true }, Active(output, "Bus 1"));
		Assert.Equal(new[] { false }, Active(output, "Bus 2"));
		Assert.Equal(new[] { "\"Follow the red dot on the map and arrest the criminal\"" }, Part(output, "Help Text", "text"));
		Assert.Contains("analytics: Level 1", output);
		string[] timer = Part(output, "Timer", "text");
		// The timer holds while the help panel is up and runs once HelpOk is clicked.
		Assert.Equal(timer[0], timer[1]);
		Assert.NotEqual(timer[1], timer[2]);
		Assert.Equal(new[] { false }, Active(output, "Help"));
	}

	[Fact]
	public void JoystickTurnsThePlayerAndSetsItsSpeed()
	{
		string output = new Game().Play([.. Level(1), "axis Vertical 1", "axis Horizontal 1", "wait 1", "axis Horizontal 0.4", "show Player",
			"axis Vertical -1", "wait 1", "show Player", "axis Horizontal -1", "axis Vertical 0.5", "wait 0.5", "show Player"]);
		// Axis 1 takes the y angle, the heading, from each printed rotation.
		float[] turned = Part(output, "Player", "rotation").Select(rotation => Axis(rotation, 1)).ToArray();
		Assert.True(turned[0] > 80);
		// With Horizontal at 0.4 the heading holds over the next second; Horizontal -1 then turns
		// it back by more than 40 degrees in half a second.
		Assert.Equal(turned[0], turned[1]);
		Assert.True(turned[2] < turned[1] - 40);
		Assert.Equal(new[] { "{Speed=0.55}", "{Speed=-0.11}", "{Speed=0}" }, Part(output, "Player", "animator"));
	}

	[Fact]
	public void SwitchModeEntersAndLeavesTheBus()
	{
		string output = new Game().Play([.. Level(1), "show SwitchMode", "enter Player 'Bus Collider'", "show SwitchMode", "click SwitchMode",
			"show SwitchMode", "show 'Bus Camera'", "show Up", "show Player", "show 'Bus 1'", "show Dashboard", "show Stick",
			"click SwitchMode", "show SwitchMode", "show 'Bus Camera'", "show Up", "show Player", "show 'Bus 1'", "show Dashboard", "show Stick"]);
		// SwitchMode stays hidden until the player enters Bus Collider, then stays shown through
		// both switches.
		Assert.Equal(new[] { false, true, true, true }, Active(output, "SwitchMode"));
		Assert.Equal(new[] { "walk", "drive" }, Part(output, "SwitchMode", "sprite").Where(sprite => sprite != "").ToArray());
		Assert.Equal(new[] { true, false }, Active(output, "Bus Camera"));
		Assert.Equal(new[] { true, false }, Active(output, "Up"));
		Assert.Equal(new[] { false, true }, Active(output, "Player"));
		// Driving parents the player to Bus 1 and hides it; switching back clears the parent
		// (printed empty) and shows it.
		Assert.Equal(new[] { "Bus 1", "" }, Part(output, "Player", "parent"));
		// Bus 1 is not kinematic while driven and is kinematic once left.
		Assert.Equal(new[] { "false", "true" }, Part(output, "Bus 1", "kinematic"));
		Assert.Equal(new[] { true, false }, Active(output, "Dashboard"));
		// The stick image is hidden while driving and shown again on foot.
		Assert.Equal(new[] { "(hidden)", "" }, Part(output, "Stick", "image"));
	}

	[Fact]
	public void HeldDrivingControlsSetTheirKeys()
	{
		string output = new Game().Play([.. Level(1), .. Drive, "press Up", "press Right", "press Boost", "prefs",
			"release Up", "release Right", "release Boost", "prefs", "press Down", "press Left", "prefs", "release Down", "release Left",
			"press Break", "prefs", "release Break", "prefs"]);
		// One listing follows each step: Up and Down set Race, Right and Left set steer, and Boost
		// and Break set their own keys. For example, the third listing, after Down and Left, reads
		// Race -1f and steer -1f.
		Assert.Equal(new[] { "1f", "0f", "-1f", "0f", "0f" }, Pref(output, "Race"));
		Assert.Equal(new[] { "1f", "0f", "-1f", "0f", "0f" }, Pref(output, "steer"));
		Assert.Equal(new[] { "1f", "0f", "0f", "0f", "0f" }, Pref(output, "Boost"));
		Assert.Equal(new[] { "0f", "0f", "0f", "1f", "0f" }, Pref(output, "Break"));
	}

	[Fact]
	public void ConvictWalksItsWaypointsRunsAndIsCaught()
	{
		string output = new Game().Play([.. Level(1), "show 'Convict 2'", "enter 'Convict 2' 'Waypoint 2.1'", "show 'Waypoint 2.1'",
			"show 'Convict 2'", "enter Trigger 'Convict 2'", "show 'Convict 2'", "hit Player 'Convict 2' 1", "wait 1.9", "show Caught",
			"wait 0.1", "show Caught", "wait 2", "show Win"]);
		// Reaching Waypoint 2.1 turns the convict from heading 315 to 0 and hides that waypoint.
		Assert.Equal(new[] { "(0, 315, 0)", "(0, 0, 0)", "(0, 0, 0)" }, Part(output, "Convict 2", "rotation"));
		Assert.Equal(new[] { false }, Active(output, "Waypoint 2.1"));
		// The convict's Speed rises from 0.2 to 5 once it enters Trigger, that is, once it starts
		// to run.
		Assert.Equal(new[] { "{Speed=0.2}", "{Speed=0.2}", "{Speed=5}" }, Part(output, "Convict 2", "animator"));
		// Caught shows 2 s after the hit: hidden at 1.9 s, shown at 2.0 s; Win follows 2 s later.
		Assert.Equal(new[] { false, true }, Active(output, "Caught"));
		Assert.Contains("log: caught", output);
		Assert.Equal(new[] { true }, Active(output, "Win"));
	}

	[Fact]
	public void ConvictCarIsHuntedAndCaught()
	{
		// SkipTo(6) plays into level 1 and skips levels 1 to 5 to reach level 6.
		string output = new Game().Play([.. SkipTo(6), "show 'Help Text'", "show 'Wheel 1'", "hit Player 'Car 1' 1", "show 'Car 1'", "wait 2.9",
			"show 'Car 1'", "wait 0.2", "show 'Car 1'", "show 'Wheel 1'", .. Drive,
			.. Enumerable.Range(1, 8).Select(n => "enter 'Bus Collider' 'Car " + n + "'"), "show 'Red Dot'",
			.. Enumerable.Range(1, 8).Select(n => "show 'Car " + n + "'"), "wait 1",
			.. Enumerable.Range(1, 8).Select(n => "show 'Car " + n + "'"), "show 'Red Dot'",
			.. HitAll("'Bus 1'", "Car", 8, "6"), "show Caught", "wait 2", "show Win"]);
		Assert.Equal(new[] { "\"Drive the bus to the red dot on the map and hit the convict car\"" }, Part(output, "Help Text", "text"));
		Assert.NotEqual(Part(output, "Wheel 1", "rotation")[0], Part(output, "Wheel 1", "rotation")[1]);
		string[] stopped = Part(output, "Car 1", "position");
		// Car 1 stands still for the 2.9 s after the hit and has moved again 0.2 s later.
		Assert.Equal(stopped[1], stopped[0]);
		Assert.NotEqual(stopped[1], stopped[2]);
		// The z distance each car covered in the last second: [^1] is the show after wait 1, [^2]
		// the show before it.
		float[] moved = Enumerable.Range(1, 8).Select(n => Axis(Part(output, "Car " + n, "position")[^1], 2) - Axis(Part(output, "Car " + n, "position")[^2], 2)).ToArray();
		// Seven cars cover the same smallest distance; the convict car covers twice that, and its
		// index plus one gives its number.
		Assert.Equal(7, moved.Count(distance => System.Math.Abs(distance - moved.Min()) < 0.01));
		int convict = System.Array.FindIndex(moved, distance => System.Math.Abs(distance - 2 * moved.Min()) < 0.01) + 1;
		string[] dot = Part(output, "Red Dot", "position");
		// The red dot starts at x equal to 20 times the convict car's number, for example 60 for
		// Car 3, and moves during the wait.
		Assert.StartsWith("(" + 20 * convict + ", ", dot[0]);
		Assert.NotEqual(dot[0], dot[1]);
		Assert.Equal(new[] { true }, Active(output, "Caught"));
		Assert.Equal(new[] { true }, Active(output, "Win"));
	}

	/// <summary>One axis of a printed vector: 0 x, 1 y, 2 z.</summary>
	static float Axis(string vector, int axis)
	{
		// Strips the brackets and splits on ", "; InvariantCulture reads the dot decimal that the
		// stub vectors print.
		return float.Parse(vector.Trim('(', ')').Split(", ")[axis], System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void HardImpactsSoundAndTerrainCrashFailsTheLevel()
	{
		// Both hits, at 11 on Car 1 and 9 on terrain, are expected to sound a crash; Crashed
		// shows, and Lost follows within 3 s.
		string output = new Game().Play([.. Level(1), .. Drive, "hit 'Bus 1' 'Car 1' 11", "hit 'Bus 1' terrain 9", "show Crashed", "wait 3", "show Lost"]);
		Assert.Equal(new[] { "sound: crash", "sound: crash" }, Lines(output, "sound: crash"));
		Assert.Equal(new[] { true }, Active(output, "Crashed"));
		Assert.Equal(new[] { true }, Active(output, "Lost"));
		Assert.Equal(new[] { "log: Crash", "log: GameOver" }, Lines(output, "log: Crash").Concat(Lines(output, "log: GameOver")));
	}

	[Fact]
	public void TimerCountsDownThenTimeIsUp()
	{
		string output = new Game().Play([.. Level(1), "wait 60", "show Timer", "wait 58", "show 'Time Up'", "wait 2", "show 'Time Up'",
			"show Timer", "prefs", "wait 2", "show 'Time Up'"]);
		string[] left = Part(output, "Timer", "text")[0].Trim('"').Split(':');
		// Minutes and seconds are parsed from the mm:ss text; after the 60 s wait the time left
		// must be 58 to 60 s, so "00:59" gives 59.
		Assert.InRange(int.Parse(left[0]) * 60 + int.Parse(left[1]), 58, 60);
		Assert.EndsWith("(hidden)", Show(output, "Timer"));
		Assert.Equal(new[] { false, true, true }, Active(output, "Time Up"));
		// Time Up is still hidden at 118 s, shows under Fail Box at 120 s, and 2 s later sits
		// under Panels.
		Assert.Equal(new[] { "Fail Box", "Fail Box", "Panels" }, Part(output, "Time Up", "parent"));
		Assert.Equal(new[] { "120" }, Pref(output, "waqt"));
		Assert.Equal(new[] { "3" }, Pref(output, "cond"));
		Assert.Contains("sound: lose", output);
	}

	[Fact]
	public void MinimapFollowsTheBusAndTheConvict()
	{
		string output = new Game().Play([.. Level(1), "show 'Minimap Camera'", "show 'Red Dot'"]);
		// Fixed readings of the minimap camera and the red dot at the start of level 1.
		Assert.Equal(new[] { "(10, 300, 0)" }, Part(output, "Minimap Camera", "position"));
		Assert.Equal(new[] { "(270, 270, 0)" }, Part(output, "Minimap Camera", "rotation"));
		Assert.Equal(new[] { "(40, 100, 8.85)" }, Part(output, "Red Dot", "position"));
	}

	[Fact]
	public void InLevelMenuPausesResumesMutesRestartsAndLeaves()
	{
		string output = new Game().Play([.. Level(1), "click Pause", "show 'Pause Menu'", "show Timer", "wait 5", "show Timer", "click Sound", "prefs",
			"click Sound", "prefs", "click Resume", "wait 1", "show Timer", "click Pause", "click Restart", "wait 3",
			"click HelpOk", "click Pause", "click MainMenu"]);
		Assert.Equal(new[] { true }, Active(output, "Pause Menu"));
		string[] timer = Part(output, "Timer", "text");
		// The timer stands still through the 5 s pause and runs after Resume.
		Assert.Equal(timer[0], timer[1]);
		Assert.NotEqual(timer[1], timer[2]);
		// Each Sound click in the pause menu saves the toggled value: 1, then 0.
		Assert.Equal(new[] { "1", "0" }, Pref(output, "Sound"));
		Assert.Equal(3, Lines(output, "sound: click").Length);
		// Skip(4) drops the scenes up to LevelSelection; Restart reloads Level1 and MainMenu ends
		// the run.
		Assert.Equal(new[] { "Level1", "Level1", "MainMenu" }, Lines(output, "scene:").Skip(4).Select(line => line.Substring(7)));
		Assert.Equal(2, Lines(output, "ad: interstitial shown").Length);
	}

	[Fact]
	public void GameOverShowsTheResultAndGoesOn()
	{
		string output = new Game().Play([.. Level(1), "hit Player 'Convict 2' 1", "wait 4", "show Win", "show Next", "show Lost",
			"click Restart", "wait 3", "click HelpOk", "click SkipLevel", "click SkipLevelYes", "wait 3", "show 'Skip Message'",
			"click MainMenu", "wait 1", .. Level(1).Skip(1), "hit Player 'Convict 2' 1", "wait 4", "click Next", "wait 3", "prefs"]);
		Assert.Equal(new[] { true }, Active(output, "Win"));
		Assert.Equal(new[] { true }, Active(output, "Next"));
		Assert.Equal(new[] { false }, Active(output, "Lost"));
		Assert.Equal(new[] { "\"You skipped level 1\"" }, Part(output, "Skip Message", "text"));
		// Substring(11) strips "analytics: " so that only the level names are compared.
		Assert.Equal(new[] { "Level 1", "Level 1", "Level 1", "Level 2" }, Lines(output, "analytics: Level ").Select(line => line.Substring(11)));
		// Winning level 1 and clicking Next leaves UnlockedLevel at 2.
		Assert.Equal(new[] { "2" }, Pref(output, "UnlockedLevel"));
		// Skip(1) drops the first MainMenu load; exactly one more follows, from the MainMenu
		// button.
		Assert.Equal(new[] { "MainMenu" }, Lines(output, "scene: MainMenu").Skip(1).Select(line => line.Substring(7)));
	}

	[Fact]
	public void AdListenerLogsTheInterstitialAndHidesLoading()
	{
		string output = new Game().Play([.. Level(1), "click Pause", "click Restart", "wait 3"]);
		// Only log lines after the last interstitial are read. Split(' ')[3] takes the callback
		// name, so "log: AdmobAdListener - OnAdShown()" gives OnAdShown once the brackets are
		// trimmed.
		Assert.Equal(new[] { "OnPresentScreenInterstitial", "OnAdShown", "OnDismissScreenInterstitial", "OnReceiveAdInterstitial", "OnReceiveAdInterstitial" },
			Lines(output.Substring(output.LastIndexOf("ad: interstitial shown")), "log: AdmobAdListener - ").Select(line => line.Split(' ')[3].TrimEnd(')', '(')));
		Assert.DoesNotContain("error", output);
	}

	[Fact]
	public void PushMessagesAreLoggedAndTappedOnesOpenTheirPage()
	{
		string output = new Game().Play("wait 3", "push title=Hello body=Today", "tap action=opengame actioninfo=com.example.game",
			"tap action=openurl actioninfo=https://example.com/news", "tap action=other actioninfo=x");
		// The count of 2 matches the title and body fields typed in the push line.
		Assert.Contains("log: NativeGCMListener::OnNotificationReceived fired. notification.fields -> 2", output);
		Assert.Equal(new[] { "log: notification[\"title\"] -> Hello", "log: notification[\"body\"] -> Today" }, Lines(output, "log: notification["));
		// opengame turns the package into a market link and openurl opens its URL as given; the
		// third tap opens nothing.
		Assert.Equal(new[] { "open url: market://details?id=com.example.game", "open url: https://example.com/news" }, Lines(output, "open url:"));
	}
}
