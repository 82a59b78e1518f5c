/*
 * Drives scripted play sessions through Game.Play and checks the text that comes back. Each test
 * builds one command list from literal steps such as click, wait, hit, press, show and prefs. It
 * splices in step sequences from Game's static helpers and runs the list on a fresh Game, so no
 * state carries between tests. The assertions read the show and prefs results out of that output
 * in order, so adding or moving one of those steps shifts every later expected entry.
 */
using System.Linq;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Skipping level 1 twice leaves both keys at 2 at the first two prefs steps, because replaying
	/// a level that is already passed does not raise them. Only the later skips and the win move
	/// them to 15, and at that point Next stays hidden on the win screen.
	/// </summary>
	[Fact]
	public void NextUnlocksOnlyFromTheHighestLevelUpToFifteen()
	{
		string output = new Game().Play([.. Level(1), "click SkipLevel", "click SkipLevelYes", "wait 3", "click Next", "prefs", "wait 3",
			"click Pause", "click MainMenu", "wait 1", .. Level(1).Skip(1), "click SkipLevel", "click SkipLevelYes", "wait 3",
			"click Next", "prefs", "wait 3", "click HelpOk", .. Skips(13), .. Drive,
			.. HitAll("'Bus 1'", "Car", 8, "6"), "wait 2", "show Win", "show Next", "prefs"]);
		Assert.Equal(new[] { "2", "2", "15" }, Pref(output, "UnlockedLevel"));
		Assert.Equal(new[] { "2", "2", "15" }, Pref(output, "LevelCondition"));
		Assert.Equal(new[] { true }, Active(output, "Win"));
		Assert.Equal(new[] { false }, Active(output, "Next"));
	}

	/// <summary>
	/// The first two Next checks follow one and two Right clicks at level 5: the second bus is open
	/// there and the third is still locked. The third check comes after level 10 is reached.
	/// </summary>
	[Fact]
	public void SecondBusOpensAtLevelFiveAndThirdAtTen()
	{
		string[] menuAgain = { "click Pause", "click MainMenu", "wait 1", "click Play", "wait 3" };
		string output = new Game().Play([.. SkipTo(5), .. menuAgain, "click Right", "show Next", "click Right", "show Next",
			"show 'Lock Text'", "click Left", "click Left", "click Next", "click Level5", "wait 2", "click HelpOk",
			.. Skips(5), .. menuAgain, "click Right", "click Right", "show Next",
			"show 'Lock Text'", "click Next", "click Level10", "wait 2", "show 'Bus 3'", "show 'Bus 1'", "show 'Extra Panel'"]);
		Assert.Equal(new[] { true, false, true }, Active(output, "Next"));
		// The lock message shows while the third bus is locked at level 5 and is blank once level
		// 10 is reached.
		Assert.Equal(new[] { "\"This Bus will be unlocked at level 10\"", "\" \"" }, Part(output, "Lock Text", "text"));
		Assert.Equal(new[] { true }, Active(output, "Bus 3"));
		Assert.Equal(new[] { false }, Active(output, "Bus 1"));
		Assert.Equal(new[] { true }, Active(output, "Extra Panel"));
	}

	/// <summary>
	/// A player hit at speed 1 and a trigger entry leave Convict 1 alive. For Convict 2, a bus hit
	/// at 10 does not kill; only the hit at 11 sets Dead and shows the killed panel, which then
	/// leads to Lost.
	/// </summary>
	[Fact]
	public void ConvictDiesOnlyAboveTenAndOnlyTheTargetIsCaught()
	{
		string output = new Game().Play([.. Level(1), "hit Player 'Convict 1' 1", "enter Trigger 'Convict 1'", "show 'Convict 1'", .. Drive,
			"hit 'Bus 1' 'Convict 2' 10", "wait 2.1", "show 'Convict Killed'", "hit 'Bus 1' 'Convict 2' 10.5", "show 'Convict 2'",
			"hit 'Bus 1' 'Convict 2' 11", "wait 2.1", "show 'Convict Killed'", "wait 2", "show Lost", "prefs"]);
		Assert.Equal(new[] { "{Speed=0.2}" }, Part(output, "Convict 1", "animator"));
		Assert.Equal(new[] { "{Dead=triggered, Speed=0.2}" }, Part(output, "Convict 2", "animator"));
		// Exactly one no-contact line is expected, for the bus and Convict 2 pair, and no catch
		// may be logged.
		Assert.Equal(new[] { "no contact: Bus 1, Convict 2" }, Lines(output, "no contact"));
		Assert.Equal(new[] { false, true }, Active(output, "Convict Killed"));
		Assert.Equal(new[] { "log: Dead" }, Lines(output, "log: Dead"));
		Assert.DoesNotContain("log: caught", output);
		Assert.Equal(new[] { true }, Active(output, "Lost"));
		// Condition reads 2 after this loss and after the crash below, 1 after a catch, and 3
		// after a skip.
		Assert.Equal(new[] { "2" }, Pref(output, "Condition"));
	}

	/// <summary>
	/// Speed 4.9 against every car does not catch, while speed 5 does, so Caught is hidden and then
	/// shown and the run ends in the GameOver scene.
	/// </summary>
	[Fact]
	public void ConvictCarIsCaughtFromSpeedFive()
	{
		string output = new Game().Play([.. SkipTo(6), .. Drive, .. HitAll("'Bus 1'", "Car", 8, "4.9"), "wait 2", "show Caught",
			.. HitAll("'Bus 1'", "Car", 8, "5"), "show Caught", "wait 2", "prefs"]);
		Assert.Equal(new[] { false, true }, Active(output, "Caught"));
		Assert.Equal(new[] { "1" }, Pref(output, "Condition"));
		Assert.EndsWith("scene: GameOver", Lines(output, "scene:").Last());
	}

	/// <summary>
	/// Hits at exactly 10 on a car and 8 on terrain do not crash, while 10.5 and 8.5 do. That gives
	/// one Crash log and one GameOver log, but two crash sounds in all.
	/// </summary>
	[Fact]
	public void CrashSoundIsAboveTenAndTerrainFailsAboveEight()
	{
		string output = new Game().Play([.. Level(1), .. Drive, "hit 'Bus 1' 'Car 1' 10", "hit 'Bus 1' terrain 8",
			"show Crashed", "hit 'Bus 1' 'Car 2' 10.5", "hit 'Bus 1' terrain 8.5", "show Crashed", "wait 3", "prefs"]);
		Assert.Single(Lines(output, "log: Crash"));
		Assert.Single(Lines(output, "log: GameOver"));
		Assert.Equal(2, Lines(output, "sound: crash").Length);
		Assert.Equal(new[] { false, true }, Active(output, "Crashed"));
		Assert.Equal(new[] { "2" }, Pref(output, "Condition"));
	}

	[Fact]
	public void DrivingControlsHeldTogetherAndReleased()
	{
		string output = new Game().Play([.. Level(1), .. Drive, "press Up", "press Down", "prefs", "release Up", "prefs",
			"release Down", "press Left", "press Right", "prefs", "release Left", "prefs", "release Right", "prefs",
			"press Up", "press Break", "prefs", "release Break", "prefs"]);
		// Trace of the seven prefs steps: with Up and Down held, Race is -1 and stays -1 after Up
		// is released. With Left and Right held, steer is 1, stays 1 after Left is released, then
		// returns to 0. Holding Up with Break gives Race 0 and Break 1, and releasing Break
		// restores Race 1.
		Assert.Equal(new[] { "-1f", "-1f", "0f", "0f", "0f", "0f", "1f" }, Pref(output, "Race"));
		Assert.Equal(new[] { "0f", "0f", "1f", "1f", "0f", "0f", "0f" }, Pref(output, "steer"));
		Assert.Equal(new[] { "0f", "0f", "0f", "0f", "0f", "1f", "0f" }, Pref(output, "Break"));
	}

	[Fact]
	public void SkipDialogNoGoesOnAndYesSkips()
	{
		string output = new Game().Play([.. Level(1), "click SkipLevel", "show 'Skip Dialog'", "show Timer", "wait 2", "show Timer",
			"click SkipLevelNo", "show 'Skip Dialog'", "wait 2", "show Timer", "click SkipLevel", "click SkipLevelYes", "wait 2.9",
			"show Loading", "wait 0.1", "show Skipped", "prefs"]);
		// While the dialog is open, two seconds pass without the timer changing; after No, the
		// same wait changes it. Yes brings one video ad, Loading at 2.9 seconds and the skipped
		// state at 3.
		Assert.Equal(new[] { true, false }, Active(output, "Skip Dialog"));
		string[] timer = Part(output, "Timer", "text");
		Assert.Equal(timer[0], timer[1]);
		Assert.NotEqual(timer[1], timer[2]);
		Assert.Equal(new[] { "ad: video shown" }, Lines(output, "ad: video"));
		Assert.Equal(new[] { true }, Active(output, "Loading"));
		Assert.Equal(new[] { true }, Active(output, "Skipped"));
		Assert.Equal(new[] { "3" }, Pref(output, "Condition"));
	}

	/// <summary>
	/// Rate Us appears after the level 3 win, and Cross keeps it active but plays Rate Us Go. The
	/// next win shows nothing and the one after shows it again. Once the store button sets RateUs
	/// to 1, a later win no longer shows it.
	/// </summary>
	[Fact]
	public void RateUsFollowsEveryThirdWonLevelUntilRated()
	{
		string[] winOnFoot = HitAll("Player", "Convict", 15, "1");
		string output = new Game().Play([.. SkipTo(3), .. winOnFoot, "wait 4", "show 'Rate Us'", "click Cross", "show 'Rate Us'", "prefs",
			"click Next", "wait 3", "click HelpOk", .. winOnFoot, "wait 4", "show 'Rate Us'", "click Next", "wait 3", "click HelpOk", .. Skip,
			.. Drive, .. HitAll("'Bus 1'", "Car", 8, "6"), "wait 2", "show 'Rate Us'", "click GooglePlay", "show 'Rate Us'", "prefs",
			"click MainMenu", "wait 1", .. Level(3).Skip(1), .. winOnFoot, "wait 4", "show 'Rate Us'"]);
		Assert.Equal(new[] { true, true, false, true, true, false }, Active(output, "Rate Us"));
		Assert.Equal(new[] { "\"\"", "\"Rate Us Go\"", "\"\"", "\"\"", "\"Rate Us Go\"", "\"\"" }, Part(output, "Rate Us", "animation"));
		Assert.Equal(new[] { "1" }, Pref(output, "RateUs"));
		// Only one URL is opened, and it comes from the store button.
		Assert.Equal(new[] { "open url: https://play.google.com/store/apps/details?id=com.example.policebus" }, Lines(output, "open url:"));
	}
}
